/*
 * Top menu bar view with my page, back and help buttons, a title and a sub message. Awake binds
 * each button to the matching public action field, which is checked on every click, so the actions
 * can be assigned or replaced later. Awake also records the sub message's starting position and
 * width. Each Hide property sets its button object's active state to the given value, and toggling
 * the help button slides the sub message into or out of that button's space.
 */
#region 使用名前空間
using UnityEngine;
#endregion

public partial class MenuBarTopView : MonoBehaviour
{
    #region 変数
    public System.Action myPageAction;
    public System.Action backAction;
    public System.Action helpAction;
    #endregion

    #region コンポーネント
    [SerializeField]
    private UIEventListener myPageBtn;
    [SerializeField]
    private UIEventListener backBtn;
    [SerializeField]
    private UIEventListener helpBtn;

    [SerializeField]
    private Transform myPageBtnObj;
    [SerializeField]
    private Transform backBtnObj;
    [SerializeField]
    private Transform helpBtnObj;

    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel subMessage;
    #endregion

    #region プロパティ
    /// <summary>
    /// タイトルプロパティ
    /// </summary>
    public string Title
    {
        set
        {
            title.text = value;
        }
    }

    /// <summary>
    /// サブメッセージプロパティ
    /// </summary>
    public string SubMessage
    {
        set
        {
            // Null or empty text deactivates the label's object instead of showing a blank label.
            if(string.IsNullOrEmpty(value))
            {
                subMessage.gameObject.SetActive(false);
            }
            else
            {
                subMessage.gameObject.SetActive(true);
                subMessage.text = value;
            }
        }
    }

    /// <summary>
    /// バックボタン非表示プロパティ
    /// </summary>
    public bool HideBackBtn { set { backBtnObj.gameObject.SetActive(value); } }

    /// <summary>
    /// マイページ非表示プロパティ
    /// </summary>
    public bool HideMyPageBtn { set { myPageBtnObj.gameObject.SetActive(value); } }

    /// <summary>
    /// ヘルプ非表示
    /// </summary>
    public bool HideHelpBtn
    {
        set
        {
            // Only a change of state moves the label, so setting the same value twice never shifts
            // it twice. When the help button goes inactive, the sub message moves 103 to the left
            // and grows 103 wider; for example, width 300 at x 0 becomes width 403 at x -103. This
            // relies on the defaults stored in Awake.
            if (helpBtnObj.gameObject.activeSelf != value)
            {
                if (value)
                {
                    subMessage.transform.localPosition = defaultPosSubMessage;
                    subMessage.width = defaultSizeSubMessage;
                }
                else
                {
                    subMessage.transform.localPosition = defaultPosSubMessage - new Vector3(SubMessageMoveX, 0, 0);
                    subMessage.width = defaultSizeSubMessage + SubMessageMoveX;
                }
            }

            helpBtnObj.gameObject.SetActive(value);
        }
    }
    #endregion

    /// <summary>
    /// 初期化
    /// </summary>
	void Awake()
    {
        myPageBtn.onClick = (GameObject go) =>
        {
            if (myPageAction != null)
            {
                myPageAction();
            }
        };
        backBtn.onClick = (GameObject go) =>
        {
            if (backAction != null)
            {
                backAction();
            }
        };
        helpBtn.onClick = (GameObject go) =>
        {
            if (helpAction != null)
            {
                helpAction();
            }
        };

        // 初期位置、初期サイズを格納しておく
        defaultPosSubMessage  = subMessage.transform.localPosition;
        // Stored once, so HideHelpBtn always returns to the prefab layout instead of adding
        // offsets on top of each other.
        defaultSizeSubMessage = subMessage.width;
    }

    #region サブメッセージ
    // デフォルト値格納
    private Vector3 defaultPosSubMessage;
    private int     defaultSizeSubMessage;

    // サブメッセージの移動列
    private const int SubMessageMoveX = 103;
    #endregion
}
