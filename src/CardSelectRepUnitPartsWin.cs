/*
 * Shows a confirmation window for one unit and one parts item. Open instantiates the prefab into
 * its own UI group, Init fills the window (loading the user's card list first if it is empty), and
 * closing the window clears that group. The OK button runs the caller's action and then closes the
 * window; the No button only closes it.
 */
using UnityEngine;

public class CardSelectRepUnitPartsWin : MonoBehaviour
{
	private const string Group = "card_select_repunit_parts_win";

	private const string WinPrefabPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/Window/panrel_rep_unit_parts_win.prefab";

	/// <summary>
	/// Caller callback that the OK button runs. Init stores it before SetInfo wires the buttons.
	/// </summary>
	public System.Action RepButtionAction;

	public UIEventListener okBtn;

	public UIEventListener noBtn;

	[SerializeField]
	private GameObject unitIconPrefab;

	[SerializeField]
	private GameObject partsPrefab;

	[SerializeField]
	private Transform partsLocator;

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private Transform unitIconTrans;

	[SerializeField]
	private UILabel unitName;

	[SerializeField]
	private UILabel weaponName;

	public static void Open(long unitUid, int unitBid, int partsBid, System.Action tmp_RepButtionAction)
	{
		CardSelectRepUnitPartsWin win = UIManager.InstantiatePanel("Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/Window/panrel_rep_unit_parts_win.prefab", "card_select_repunit_parts_win").GetComponent<CardSelectRepUnitPartsWin>();
		win.Init(unitUid, unitBid, partsBid, tmp_RepButtionAction);
		// Releases the panel's UI group when the window closes. The delegate is set before Open so
		// it is in place for any close.
		win.winBase.ClosedDelegate = delegate
		{
			UIManager.ClearGroup("card_select_repunit_parts_win");
		};
		win.winBase.Open();
	}

	private void Init(long unitUid, int unitBid, int partsBid, System.Action tmp_RepButtionAction)
	{
		RepButtionAction = tmp_RepButtionAction;
		// A null or empty list means the cards have not been loaded. The window is locked and its
		// events disabled until UpdateCardList calls back. If the load fails, SetInfo never runs
		// and the window stays unfilled.
		if (UserInfo.Inst.CardList == null || UserInfo.Inst.CardList.Count == 0)
		{
			winBase.Locked = true;
			SystemFunction.DisableEvents(base.gameObject, true);
			UserInfo.Inst.UpdateCardList(delegate(bool success)
			{
				winBase.Locked = false;
				SystemFunction.EnableEvents(base.gameObject, true);
				if (success)
				{
					SetInfo(unitUid, partsBid);
				}
			});
		}
		else
		{
			SetInfo(unitUid, partsBid);
		}
	}

	/// <summary>
	/// Expects unitUid to match a card in CardList. The parts view is built from partsBid alone,
	/// with uniqId 0, no equipping unit and the dimmed flag set.
	/// </summary>
	private void SetInfo(long unitUid, int partsBid)
	{
		noBtn.onClick = delegate
		{
			winBase.Close();
		};
		okBtn.onClick = delegate
		{
			if (RepButtionAction != null)
			{
				RepButtionAction();
			}
			winBase.Close();
		};
		EquipPartsContainerView partsView = SystemFunction.InstantiateRefTransform(partsPrefab, partsLocator).GetComponent<EquipPartsContainerView>();
		partsView.SetData(partsBid, 0L, null, EquipPartsContainerView.PartsIconStatus.NONE, true);
		SSvCard card = UserInfo.Inst.CardList.Find((SSvCard t) => t.uniq_id == unitUid);
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(card.bid);
		SystemFunction.InstantiateRefTransform(unitIconPrefab, unitIconTrans).GetComponent<IconBaseManager>().Setup(card);
		unitName.text = unitBaseData.m_name;
		weaponName.text = unitBaseData.w_name;
	}
}
