/*
 * Fills one reward row of a quest bonus lineup with its count, formatted rate, prize name, icon
 * texture and icon effect, and shows or hides the rate block. Awake loads the rate format once,
 * and Draw formats the rate with it, so Draw relies on Awake having run first.
 */
using UnityEngine;

public class MissionSelectionRewardListItem : MonoBehaviour
{
    [SerializeField] private UITexture texRewardIcon;
    [SerializeField] private UILabel textReward;
    [SerializeField] private UILabel textRewardCount;
    [SerializeField] private UILabel textRewardRate;
    [SerializeField] private GameObject objRate;

    private string rateFormat;

    public void Draw(SSvQuestBonusLineupBaseData data, bool dispRate)
    {
        textRewardCount.text = data.p_num.ToString();
        // The rate is always written to its label, even when dispRate later hides the rate block.
        textRewardRate.text = string.Format(rateFormat, data.rate);

        // Type 3 takes its display name from the support base data; every other type uses
        // ItemContext's prize-name lookup.
        if (data.p_type == 3)
        {
            textReward.text = DataContext.GetSupportBaseData(data.p_id, false).name;
        }
        else
        {
            textReward.text = ItemContext.GetPrizeName(data.p_type, data.p_id, false);
        }

        ItemContext.LoadTexture(texRewardIcon, data.p_type, data.p_id);

        // Only type 1 passes its own ID and true flags to SetEffect; every other type passes -1
        // and all-false flags.
        if (data.p_type == 1)
            IconBaseManager.SetEffect(texRewardIcon.transform, data.p_id, true, true, false);
        else
            IconBaseManager.SetEffect(texRewardIcon.transform, -1, false, false, false);

        objRate.SetActive(dispRate);
    }

    void Awake()
    {
        rateFormat = Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_LINEUP_RATE_FMT");
    }
}
