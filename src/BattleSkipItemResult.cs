/*
 * Shows the rewards of a skipped battle, one slot per drop box. Setup groups prizes into lists
 * keyed by drop_id. LoadData fills slots in order from the non-empty groups and clears the rest.
 * Opening the window plays every slot's animation. A tap on next closes the window only after
 * those animations have started, and closing runs the caller's action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleSkipItemResult : MonoBehaviour
{
	[Serializable]
	public class ItemInfo
	{
		public UILabel name;
		public UILabel num;
		public UITexture icon;
		public UISprite boxSpr;
		public Animation anim;

		public UISprite fever;

		public GameObject abilityBonus;

		[HideInInspector]
		public bool init;

		/// <summary>
		/// Maps box types 1 to 3 to box sprites.
		/// </summary>
		Dictionary<int, string> boxDir = new Dictionary<int, string> () { { 1, "skip_itembox_copper" }, { 2, "skip_itembox_silver" }, { 3, "skip_itembox_gold_a" } };

		Dictionary<int, string> feverDir = new Dictionary<int, string> (){ { 1, "ft_fever" }, { 2, "ft_greatfever" } };

		[HideInInspector] private bool isFeverItem;
		[HideInInspector] private bool showTouhaBonus;
		[HideInInspector] private bool showRaidBouns;
		[HideInInspector] private bool showKourinBouns;
    
		/// <summary>
		/// Empty dropData leaves the slot uninitialised, so PlayAnim skips it. Otherwise the first
		/// prize stands for the whole group: the name gets a count suffix and num is multiplied, so
		/// three prizes of num 5 show "×3" and 15.
		/// </summary>
		public void Setup(int boxType, List<SSvQuestResultPrize> dropData, int feverType, bool touhaBonus, bool raidBouns, bool kourinBouns)
		{
			if (dropData.Count == 0)
			{
				this.init = false;
				return;
			}

			this.init = true;
			this.anim.gameObject.SetActive(false);

			this.name.text = ItemContext.GetPrizeName (dropData[0].type, dropData[0].id, false) + ((dropData.Count > 1) ? "×" + dropData.Count : string.Empty);
			this.num.text = (dropData [0].num * dropData.Count).ToString () ;

			ItemContext.LoadTexture (this.icon, dropData [0].type, dropData [0].id);
			boxSpr.spriteName = boxDir[boxType];

			this.fever.gameObject.SetActive(false);
			// The fever mark applies only to item ids that IsFeverItem accepts, and only when
			// feverType is non-zero; it stays hidden until PlayAnim.
			this.isFeverItem = IsFeverItem(dropData[0]) && feverType != 0;
			if(this.isFeverItem)
			{
				this.fever.spriteName = feverDir[feverType];
			}

			// Each bonus flag is kept only when the first prize is one of the item ids listed for
			// it; PlayAnim shows the bonus object if any flag is kept.
			this.showTouhaBonus = touhaBonus && dropData[0].type == GameDef.PRIZE_TYPE_ITEM && (dropData[0].id == 14 || dropData[0].id == 17);
			this.showRaidBouns = raidBouns && dropData[0].type == GameDef.PRIZE_TYPE_ITEM && (dropData[0].id == 19 || dropData[0].id == 40);
			this.showKourinBouns = kourinBouns && dropData[0].type == GameDef.PRIZE_TYPE_ITEM && dropData[0].id == 41;
		}
		
		public void Clear()
		{
			this.init = false;
			this.anim.gameObject.SetActive(false);
		}
		public void PlayAnim()
		{
			if (!init)
				return;
			this.anim.gameObject.SetActive(true);
			this.anim.Play();
			SeManager.PlaySE(Battle.Sound.SEBattleDef.DISPLAY_CONTAINER, false);
			if(this.isFeverItem)
			{
				this.fever.gameObject.SetActive(true);
			}
			this.abilityBonus.SetActive(showTouhaBonus || showRaidBouns || showKourinBouns);
		}

		public bool IsFeverItem(SSvQuestResultPrize dropData)
		{
			return dropData.type == GameDef.PRIZE_TYPE_ITEM && (dropData.id == 14 || dropData.id == 17);
		}
	}

	#region UI Parts

	[SerializeField] private WindowBase winBase;
	[SerializeField] private ItemInfo[] itemInfos;
	[SerializeField] private UIEventListener nextEvent;

	#endregion

	private Action CloseAction;

	private int questID;

	private bool skipExc;

	private int feverType;
	private bool touhaBonus;
	private bool raidBouns;
	private bool kourinBouns;

	private Dictionary<int, List<SSvQuestResultPrize>> dropListDir = new Dictionary<int, List<SSvQuestResultPrize>>();

	public void Setup(int questID, SSvQuestResultPrize[] dropList, int feverType, bool touhaBonus, bool raidBouns, bool kourinBouns, Action CloseAction)
	{
		this.CloseAction = CloseAction;

		this.questID = questID;

		this.skipExc = false;

		this.feverType = feverType;
		this.touhaBonus = touhaBonus;
		this.raidBouns = raidBouns;
		this.kourinBouns = kourinBouns;

		// Creates one list per slot, keyed 1 to itemInfos.Length; every drop's drop_id must be one
		// of these keys.
		for(int i = 0; i < itemInfos.Length; ++i)
		{
			this.dropListDir.Add (i + 1, new List<SSvQuestResultPrize> ());
		}

		foreach(SSvQuestResultPrize drop in dropList)
		{
			this.dropListDir [drop.drop_id].Add (drop);
		}

		nextEvent.onClick = OnNextEvent;
		this.winBase.OpenedDelegate = StartOpenBoxAnim;
		this.winBase.ClosedDelegate = Closed;
		LoadData();

		this.winBase.Open (SECommonDef.WINDOW_OPEN, true);
	}

	private void LoadData()
	{
		this.winBase.Locked = true;
		int index = 0;
		// Non-empty groups fill slots from index 0 in enumeration order, so empty boxes leave no
		// gap; the remaining slots are cleared below.
		foreach(KeyValuePair<int, List<SSvQuestResultPrize>> drop in this.dropListDir)
		{
			if (drop.Value.Count == 0)
				continue;
			itemInfos[index].Setup (this.GetBoxType (this.questID, drop.Key), drop.Value, this.feverType, this.touhaBonus, this.raidBouns, this.kourinBouns);
			++index;
		}
		for(int i = index; i < this.itemInfos.Length; ++i)
		{
			itemInfos[i].Clear();
		}
	}

	private void StartOpenBoxAnim(WindowBase winBase)
	{
		foreach (ItemInfo info in itemInfos)
		{
			info.PlayAnim();
		}
		// Set after the animations start, so OnNextEvent ignores taps made before the window has
		// opened.
		skipExc = true;
	}

	private void Closed(WindowBase winBase)
	{
		if (this.CloseAction != null)
		{
			this.CloseAction();
		}
	}

	private void OnNextEvent(GameObject self)
	{
		if (!skipExc)
			return;
		this.winBase.Close(SECommonDef.NONE, false);
	}

	/// <summary>
	/// Returns the box type configured for the quest's box slot 1 to 4, or 0 for any other index.
	/// </summary>
	private int	GetBoxType(int questID, int index)
	{
		SSvQuestDropBaseData drop = DataContext.GetQuestDropBaseData(questID);
		switch(index)
		{
		case 1:
			return drop.box1;
		case 2:
			return drop.box2;
		case 3:
			return drop.box3;
		case 4:
			return drop.box4;
		}
		return 0;
	}
}
