/*
 * Shows one battle-skip option. Setup stores a skip count, works out the stamina it costs, and
 * colours the cost and pass labels red when the user lacks enough stamina or SkipPassPort. Update
 * re-checks stamina every frame so the cost colour follows changes.
 */
using UnityEngine;

public class BattleSkipContainer : MonoBehaviour
{
	#region UI Parts

	[SerializeField] private UILabel apCostTxt;
	[SerializeField] private UILabel multiplicationCode;
	
	[SerializeField] private UILabel passportCost;

	#endregion

	private int needAP;

	private int index;

	private bool passPortNotEnough;

	#region Get Set

	public int Index{get{ return index; }}

	public bool PassPortNotEnough{ get{ return passPortNotEnough; } }
	#endregion

	#region MonoBehaviour methods

	void Update()
	{
		apCostTxt.color = (this.needAP > UserInfo.Inst.CurrentStamina)? Color.red: Color.black;
	}
	#endregion

	#region Public methods
	
	public void Setup(int index, int apCost)
	{
		this.index = index;

		// Total stamina grows with the skip count; for example, index 3 with apCost 10 gives
		// needAP 30.
		this.needAP = apCost * index;

		apCostTxt.text = string.Format(Localization.Get("BATTLE_SKIP_CONTAINER"), index, this.needAP);
		passPortNotEnough = index > UserInfo.Inst.SkipPassPort;
		multiplicationCode.color = (passPortNotEnough) ? Color.red : Color.black;
		passportCost.text = string.Format((passPortNotEnough)? "[ff0000]{0}[-]": "[000000]{0}[-]", index);

		apCostTxt.color = (this.needAP > UserInfo.Inst.CurrentStamina)? Color.red: Color.black;
	}
	#endregion
}
