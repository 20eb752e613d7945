/*
 * Fills one row of the PvP ranking list from a server ranking entry and forwards clicks on the
 * row. PvPRankingContainer.SetInfo records the row id, rebinds the click listener, then hands the
 * entry to the nested RankingCommon. RankingCommon writes each widget that is assigned and skips
 * any left unassigned.
 */
using UnityEngine;
using UnitDef = SortAndFilterDef.UnitSortType;

public class PvPRankingContainer : MonoBehaviour
{
    [SerializeField] private RankingCommon commonInfo;

    [SerializeField] private UIEventListener clickBtn;

    public delegate void VoidDelegate(int id);

    public System.Action onClickAction;

    private int id;

    /// <summary>
    /// Each call replaces the click handler. The handler reads the id field at click time, so it
    /// reports the id from the latest SetInfo. With no clickAction, a click does nothing.
    /// </summary>
    public void SetInfo(SSvArenaRankingList setRank, int setId, VoidDelegate clickAction = null)
    {
        id = setId;

        clickBtn.onClick = (self) =>
        {
            if (clickAction != null)
            {
                clickAction(id);
            }
        };

        commonInfo.SetInfo(setRank);
    }


    [System.Serializable]
    public class RankingCommon
    {
		[SerializeField] private Emblem.Controller emblemCtrl;
        [SerializeField] private UITexture unitIcon;
        [SerializeField] private UITexture rankIcon;
        [SerializeField] private UILabel ranking;
        [SerializeField] private UILabel userRank;
        [SerializeField] private UILabel name;
        [SerializeField] private UILabel winPoint;

        [SerializeField] private UISprite sprBgMyself;

        [SerializeField] private UISprite limitIcon = null;
        [SerializeField] private UITexture pilotElementTex = null;

        public void SetInfo(SSvArenaRankingList setRank)
        {
            // A null entry leaves every widget showing whatever it held before.
            if (setRank == null)
            {
                return;
            }
            if (name != null)
            {
                name.text = setRank.name;
            }
            if (ranking != null)
            {
                // The rank position gets its localized suffix after the number, while the user
                // rank below gets its localized prefix before it.
                ranking.text = setRank.rk.ToString() + Localization.Get("ARENA_RANKING_CONTAINER_RANKING_UNIT");
            }
            if (userRank != null)
            {
                userRank.text = Localization.Get("ARENA_RANKING_CONTAINER_USERRANK_UNIT") + setRank.rank.ToString();
            }
            if (winPoint != null)
            {
                winPoint.text = setRank.pt.ToString();
            }
            if (unitIcon != null)
            {
                TextureLoader.SetID(unitIcon, TextureUtil.Path.UNIT_ICON, setRank.l_bid);

                // The flags come from the entry. Nonzero omega fields turn on their effects, and
                // the personalize effect applies only when pc_personalize_id equals the leader
                // unit id l_bid.
                IconBaseManager.SetEffect(
                    unitIcon.transform,
                    setRank.l_bid,
                    setRank.skl_omega != 0,
                    setRank.skl_xomega != 0,
                    setRank.pc_personalize_id == setRank.l_bid
                );
            }
            if (rankIcon != null)
            {
                // A rank with no entry in the icon name map hides the icon instead of keeping an
                // old texture.
                if (PvPMenuController.rankIconName.ContainsKey(setRank.rank))
                {
                    rankIcon.enabled = true;
                    TextureLoader.Set(rankIcon, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[setRank.rank]);
                }
                else
                {
                    rankIcon.enabled = false;
                }
            }

			// Only the first emblem is shown. A missing or empty emblem array leaves the emblem
			// control unchanged.
			if (emblemCtrl != null && setRank.emblem != null && setRank.emblem.Length > 0){
				emblemCtrl.Setup(setRank.emblem[0].img, setRank.emblem[0].e_name);
			}

            // Unity's object bool check is false when the sprite is unassigned. The highlight is
            // on only for the row whose uid matches the current player.
            if (sprBgMyself)
            {
                sprBgMyself.gameObject.SetActive(setRank.uid == PlayerContext.userID);
            }

			IconBaseManager.setLimitBreakAndPilotChange(limitIcon, pilotElementTex, setRank.lb, setRank.fcb != 0, setRank.pc_bid);
        }
    }

}
