/*
 * Builds and runs the possessions screen, which has seven tabs: units, ships, supports, parts,
 * pilot chips, vparts and items. Once the SceneManager singleton exists, BuildScene creates a
 * BelongingsListManager, opens the tab named in the scene args and sets up the launcher.
 * BuildScene also gives the manager one loader per tab. Each loader first points the sort-changed
 * callback at that tab's own key, then starts the list with the sort saved under that key. Both
 * back paths, the pushed back-stack entry and SendMessageBack, end in BackAction. BackAction does
 * nothing while the manager's BackLock is set. Destroying the singleton stops the build coroutine
 * and clears dialogs and the launcher.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// BelongingsMain.
/// </summary>
public class BelongingsMain : SingletonBase<BelongingsMain>
{
	#region Constant
	/// <summary>
	/// ソートキー.
	/// </summary>
	private const string BELONGINGS_UNIT_SORT_KEY = "belongings_unit_sort_key";
	/// <summary>
	/// Each sort key, including the unit key above, is read and written by exactly one loader.
	/// Sorting one tab therefore never changes the saved order of another.
	/// </summary>
	private const string BELONGINGS_SHIP_SORT_KEY = "belongings_ship_sort_key";
	private const string BELONGINGS_SUPPORT_SORT_KEY = "belongings_support_sort_key";
	private const string BELONGINGS_PARTS_SORT_KEY = "belongings_parts_sort_key";
	private const string BELONGINGS_PILOT_CHIP_SORT_KEY = "belongings_pilot_chip_sort_key";
	private const string BELONGINGS_VPARTS_SORT_KEY = "belongings_vparts_sort_key";
	#endregion

	#region Member Variable
	/// <summary>
	/// 所持品のマネージャー.
	/// </summary>
	private BelongingsListManager belongingsListManager = null;
	#endregion

	#region Override Function
	/// <summary>
	/// シングルトンの初期化.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		// The coroutine is started by name, so OnSingletonDestroy can stop it with the same string
		// even while it is still waiting for the SceneManager.
		StartCoroutine("BuildScene");
	}
	/// <summary>
	/// シングルトンの破棄処理.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		// Stopping by name matches the name-based start. Dialogs and the launcher set up in
		// BuildScene are cleared so they do not outlive this screen.
		StopCoroutine("BuildScene");
        ModalDialog.ClearAllDialog();
		
		//ランチャークリア
		Launcher.Manager.Clear();
	}

	#endregion

	#region Public Function
	/// <summary>
	/// バックシーンメッセージ送信.
	/// </summary>
	private void SendMessageBack()
	{
		// While BackLock is held, the request is dropped before logging. The log therefore only
		// records backs that actually reach BackAction.
		if ( belongingsListManager != null && belongingsListManager.BackLock )
		{
			return;
		}

		// ログ出力
		Heaven.ToolLog.SetLogAction( LogActionDef.COMMON_BACK_ESCAPE );

		BackAction();
	}
	#endregion

	#region Private Function
	/// <summary>
	/// 戻るアクション.
	/// </summary>
	private void BackAction()
	{
		// BackAction is also called from the back-stack entry pushed in BuildScene, so it repeats
		// the BackLock check itself. With no manager yet, because BuildScene is still waiting, it
		// goes straight back to the previous scene.
		if ( belongingsListManager != null )
		{
			if ( belongingsListManager.BackLock )
			{
				return;
			}

			// The manager's GameObject is destroyed before the sound plays and the scene changes.
			Destroy( belongingsListManager.gameObject );
		}

		SeManager.PlaySE( SECommonDef.BUTTON_OK, false );
		SceneManager.BackScene();
	}

	/// <summary>
	/// シーンのビルド.
	/// </summary>
	/// <returns>
	/// IEnumerator.
	/// </returns>
	private IEnumerator BuildScene()
	{
		// シーンマネージャーの初期化を待つ
		while ( (SingletonBase<SceneManager>.Instance == null) )
		{
			// Polls once per frame until the SceneManager singleton exists, because the steps
			// below read SceneManager.CurrentScene.
			yield return null;
		}

		// ログ出力
		Heaven.ToolLog.SetLogAction( LogActionDef.SCENE_BELONGINGS );

		// 表示データを作成
		BelongingsList.DisplayUnitListType[] dispType =
		{
			new BelongingsList.DisplayUnitListType( BelongingsList.BelongingsTabType.UNIT,      BelongingsList.SelectOption.OpenDetialOption( BelongingsList.SelectShowTop.OFF, null, new BelongingsList.ChangeSceneType[] { BelongingsList.ChangeSceneType.Sell, BelongingsList.ChangeSceneType.Reinforce, BelongingsList.ChangeSceneType.Synthesization } ) ),
			new BelongingsList.DisplayUnitListType( BelongingsList.BelongingsTabType.SHIP,      BelongingsList.SelectOption.OpenDetialOption( BelongingsList.SelectShowTop.OFF, null, new BelongingsList.ChangeSceneType[] { BelongingsList.ChangeSceneType.Sell, BelongingsList.ChangeSceneType.MTrader } ) ),
			new BelongingsList.DisplayUnitListType( BelongingsList.BelongingsTabType.SUPPORT,   BelongingsList.SelectOption.OpenDetialOption( BelongingsList.SelectShowTop.OFF, null, new BelongingsList.ChangeSceneType[] { BelongingsList.ChangeSceneType.None } ) ),
			new BelongingsList.DisplayUnitListType( BelongingsList.BelongingsTabType.PARTS,     BelongingsList.SelectOption.OpenDetialOption( BelongingsList.SelectShowTop.OFF, null, new BelongingsList.ChangeSceneType[] { BelongingsList.ChangeSceneType.Sell, BelongingsList.ChangeSceneType.MTrader } ) ),
			new BelongingsList.DisplayUnitListType( BelongingsList.BelongingsTabType.PILOT_CHIP, BelongingsList.SelectOption.OpenDetialOption( BelongingsList.SelectShowTop.OFF, null, new BelongingsList.ChangeSceneType[] { BelongingsList.ChangeSceneType.Sell, BelongingsList.ChangeSceneType.PilotCihp } ) ),
			new BelongingsList.DisplayUnitListType( BelongingsList.BelongingsTabType.VPARTS,    BelongingsList.SelectOption.OpenDetialOption( BelongingsList.SelectShowTop.OFF, null, new BelongingsList.ChangeSceneType[] { BelongingsList.ChangeSceneType.Sell, BelongingsList.ChangeSceneType.MTrader } ) ),
			new BelongingsList.DisplayUnitListType( BelongingsList.BelongingsTabType.ITEM,      null ),
		};

		// 遷移元に応じて初期表示のタブタイプを選ぶ.
		BelongingsList.BelongingsTabType startTab = BelongingsList.BelongingsTabType.NONE;
		// Without a "tab_type" entry in the current scene's args, startTab stays NONE.
		// ClickedChangeSceneButton below writes this same key before another scene is opened.
		if ( SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.ContainsKey( "tab_type" ) )
		{
			// Reads back the CurrentTabType value that ClickedChangeSceneButton stored as an
			// object.
			startTab = (BelongingsList.BelongingsTabType)SceneManager.CurrentScene.args[ "tab_type" ];
		}

		// 所持品のマネージャー作成
		belongingsListManager = BelongingsListManager.CreateInstance(	Localization.Get( "POSSESSION_LIST" ),
																		Localization.Get( "TOP_BAR_SUB_MESSAGE_BELONGINGS" ),
																		clearUnitCache: true,
																		helpType: 33,
																		displayType: dispType
														   );

		// 戻るボタンをスタックに追加
		belongingsListManager.PushBackStack( () =>
		{
			// Back in the manager goes through BackAction, which honors BackLock again.
			BackAction();
		} );

		// リスト切り替え時のコールバック設定
		belongingsListManager.ChangeUnitListAction         = LoadUnitList;
		belongingsListManager.ChangeShipListAction         = LoadShipList;
		belongingsListManager.ChangeSupportListAtion       = LoadSupportList;
		belongingsListManager.ChangePartsListAction        = LoadPartsList;
		belongingsListManager.ChangePilotChipListAction    = LoadPilotChipList;
		belongingsListManager.ChangeVPartsListAction       = LoadVPartsList;
		belongingsListManager.ChangeItemListAction         = LoadItemList;
		belongingsListManager.ClickedChangeSceneButton     =
			() =>
		{
			// Args is created first when the scene had none, so the current tab can be saved under
			// the key BuildScene reads for startTab.
			if ( SceneManager.CurrentScene.args == null )
			{
				SceneManager.CurrentScene.args = new Dictionary<string, object>();
			}
			SceneManager.CurrentScene.args[ "tab_type" ] = belongingsListManager.CurrentTabType;
		};

		// マネージャーの開始
		belongingsListManager.LoadStart( startTab );

		//ランチャー初期化
		Launcher.Manager.Setup( null );
		Launcher.Manager.SetDepth( 33 - 10 );
		Launcher.Manager.SetOpenBtnColliderSize( new Vector3( 120, 190, 0 ), Vector3.zero );
	}

    #region リストの更新
    /// <summary>
    /// ユニット一覧の更新.
    /// </summary>
    private void LoadUnitList()
	{
		// Units, ships and supports share UnitSortChangedAction, so each loader reassigns it.
		// Whichever of these tabs loaded last decides the key a sort change is saved under.
		belongingsListManager.UnitSortChangedAction =
			( List<SortAndFilterDef.UnitSortType> changeSort ) =>
			{
				belongingsListManager.SaveUnitSortInfo( BELONGINGS_UNIT_SORT_KEY, changeSort );
			};

		// GET_HIGH is passed as the default sort. The first callback copies CardNum and CardMax
		// into the manager's possession count; the second callback does nothing.
		belongingsListManager.UnitListController.LoadItemStart(
			belongingsListManager.LoadUnitSortInfo( BELONGINGS_UNIT_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH ),
			DispInfo.ShowTarget.UNIT,
			DispInfo.ShowTarget.UNIT,
			(System.Action)(() => { belongingsListManager.PossessionNum = UserInfo.Inst.CardNum; belongingsListManager.PossessionMax = UserInfo.Inst.CardMax; }),
			(System.Action)(() => { }),
			false,
			StructDefExtentions.SpecificAbilityType.ALL
		   );
	}
	/// <summary>
	/// 艦船一覧の更新.
	/// </summary>
	private void LoadShipList()
	{
		// Same pattern as units but keyed for ships, and no possession-count callback is passed.
		belongingsListManager.UnitSortChangedAction =
			( List<SortAndFilterDef.UnitSortType> changeSort ) =>
			{
				belongingsListManager.SaveUnitSortInfo( BELONGINGS_SHIP_SORT_KEY, changeSort );
			};

		belongingsListManager.UnitListController.LoadItemStart(
			belongingsListManager.LoadUnitSortInfo( BELONGINGS_SHIP_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH ),
			DispInfo.ShowTarget.SHIP,
			DispInfo.ShowTarget.SHIP
		   );
	}
	/// <summary>
	/// サポート一覧の更新.
	/// </summary>
	private void LoadSupportList()
	{
		belongingsListManager.UnitSortChangedAction =
			( List<SortAndFilterDef.UnitSortType> changeSort ) =>
			{
				belongingsListManager.SaveUnitSortInfo( BELONGINGS_SUPPORT_SORT_KEY, changeSort );
			};

		belongingsListManager.UnitListController.LoadItemStart(
			belongingsListManager.LoadUnitSortInfo( BELONGINGS_SUPPORT_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH ),
			DispInfo.ShowTarget.SUPPORT,
			DispInfo.ShowTarget.SUPPORT
		   );
	}
	/// <summary>
	/// 部品一覧の更新.
	/// </summary>
	private void LoadPartsList()
	{
		// Parts keep a single PartsSortType rather than a list, with GET_NEW as the default sort
		// and the parts key for saving.
		belongingsListManager.PartsSortChangedAction =
			( SortAndFilterDef.PartsSortType changeSort ) =>
			{
				belongingsListManager.SavePartsSortInfo( BELONGINGS_PARTS_SORT_KEY, changeSort );
			};

		belongingsListManager.PartsListController.LoadItemStart(
			SortAndFilterDef.PartsFilterType.ALL,
			belongingsListManager.LoadPartsSortInfo( BELONGINGS_PARTS_SORT_KEY, SortAndFilterDef.PartsSortType.GET_NEW ),
			() => {
				// The possession count for this tab comes from the parts totals.
				belongingsListManager.PossessionNum = UserInfo.Inst.PartsNum; 
					belongingsListManager.PossessionMax = UserInfo.Inst.PartsMax; 
				},
			null,
			true,
			false
		   );
	}
	/// <summary>
	/// パイロットチップ一覧の更新.
	/// </summary>
	private void LoadPilotChipList()
	{
		// Pilot chips have their own sort callback and key but reuse the unit sort type,
		// defaulting to GET_HIGH. The filter list starts empty.
		belongingsListManager.PilotChipSortChangedAction =
			( List<SortAndFilterDef.UnitSortType> changeSort ) =>
			{
				belongingsListManager.SavePilotChipSortInfo( BELONGINGS_PILOT_CHIP_SORT_KEY, changeSort );
			};

		belongingsListManager.PilotChipListController.LoadItemStart(
			new List<FilterGroup>(),
			belongingsListManager.LoadPilotChipSortInfo( BELONGINGS_PILOT_CHIP_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH ),
			null,
			null,
			true,
			false,
			false
		   );
	}
	/// <summary>
	/// 強化パーツ一覧の更新.
	/// </summary>
	private void LoadVPartsList()
	{
		// Vparts mirror the parts tab: a single sort value defaulting to GET_NEW, with counts
		// taken from VPartsNum and VPartsMax.
		belongingsListManager.VPartsSortChangedAction =
			( SortAndFilterDef.VPartsSortType changeSort ) =>
			{
				belongingsListManager.SaveVPartsSortInfo( BELONGINGS_VPARTS_SORT_KEY, changeSort );
			};

		belongingsListManager.VPartsListController.LoadItemStart(
			SortAndFilterDef.VPartsFilterType.ALL,
			belongingsListManager.LoadVPartsSortInfo( BELONGINGS_VPARTS_SORT_KEY, SortAndFilterDef.VPartsSortType.GET_NEW ),
			() => {
				belongingsListManager.PossessionNum = UserInfo.Inst.VPartsNum; 
				belongingsListManager.PossessionMax = UserInfo.Inst.VPartsMax; 
			},
			null,
			true,
			false,
			false
		   );
	}
	/// <summary>
	/// アイテム一覧の更新.
	/// </summary>
	private void LoadItemList()
	{
		// Items have no saved sort and no count callback, and no sort-changed callback is set for
		// them.
		belongingsListManager.ItemListController.LoadItemStart( null, null );
	}
	#endregion
	#endregion
}
