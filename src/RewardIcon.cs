/*
 * Shows one reward: SetNumber writes the amount after a × sign, and the texture is loaded through
 * ItemContext, either by SetTexture or by callers that use GetTexture.
 */
using UnityEngine;

public class RewardIcon : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    private UITexture texture;
    [SerializeField]
    private UILabel number;
    #endregion

    public void SetNumber(int number)
    {
        this.number.text = "×" + number.ToString();
    }

    public void SetTexture(int prizeType, int prizeId)
    {
        ItemContext.LoadTexture(texture, prizeType, prizeId);
    }

    public UITexture GetTexture()
    {
        return texture;
    }
}
