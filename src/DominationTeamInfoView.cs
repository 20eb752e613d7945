/*
 * Draws one row of the clear-team list. Both Draw overloads write the user's name and rank, show
 * the ship or captain icon only when its id is nonzero, and hide unit slots that have no valid
 * unit. The first overload fills slots from index 0 with no cost label. The arena overload shows
 * the team cost and hides the parent of the first level label. It shifts the unit area left once
 * and fills slots from index 1 onward.
 */
using UnityEngine;
using Heaven.Linq;

public class DominationTeamInfoView : MonoBehaviour
{
	[SerializeField]
	private UILabel txtUserName;
	[SerializeField]
	private UILabel txtUserRank;
	[SerializeField]
	private UILabel[] txtUnitLv;
	[SerializeField]
	private IconBaseManager[] listIconManager;
	[SerializeField]
	private UILabel txtShipLv;
	[SerializeField]
	private IconBaseManager iconShip;

	[SerializeField]
	private GameObject nullTeamVcost;
	[SerializeField]
	private UILabel txtTeamVcost;
	[SerializeField]
	private Transform unitArea;
	[SerializeField]
	private UIWidget unitIconBase;
	/// <summary>
	/// Rows are reused by the scroll panel, so this guards the one-time left shift of the unit
	/// area.
	/// </summary>
	private bool isVsCenter;

	private void Awake()
	{
		this.isVsCenter = false;
		for (int i = 0; i < listIconManager.Length; i++) {
			// Each unit icon gets depth 70 before any row is drawn.
			listIconManager[i].SetIconDepth(70);
		}
	}

	public void Draw(string userName, int rank, SSvSeihaUnit[] listUnit, int ship_id, int ship_lv)
	{
		this.txtUserName.text = userName;
		this.txtUserRank.text = Localization.Get("DOMINATION_DETAIL_TEAMINFO_RANK_TITLE") + " " + rank.ToString();
		
		this.nullTeamVcost.SetActive(false);

		if (ship_id == 0) {
			this.txtShipLv.gameObject.SetActive(false);
			this.iconShip.gameObject.SetActive(false);
		} else {
			this.txtShipLv.gameObject.SetActive(true);
			this.iconShip.gameObject.SetActive(true);
			this.txtShipLv.text = Localization.Get("DOMINATION_DETAIL_TEAMINFO_UNIT_LEVEL") + ship_lv.ToString();
			this.iconShip.Setup(1, ship_id, -1, 0, 0, -1);
		}

		// A slot is hidden when it is beyond listUnit, null, or has bid 0 or below. txtUnitLv must
		// be at least as long as listIconManager.
		for (int i = 0; i < listIconManager.Length; i++) {
			SSvSeihaUnit unit = (i < listUnit.Length) ? listUnit[i] : null;
			if (unit != null && unit.bid > 0) {
				this.txtUnitLv[i].gameObject.SetActive(true);
				this.listIconManager[i].gameObject.SetActive(true);
				txtUnitLv[i].text = Localization.Get("DOMINATION_DETAIL_TEAMINFO_UNIT_LEVEL") + unit.lv.ToString();
				// Badge flags are derived from the data: bonus equals 1, nonzero omega values, and
				// a personalize id equal to the unit's bid.
				this.listIconManager[i].Setup(0, unit.bid, -1, unit.limit, unit.p_chip_bid, -1, null, 0, false, (unit.bonus == 1), null, false, true, false, false, (unit.skl_omega != 0), (unit.skl_xomega != 0), (unit.pc_personalize_id == unit.bid));
			} else {
				this.txtUnitLv[i].gameObject.SetActive(false);
				this.listIconManager[i].gameObject.SetActive(false);
			}
		}
	}
		
	public void Draw(string userName, int rank, SSvArenaSeihaClearUnit[] listUnit, int vcost, int cId, int cLv)
	{
		this.txtUserName.text = userName;
		this.txtUserRank.text = Localization.Get("DOMINATION_DETAIL_TEAMINFO_RANK_TITLE") + " " + rank.ToString();

		// DominationDetailView passes the computed team sum here, which is always 0 or more.
		this.nullTeamVcost.SetActive((vcost >= 0));
		this.txtTeamVcost.text = Localization.Get("DOMINATION_DETAIL_TEAMINFO_VCOST_TITLE") + " " + vcost.ToString();
		// Hides the parent of the first level label; in the arena layout slot 0 is left unused.
		this.txtUnitLv[0].transform.parent.gameObject.SetActive(false);
		if (!isVsCenter && this.unitArea != null && this.unitIconBase != null) {
			isVsCenter = true;
			// Example: with an icon base 100 wide, the area moves 50 units left, which re-centres
			// the remaining slots.
			this.unitArea.localPosition = new Vector3(this.unitArea.localPosition.x - (this.unitIconBase.localSize.x / 2.0f), this.unitArea.localPosition.y, this.unitArea.localPosition.z);
		}

		if (cId == 0) {
			this.txtShipLv.gameObject.SetActive(false);
			this.iconShip.gameObject.SetActive(false);
		} else {
			this.txtShipLv.gameObject.SetActive(true);
			this.iconShip.gameObject.SetActive(true);
			this.txtShipLv.text = Localization.Get("DOMINATION_DETAIL_TEAMINFO_UNIT_LEVEL") + cLv.ToString();
			this.iconShip.Setup(1, cId, -1, 0, 0, -1);
		}

		// NOTE: 0番目は空
		for (int i = 1; i < listIconManager.Length; i++) {
			// Slot i shows unit i-1, so listUnit[0] appears in slot 1.
			SSvArenaSeihaClearUnit unit = (i-1 < listUnit.Length) ? listUnit[i-1] : null;
			if (unit != null && unit.bid > 0) {
				this.txtUnitLv[i].gameObject.SetActive(true);
				this.listIconManager[i].gameObject.SetActive(true);
				txtUnitLv[i].text = Localization.Get("DOMINATION_DETAIL_TEAMINFO_UNIT_LEVEL") + unit.lv.ToString();
				this.listIconManager[i].Setup(0, unit.bid, -1, unit.limit, unit.p_chip_bid, -1, null, 0, false, (unit.bonus == 1), null, false, true, false, false, (unit.skl_omega != 0), (unit.skl_xomega != 0), (unit.pc_personalize_id == unit.bid));
			} else {
				this.txtUnitLv[i].gameObject.SetActive(false);
				this.listIconManager[i].gameObject.SetActive(false);
			}
		}
	}
}
