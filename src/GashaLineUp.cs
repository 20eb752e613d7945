using UnityEngine;
using System.Collections.Generic;
using System;
#if RECORD_ACTION_LOG
using Heaven;
#endif

/// <summary>
/// ガシャ排出UP一覧.
/// Editor/Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_gasha_lineup_window.prefabを使用
/// </summary>
public class GashaLineUp : MonoBehaviour
{
	#region Cache
	public class LineUpLoader
	{
		public Action<int, Transform> onSetupPool = null;
		public Action<int, Transform> onUpdatePool = null;
		public Action onRestart = null;

		private NGUIScrollPanel scrollPanel = null;
		public LineUpLoader(NGUIScrollPanel scrollPanel)
		{
			this.scrollPanel = scrollPanel;
			scrollPanel.ReplaceDelegate = OnReplace;
		}

		public NGUIScrollPanel ScrollPanel{
			get{ return scrollPanel; }
		}

		private void OnReplace(int src, int dst, GameObject go)
		{
			if (src == dst && onSetupPool != null){
				onSetupPool(dst, go.transform);
			}

			if (onUpdatePool != null) {
				onUpdatePool(dst, go.transform);
			}
		}

		public void Restart(int maxPool, Action onLoaded = null)
		{
			scrollPanel.onLoadedItem = onLoaded;
			if (onRestart != null) {
				onRestart();
			}

			scrollPanel.ClearItem();
			scrollPanel.StartLoad(maxPool, 0);
		}
	}
	#endregion

    #region Member
	public Action OnCloseAction;

	private const string Group = "gasha_line_up";
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_gasha_lineup_window.prefab";

	public const int CARD_TYPE_ITEM = 6;

	#region Inspector Prop
	/// <summary>
	/// ｢ピックアップ, SSR, SR, R, UC, C｣タブ.
	/// </summary>
	[SerializeField]
	private UIToggle[] tabToggle = new UIToggle[]{};

	#region ScrollInfo
	[Serializable]
	public class ScrollInfo
	{
		public GameObject obj = null;
		public NGUIScrollPanel scrollPanel = null;
		public UIGrid grid = null;
	}

	/// <summary>
	/// ピックアップ用リスト.
	/// </summary>
	[SerializeField]
	private ScrollInfo pickUpScrollInfo = null;

	/// <summary>
	/// ユニットリスト.
	/// </summary>
	[SerializeField]
	private ScrollInfo unitScrollInfo = null;
	#endregion

	#region window base
	[SerializeField]
	private WindowBase winBase = null;
	#endregion

	/// <summary>
	/// ユニットリストのプレハブ.
	/// </summary>
	[SerializeField]
	private GashaLineUpPool lineUpPoolPrefab = null;
	private ObjectPool<GashaLineUpPool> lineUpPool = null;
	#endregion

	public enum TabType{
		/// <summary>
		/// ピックアップ.
		/// </summary>
		PICK_UP = 0,

		/// <summary>
		/// SSR.
		/// </summary>
		SSR,

		/// <summary>
		/// SR.
		/// </summary>
		SR,

		/// <summary>
		/// R.
		/// </summary>
		R,

		/// <summary>
		/// UC.
		/// </summary>
		UC,

		/// <summary>
		/// C.
		/// </summary>
		C,

		/// <summary>
		/// ITEM.
		/// </summary>
		ITEM,
	}

	/// <summary>
	/// カテゴリごとに所持リストを保持.
	/// </summary>
	private Dictionary<TabType, List<SSvUnitBaseData>> UnitDir = new Dictionary<TabType, List<SSvUnitBaseData>>();
	private Dictionary<TabType, List<SSvReinforceCardBaseData>> reinforceDir = new Dictionary<TabType, List<SSvReinforceCardBaseData>>();
	private Dictionary<TabType, List<ItemLineup>> ItemDir = new Dictionary<TabType, List<ItemLineup>>();

	public List<SSvUnitBaseData> CurrentUnitList{
		get{
			return UnitDir[currentTab];
		}
	}
	public List<SSvReinforceCardBaseData> CurrentReinforceList{
		get{
			return reinforceDir[currentTab];
		}
	}
	public List<ItemLineup> CurrentItemList{
		get{
			return ItemDir[currentTab];
		}
	}

	private LineUpLoader lineUpLoader = null;

	/// <summary>
	/// 現在開いているタブ.
	/// </summary>
	private TabType currentTab;
	#endregion

	#region Lifecycle
	private void OnDestroy()
	{
		if (OnCloseAction != null) {
			OnCloseAction();
		}
	}

	/// <summary>
	/// 画面を開く.
	/// </summary>
	/// <param name="gashaID">ｶﾞﾁｬ種類ID.</param>
	/// <param name="pickUpDatas">ピックアップデータ一覧.</param>
	/// <param name="gachaList">ガチャ排出一覧.</param>
	/// <param name="OnCloseAction">画面を閉じた際の任意で発動する処理.</param>
	public static void Open(int gashaID, SSvGachaPickup[] pickUpDatas, GameGachaListResponse gachaList, Action OnCloseAction){
		var view = UIManager.InstantiatePanel(PrefabPath, Group);
		var panel = view.GetComponent<GashaLineUp>();
		panel.Init(gashaID, pickUpDatas, gachaList, OnCloseAction);
	}

	private void Init(int gashaID, SSvGachaPickup[] pickUpDatas, GameGachaListResponse gachaList, Action OnCloseAction){
		this.OnCloseAction = OnCloseAction;
		CreateLineUpDatas(gashaID, pickUpDatas, gachaList);
		currentTab = FirstEnableTab();
		ActiveScrollPanel(currentTab);

		SetupTab();
		winBase.OpenedDelegate = delegate(WindowBase win) {
			foreach(TabType t in Enum.GetValues(typeof(TabType))){
				tabToggle[(int)t].GetComponent<NGUIWidgetSwitch>().SetActive(GetItemNum(t) > 0);
				tabToggle[(int)t].value = currentTab == t;
			}
		};
		winBase.ClosedDelegate = CloseWindow;
		winBase.Open();
	}
	#endregion

	private void CreateLineUpDatas(int gashaID, SSvGachaPickup[] pickUpList, GameGachaListResponse gachaList){
		UnitDir.Clear();
		reinforceDir.Clear();
		ItemDir.Clear();
		foreach(TabType type in Enum.GetValues(typeof(TabType))){
			UnitDir.Add(type, new List<SSvUnitBaseData>());
			reinforceDir.Add(type, new List<SSvReinforceCardBaseData>());
			ItemDir.Add(type, new List<ItemLineup>());
		}
		{// ピックアップユニット
			SSvGachaPickup[] pickUps = Array.FindAll(pickUpList, t => t.gid == gashaID);
			foreach(SSvGachaPickup t in pickUps){
				switch(t.GetIDType()){
					case DataStruct.IDType.Unit:	// ユニット
					{
						SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(t.bid);
						if(unitBase != null){
							UnitDir[TabType.PICK_UP].Add(unitBase);
						}
					}
					break;
					case DataStruct.IDType.Reinforce:	// 強化
					{
						SSvReinforceCardBaseData cardBase = DataContext.GetReinforceCardBaseData(t.bid);
						if(cardBase != null){
							reinforceDir[TabType.PICK_UP].Add(cardBase);
						}
					}
					break;
				}
			}
		}
		if (gachaList.ids != null) {// ユニット
			foreach (int i in gachaList.ids) {
				if (i == 0)
					continue;
				switch(i.GetIDType())
				{
					case DataStruct.IDType.Unit:	// ユニット
					{
						SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(i);
						if(unitBase != null){
							AddUnitList(unitBase);
						}
					}
					break;
					case DataStruct.IDType.Reinforce:	// 強化
					{
						SSvReinforceCardBaseData cardBase = DataContext.GetReinforceCardBaseData(i);
						if(cardBase != null){
							AddReinforceList(cardBase);
						}
					}
					break;
				}
			}
		}
		if (gachaList.items != null) {// アイテム
			foreach (SSvGachaItem i in gachaList.items) {
				SSvItemBaseData itemBase = DataContext.GetItemBaseData(i.item_id);
				if (itemBase != null) {
					ItemDir[TabType.ITEM].Add (new ItemLineup() {
						baseData = itemBase,
						cnt = i.cnt
					});
				}
			}
		}
	}

	/// <summary>
	/// プルダウンのリストに所持レアリティを追加.
	/// </summary>
	/// <param name="unitBase">Unit base.</param>
	private void AddUnitList(SSvUnitBaseData unitBase){
		switch(unitBase.rarity){
			case 5:
				UnitDir[TabType.SSR].Add(unitBase);
				break;
			case 4:
				UnitDir[TabType.SR].Add(unitBase);
				break;
			case 3:
				UnitDir[TabType.R].Add(unitBase);
				break;
			case 2:
				UnitDir[TabType.UC].Add(unitBase);
				break;
			case 1:
				UnitDir[TabType.C].Add(unitBase);
				break;
			default:
				break;
		}
	}
	private void AddReinforceList(SSvReinforceCardBaseData reinforceBase){
		switch(reinforceBase.rarity){
			case 5:
				reinforceDir[TabType.SSR].Add(reinforceBase);
				break;
			case 4:
				reinforceDir[TabType.SR].Add(reinforceBase);
				break;
			case 3:
				reinforceDir[TabType.R].Add(reinforceBase);
				break;
			case 2:
				reinforceDir[TabType.UC].Add(reinforceBase);
				break;
			case 1:
				reinforceDir[TabType.C].Add(reinforceBase);
				break;
			default:
				break;
		}
	}

	private void SetupTab(){
		EventDelegate.Add(tabToggle[0].onChange, delegate {
			if(tabToggle[0].value){
				SwitchLineUp(TabType.PICK_UP);
			}
		});
		EventDelegate.Add(tabToggle[1].onChange, delegate {
			if(tabToggle[1].value){
				SwitchLineUp(TabType.SSR);
			}
		});
		EventDelegate.Add(tabToggle[2].onChange, delegate {
			if(tabToggle[2].value){
				SwitchLineUp(TabType.SR);
			}
		});
		EventDelegate.Add(tabToggle[3].onChange, delegate {
			if(tabToggle[3].value){
				SwitchLineUp(TabType.R);
			}
		});
		EventDelegate.Add(tabToggle[4].onChange, delegate {
			if(tabToggle[4].value){
				SwitchLineUp(TabType.UC);
			}
		});
		EventDelegate.Add(tabToggle[5].onChange, delegate {
			if(tabToggle[5].value){
				SwitchLineUp(TabType.C);
			}
		});
		EventDelegate.Add(tabToggle[6].onChange, delegate {
			if(tabToggle[6].value){
				SwitchLineUp(TabType.ITEM);
			}
		});
	}

    /// <summary>
    /// 指定できる最初のタブ.
    /// </summary>
    /// <returns>The enable tab.</returns>
    private TabType FirstEnableTab(){
		if(GetItemNum(TabType.PICK_UP) > 0){ return TabType.PICK_UP; }
		if(GetItemNum(TabType.SSR) > 0){	return TabType.SSR; }
		if(GetItemNum(TabType.SR) > 0){		return TabType.SR; }
		if(GetItemNum(TabType.R) > 0){		return TabType.R; }
		if(GetItemNum(TabType.UC) > 0){		return TabType.UC; }
		if(GetItemNum(TabType.C) > 0){		return TabType.C; }
        return TabType.ITEM;
	}

	private void SwitchLineUp(TabType tabType){
		currentTab = tabType;
		ActiveScrollPanel(currentTab);
		LoadList();
	}

	/// <summary>
	/// スクロールリストのアクティブ切り替え.
	/// </summary>
	/// <param name="tType">T type.</param>
	private void ActiveScrollPanel(TabType tType){
		pickUpScrollInfo.obj.SetActive(tType == TabType.PICK_UP);
		unitScrollInfo.obj.SetActive(tType != TabType.PICK_UP);
	}

	/// <summary>獲得できる必殺IDを取得.</summary>
	private int GetSpAbilityID(SSvUnitBaseData unitBase){
		int[] skill_list = new int[]{ unitBase.skl_sp1, unitBase.skl_sp2, unitBase.skl_sp3, unitBase.skl_sp4, unitBase.skl_sp5, unitBase.skl_sp6, unitBase.skl_sp7, unitBase.skl_sp8 };
		foreach(int skill_id in skill_list){
			if(skill_id < 1) { continue; }

			SSvSkillUnitBaseData skill = DataContext.SearchSkillUnit(skill_id);
			if(skill != null && skill.IsSpecificAbilitySkill()){
				return skill_id;
			}
		}
		return 0;
	}

	/// <summary>
	/// リスト読み込み開始.
	/// </summary>
	private void LoadList(){
		switch(currentTab){
			// ピックアップ
			case TabType.PICK_UP:
				// スクロールリストの、アイテム生成時の呼び出し
				pickUpScrollInfo.scrollPanel.ReplaceDelegate = delegate(int prev, int next, GameObject obj) {
					GashaLineUpPickUpContainer c = obj.GetComponent<GashaLineUpPickUpContainer>();
					if(next >= CurrentUnitList.Count){
						SSvReinforceCardBaseData card = CurrentReinforceList[next - CurrentUnitList.Count];
						c.Init(card.id, 3, card.name, 0, 0, 0, 0, 0, false, 0, 0, false, false, false);
						return;
					}
					SSvUnitBaseData data = CurrentUnitList[next];

					SSvUnit unit = new SSvUnit(){ bid = data.id };
					unit = unit.GetMaxStatus();
					StructDefExtentions.BasicParam bsParam = unit.GetBasicParam(true, true, true, true);
					// 必殺取得
					int skl_id = data.notice_skill_id;
					int sp_id = GetSpAbilityID(data);	// 固有ステで独自あるならそっち表示。
					if(sp_id > 0){ skl_id = sp_id; }
					if(skl_id == 0){
						if(data.skl_u4 != 0) {skl_id = data.skl_u4;}
						else if(data.skl_u3 != 0) {skl_id = data.skl_u3;}
						else if(data.skl_u2 != 0) {skl_id = data.skl_u2;}
						else if(data.skl_u1 != 0) {skl_id = data.skl_u1;}
					}
					int unlock_lv = DataContext.GetAbilityUnlockLv(data.id, skl_id);
					// レアリティごとの上限レベル以下で開放される場合は開放レベルを表示しない
					if(data.rarity == 5){
						if(unlock_lv <= 60){
							unlock_lv = 0;
						}
					} else if(data.rarity == 4){
						if(unlock_lv <= 50){
							unlock_lv = 0;
						}
					} else if(data.rarity == 3){
						if(unlock_lv <= 40){
							unlock_lv = 0;
						}
					}
					// 初期化
					c.Init(data.id,
					       0,
					       data.m_name,
					       unit.GetTotalPower(),
					       bsParam.Hp, bsParam.Atk, bsParam.Def, bsParam.Agi,
					       StructDefExtentions.IsSpecificAbility(data, StructDefExtentions.SpecificAbilityType.ALL),
						   skl_id,
						   unlock_lv,
					       data.grow_type == 2,
					       !string.IsNullOrEmpty(data.live2d),
					       data.voice == 1
						);
				};
				pickUpScrollInfo.scrollPanel.ClearItem();
				pickUpScrollInfo.scrollPanel.StartLoad(GetItemNum(TabType.PICK_UP));
				pickUpScrollInfo.grid.Reposition();
				break;

			// その他
			case TabType.SSR:
			case TabType.SR:
			case TabType.R:
			case TabType.UC:
			case TabType.C:
				lineUpLoader = new LineUpLoader(unitScrollInfo.scrollPanel);
				lineUpPool = new ObjectPool<GashaLineUpPool>(lineUpPoolPrefab, unitScrollInfo.grid.transform, (GashaLineUpPool deck) => {
					deck.CreateSlot();
				});

				lineUpLoader.onSetupPool = (int page, Transform tans) => {
					lineUpPool.Get(tans);
				};
				lineUpLoader.onUpdatePool = (int page, Transform trans) => {
					GashaLineUpPool pool = trans.GetComponentInChildren<GashaLineUpPool>();
					if (pool != null) {
						int index = page * pool.SlotCount;
						int max = Mathf.Min(GetItemNum(currentTab) - index, pool.SlotCount);
						int i = 0;
						for (; i < max; i++) {
							GashaLineUpUnitContainer c = pool[i];
							c.gameObject.SetActive(true);
							if(i + index < CurrentUnitList.Count){
								SSvUnitBaseData data = CurrentUnitList[i + index];
								c.Init(data.id,
									0,
									data.m_name,
									data.grow_type == 2,
									!string.IsNullOrEmpty(data.live2d),
									StructDefExtentions.IsSpecificAbility(data, StructDefExtentions.SpecificAbilityType.ALL),
									data.voice == 1,
									0
								);
							}else{
								SSvReinforceCardBaseData data = CurrentReinforceList[i + index - CurrentUnitList.Count];
								c.Init(data.id,
									3,
									data.name,
									false,
									false,
									false,
									false,
									0
								);
							}
						}
						for (; i < pool.SlotCount; i++) {
							GashaLineUpUnitContainer c = pool[i];
							c.gameObject.SetActive(false);
						}
					}
				};
				lineUpLoader.onRestart = () => {
					lineUpPool.BackAll();
				};

				int lineUpMaxPool = (GetItemNum(currentTab) - 1 + lineUpPoolPrefab.SlotCount) / lineUpPoolPrefab.SlotCount;
				lineUpLoader.Restart(lineUpMaxPool);

				break;

            //アイテム一覧
            case TabType.ITEM:
                lineUpLoader = new LineUpLoader(unitScrollInfo.scrollPanel);
                lineUpPool = new ObjectPool<GashaLineUpPool>(lineUpPoolPrefab, unitScrollInfo.grid.transform, (GashaLineUpPool deck) =>
                {
                    deck.CreateSlot();
                });

                lineUpLoader.onSetupPool = (int page, Transform tans) =>
                {
                    lineUpPool.Get(tans);
                };
                lineUpLoader.onUpdatePool = (int page, Transform trans) =>
                {
                    GashaLineUpPool pool = trans.GetComponentInChildren<GashaLineUpPool>();
                    if (pool != null)
                    {
                        int index = page * pool.SlotCount;
                        int max = Mathf.Min(GetItemNum(currentTab) - index, pool.SlotCount);
                        int i = 0;
                        for (; i < max; i++)
                        {
                            GashaLineUpUnitContainer c = pool[i];
                            c.gameObject.SetActive(true);
                            ItemLineup lineitem = CurrentItemList[i + index];
                            SSvItemBaseData data = lineitem.baseData;
                            c.Init(data.id,
                                CARD_TYPE_ITEM,
                                data.name,
                                false,
                                false,
                                false,
                                false,
                                lineitem.cnt
                            );
                        }
                        for (; i < pool.SlotCount; i++)
                        {
                            GashaLineUpUnitContainer c = pool[i];
                            c.gameObject.SetActive(false);
                        }
                    }
                };
                lineUpLoader.onRestart = () =>
                {
                    lineUpPool.BackAll();
                };

                int iteMaxPool = (GetItemNum(currentTab) - 1 + lineUpPoolPrefab.SlotCount) / lineUpPoolPrefab.SlotCount;
                lineUpLoader.Restart(iteMaxPool);

                break;
		}
	}

	/// <summary>
	/// 画面を閉じる.
	/// </summary>
	/// <param name="win">Window.</param>
	private void CloseWindow(WindowBase win){
		UIManager.ClearGroup(Group);
	}

	private void ClearChild(UIGrid grid){
		List<GameObject> childs = GetChilds(grid.transform);
		foreach(GameObject go in childs){
			DestroyImmediate(go);
		}
	}

	private List<GameObject> GetChilds(Transform gridTrans){
		List<GameObject> childs = new List<GameObject>();
		for(int i = 0; i < gridTrans.childCount; i++){
			Transform tans = gridTrans.GetChild(i);
			childs.Add(tans.gameObject);
		}
		return childs;
	}

	//指定しているタブタイプ情報数を返す
	private int GetItemNum(TabType tType){
		return UnitDir[tType].Count + reinforceDir[tType].Count + ItemDir[tType].Count;
	}

	//ガシャアイテム取得
	public class ItemLineup{
		public SSvItemBaseData baseData;
		public int cnt;
	}
}
