/*
 * One row of the expiring-item list: the setters write label text, and DrawIcon loads the icon and
 * the name through ItemContext from a prize type and ID.
 */
using UnityEngine;


/// <summary>
/// 有効期限付きアイテム -
/// リスト -
/// アイテムコンテナ
/// </summary>
public class LimitItemContainerView : MonoBehaviour
{
    [SerializeField]
    private UITexture texIcon;
    [SerializeField]
    private UILabel txtName;
    [SerializeField]
    private UILabel txtRemainSubject;   //「残り」
    [SerializeField]
    private UILabel txtRemain;      //「数日」等
    [SerializeField]
    private UILabel txtLimitDate;

    /// <summary>
    /// Write-only setters; the list view fills them for each row as it is bound.
    /// </summary>
    public string TxtRemainTitle { set { txtRemainSubject.text = value; } }
    public string TxtRemainDay { set { txtRemain.text = value; } }
    public string TxtLimitDate { set { txtLimitDate.text = value; } }

    public void DrawIcon(int prizeType, int prizeID)
    {
        ItemContext.LoadTexture(texIcon, prizeType, prizeID);
        txtName.text = ItemContext.GetPrizeName(prizeType, prizeID);
    }

    void Start()
    {
    }
}
