/*
 * Shows the drop rates of one gacha in a window, fetched from the server before the panel exists.
 * Open sends the request through a shared static connector, and only a successful response leads
 * GetProbabilitySuccess to create the panel and call Init. Init keeps the content widgets hidden
 * until the window has opened. The opened delegate then fills the banner, the cost and two
 * parallel labels through UpdateAllInfo and CreateProbStr. It also builds step tabs whose
 * selection requests rates for another gacha ID and redraws the same labels. Closing clears the
 * panel group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガシャの排出確率表示画面.
/// </summary>
public class GashaProbability : MonoBehaviour
{
	/// <summary>
	/// プレハブ名.
	/// </summary>
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_gasha_probability_notation.prefab";

	//! パネルグループID
	private const string Group = "gasha_probability_win";

	//! アイテム用のレアリティ枠
	private const int RARITY_ITEM = 0;


	[SerializeField]
	private WindowBase winBase; // ウインドウ

	[SerializeField]
	private UITexture bannerTex; // バナーテクスチャ

	[SerializeField]
	private UITexture spUnitTex; // SPユニットテクスチャ

	[SerializeField]
	private UITexture costTex; // 消費アイテムテクスチャ

	[SerializeField]
	private UILabel costInfo; // 消費アイテム情報

	/// <summary>
	/// probabilityInfo and probabilityInfoVal form two columns: every line added to one gets a
	/// line, often blank, in the other, so row N of each label lines up.
	/// </summary>
	[SerializeField]
	private UILabel probabilityInfo; // 排出確率情報

	[SerializeField]
	private UILabel probabilityInfoVal; // 排出確率項目

	[SerializeField]
	private UILabel probabilityInfoEnd; // 排出確率項目

	[SerializeField]
	private UILabel gashaStepInfo; // ガシャ回数情報

	[SerializeField]
	private GameObject tabParentObj; // タブ親オブジェクト

	/// <summary>
	/// SetupTabEvent adds handlers to at most the first ten of these toggles.
	/// </summary>
	[SerializeField]
	private UIToggle[] tabToggle; // 表示内容切り替えの為のタブ

	[SerializeField]
	private UIScrollView scrollView; // 内容表示用のスクロールビュー


	/// <summary>
	/// ガシャ情報.
	/// ガシャリストメニュー表示用なので通信しない.
	/// </summary>
	private SSvGachaList gashaInfo = null;

	/// <summary>
	/// ガシャグループデータ.
	/// </summary>
	private GashaMenuPanel.GashaGroupData groupData = null;

	/// <summary>
	///ガシャセットリスト.
	/// </summary>
	private List<SSvGachaList> gashaList = new List<SSvGachaList>();
	
	/// <summary>
	/// Static, so every window shares one connector; Open and each tab switch send their requests
	/// through it.
	/// </summary>
	private static GashaProbabilityConnect connector = new GashaProbabilityConnect(); // 通信管理.

	/// <summary>
	/// 集計通信と遷移先への初期データの書き込み
	/// </summary>
	/// <param name="gashaInfo">
	/// ガシャ情報
	/// </param>
	/// <param name="groupData">ガシャグループデータ</param>
	public static void Open( SSvGachaList gashaInfo, GashaMenuPanel.GashaGroupData groupData )
	{
		// On a failed request, or a response of another type, this callback never runs and no
		// panel is created.
		connector.GetProbability( gashaInfo.id, delegate( List<Tuple<bool, SSvGachaProb>> probList, int bonusNum, SSvGachaStepup[] stepList )
		{
			GetProbabilitySuccess( gashaInfo, probList, bonusNum, stepList, groupData );
		} );
	}

	/// <summary>
	/// 集計通信完了後
	/// </summary>
	/// <param name="gashaInfo">ガシャ情報</param>
	/// <param name="probList">集計データ</param>
	private static void GetProbabilitySuccess( SSvGachaList gashaInfo, List<Tuple<bool, SSvGachaProb>> probList, int bonusNum, SSvGachaStepup[] stepList, GashaMenuPanel.GashaGroupData groupData )
	{
		// シーン切り替えが発生する可能性があるため、グループは全域で管理する
		GameObject gameObject = UIManager.InstantiatePanel( PrefabPath, Group );
		GashaProbability gashaProbability = gameObject.GetComponent<GashaProbability>();
		if( gashaProbability != null )
		{
			gashaProbability.Init( gashaInfo, probList, bonusNum, stepList, groupData );
		}
	}

	/// <summary>
	/// データ初期化
	/// </summary>
	/// <param name="gashaInfo">ガシャ情報</param>
	/// <param name="probList"></param>
	/// <param name="bounsNum"></param>
	private void Init( SSvGachaList gashaInfo, List<Tuple<bool, SSvGachaProb>> probList, int bounsNum, SSvGachaStepup[] stepList, GashaMenuPanel.GashaGroupData groupData )
	{
		// Tabs exist only for more than one step; SetupTabEvent sets this again once the window
		// opens.
		tabParentObj.SetActive( stepList.Length > 1 );
		// Content widgets stay hidden during the opening animation and are shown by the opened
		// delegate.
		ActiveInfoPrefab( false );

		this.gashaInfo = gashaInfo;

		this.groupData = groupData;

		// 開始時処理
		winBase.OpenedDelegate = delegate( WindowBase win )
		{
			// Runs before UpdateAllInfo so that the sg_cnt check there decides whether the step
			// label stays visible.
			ActiveInfoPrefab( true );

			UpdateAllInfo( probList, bounsNum );

			// タブ設定.
			SetupTabEvent( stepList );

			// UpdateAllInfo has already started ResetPos; this second run comes after the tab
			// setup.
			StartCoroutine( "ResetPos" );
		};
		// 終了開始時処理
		winBase.CloseStart = delegate()
		{
			scrollView.gameObject.SetActive( false );
		};
		// 終了時処理
		winBase.ClosedDelegate = this.CloseAction;

		winBase.Open();
	}

	/// <summary>
	/// そのページの情報を更新.
	/// </summary>
	/// <param name="probList">排出確率リスト.</param>
	/// <param name="bounsNum">天井の回数.</param>
	private void UpdateAllInfo( List<Tuple<bool, SSvGachaProb>> probList, int bounsNum )
	{
		// バナー画像張替
		string filename = TextureUtil.GetFilename( TextureUtil.Path.GASHA_BANNER , gashaInfo.image);
		TextureLoader.Set( bannerTex, TextureUtil.Path.GASHA_BANNER, filename );

		// Picks the cost icon by g1_type: 3 and 5 share one fixed texture, 2 loads the item icon
		// for g1_id, and any other value leaves costTex unchanged.
		switch( gashaInfo.g1_type )
		{
		case 3:
		case 5:
			TextureLoader.Set( costTex, TextureUtil.Path.OTHER, "stone.png" );
			break;
		case 2:
			filename = TextureUtil.GetFilename( TextureUtil.Path.ITEM_ICON, gashaInfo.g1_id );
			TextureLoader.Set( costTex, TextureUtil.Path.ITEM_ICON, filename );
			break;
		}

		// 表示用ガシャ回数.
		if( gashaInfo.sg_cnt > 0 )
		{
			gashaStepInfo.gameObject.SetActive( true );
			gashaStepInfo.text = string.Format( Localization.Get( "GASHA_PROBABILITY_STEP" ), gashaInfo.sg_cnt );
		}
		else
		{
			gashaStepInfo.gameObject.SetActive( false );
		}

		// 消費アイテム情報表示.
		int consumeNum = gashaInfo.g1_dis_cnt > 0 ? gashaInfo.g1_dis_pt : gashaInfo.g1_num;
		int promoCnt = gashaInfo.card_num;
		GashaMenuPanel.GetConsumeNum( gashaInfo, ref consumeNum, ref promoCnt );

		costInfo.text = string.Format( Localization.Get( "GASHA_PROBABILITY_COSE_INFO" ), consumeNum, promoCnt );

		// ラインナップ欄.
		string lineupInfo = string.Empty;
		string prpbValInfo = string.Empty;

		// isSp is set only in the branch below, so a list holding a single SP entry shows the
		// normal lineup text and no SP line.
		bool isSp = false;

		// Trace for [SP, A num 3, B num 7]: the summary gets lines for 3 (lineup 1) and 7 (lineup
		// 2) and skips SP, then the SP line with bounsNum. The detailed sections after it list SP
		// first, since the connector puts it first, then lineups 1 and 2.
		if( probList.Count > 1 )
		{
			int normalIndex = 0;
			// 下層ラインナップ欄記入.
			foreach( Tuple<bool, SSvGachaProb> pair in probList )
			{
				if( pair.Item1 )
				{
					// SPの場合は後から追加.
					isSp = true;
					continue;
				}

				lineupInfo += string.Format( Localization.Get( "GASHA_PROBABILITY_LINE_UP_INFO" ), pair.Item2.num, ++normalIndex ) + "\n";
				// Each summary line gets a matching empty line in the value column.
				prpbValInfo += "\n";
			}
		}
		else
		{
			// ラインナップ欄記入.
			lineupInfo += Localization.Get( "GASHA_PROBABILITY_LINE_UP_INFO_NORMAL" );
		}

		// 天ちゃん記入.
		if( isSp )
		{
			lineupInfo += string.Format( Localization.Get( "GASHA_PROBABILITY_LINE_UP_TITLE_SP" ), bounsNum ) + "\n";


			prpbValInfo += "\n";
		}

		// Both columns get the same blank line between the summary and the details.
		lineupInfo += "\n";
		prpbValInfo += "\n";

		// 排出確率記入.
		int count = 0;
		foreach( Tuple<bool, SSvGachaProb> prob in probList )
		{
			// SP entries keep index -1, which CreateProbStr turns into the SP title; the other
			// entries are numbered 1, 2, 3 in list order.
			int index = -1;

			if( !prob.Item1 )
			{
				index = ++count;
			}

			// Per-lineup titles appear only when there is more than one entry.
			Tuple<string, string> infoStr = CreateProbStr( index, prob.Item2 , probList.Count > 1 );

			lineupInfo += infoStr.Item1;
			prpbValInfo += infoStr.Item2;
		}

		probabilityInfo.text = lineupInfo;
		probabilityInfoVal.text = prpbValInfo;
		probabilityInfoEnd.text = Localization.Get( "GASHA_PROBABILITY_INFO_END" );

		// A tab switch also comes through this method, so the scroll reset started here returns
		// the view to its start after each redraw.
		StartCoroutine( "ResetPos" );
	}

	/// <summary>
	/// ラベル関係の文字列構築.
	/// どっちも改行で終わる.
	/// </summary>
	/// <param name="index">ラインナップ番号.</param>
	/// <param name="prob">ラインナップの排出確率リスト.</param>
	/// <returns>排出確率項目ラインと排出確実項目ラインのタプル.</returns>
	private Tuple<string, string> CreateProbStr( int index, SSvGachaProb prob, bool showLineupIndex )
	{
		// The two builders move in step: each line in probProbSB has one line in probProbValSB,
		// which is blank wherever the value sits in the text column.
		System.Text.StringBuilder probProbSB = new System.Text.StringBuilder();
		System.Text.StringBuilder probProbValSB = new System.Text.StringBuilder();

		// ＳＰ用とかを考慮してＳＰでは改行を入れない.
		if( showLineupIndex )
		{
			// An index of 0 or above prints as the lineup number, and -1 prints as the SP label.
			probProbSB.AppendLine( string.Format( Localization.Get( "GASHA_PROBABILITY_LINE_UP_TITLE" ), ( index >= 0 ) ? index.ToString() : Localization.Get( "GASHA_PROBABILITY_LINE_UP_SP" ) ) );
			probProbValSB.AppendLine();
		}

		probProbSB.AppendLine();
		probProbValSB.AppendLine();

		// レアリティ欄
		probProbSB.AppendLine( Localization.Get( "GASHA_PROBABILITY_LINE_RARITY_INFO_TITLE" ) );
		probProbValSB.AppendLine();
		// Rarity rates are written in the text column after fixed padding, so the value column
		// gets only blank lines here.
		probProbSB.Append( Localization.Get( "GASHA_PROBABILITY_LINE_RARITY_INFO_SSR" ) ).Append( "                    " ).AppendLine( prob.ssr.ToString() + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
		probProbValSB.AppendLine();
		probProbSB.Append( Localization.Get( "GASHA_PROBABILITY_LINE_RARITY_INFO_SR" ) ).Append( "                     " ).AppendLine( prob.sr.ToString() + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
		probProbValSB.AppendLine();
		probProbSB.Append( Localization.Get( "GASHA_PROBABILITY_LINE_RARITY_INFO_R" ) ).Append( "                      " ).AppendLine( prob.r.ToString() + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
		probProbValSB.AppendLine();
		probProbSB.Append( Localization.Get( "GASHA_PROBABILITY_LINE_RARITY_INFO_UC" ) ).Append( "                     " ).AppendLine( prob.uc.ToString() + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
		probProbValSB.AppendLine();
		probProbSB.Append( Localization.Get( "GASHA_PROBABILITY_LINE_RARITY_INFO_C" ) ).Append( "                      " ).AppendLine( prob.c.ToString() + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
		probProbValSB.AppendLine();
		probProbSB.Append( Localization.Get( "GASHA_PROBABILITY_LINE_RARITY_INFO_ITEM" ) ).Append( "                   " ).AppendLine( prob.i.ToString() + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
		probProbValSB.AppendLine();

		probProbSB.AppendLine();
		probProbValSB.AppendLine();

		// 募集ヒーロー倍率欄.
		probProbSB.AppendLine( Localization.Get( "GASHA_PROBABILITY_LINE_UNIT_INFO_TITLE" ) );
		probProbValSB.AppendLine();

		// レア順.
		Dictionary<int, List<Tuple<string,string>>> rarityToList = new Dictionary<int, List<Tuple<string, string>>>
		{
			{ 5, new List<Tuple<string,string>>() },
			{ 4, new List<Tuple<string,string>>() },
			{ 3, new List<Tuple<string,string>>() },
			{ 2, new List<Tuple<string,string>>() },
			{ 1, new List<Tuple<string,string>>() },
			{ 0, new List<Tuple<string,string>>() },
			// レアリティごとにユニットリスト用意.
		};

		// Only rarities 0 to 5 have lists, so unit and reinforce rarities must fall in that range.
		// Rarity 0 shares its list with items, since RARITY_ITEM is 0, and prints under the item
		// heading.
		foreach( SSvUnitProb unit in prob.unit )
		{
			// IDs of any other type are not listed.
			switch( unit.GetIDType() )
			{
			case DataStruct.IDType.Unit:
				{
					SSvUnitBaseData unitData = DataContext.GetUnitBaseData( unit.id );
					rarityToList[unitData.rarity].Add( new Tuple<string, string>( GetRoleName( unitData.role ) + unitData.m_name + "/" + unitData.p_name, unit.prob ) );
					// For gacha type 5, the icon of a rarity 5 unit is loaded only while spUnitTex
					// has no texture, so a texture already present is kept.
					if( gashaInfo.type == 5 && unitData.rarity == 5 && spUnitTex.mainTexture == null )
					{
						TextureLoader.SetID( spUnitTex, TextureUtil.Path.UNIT_ICON, unitData.id );
					}
					break;
				}
			case DataStruct.IDType.Reinforce:
				{
					SSvReinforceCardBaseData reinforceData = DataContext.GetReinforceCardBaseData( unit.id );
					rarityToList[(int)reinforceData.rarity].Add( new Tuple<string, string>( GetRoleName( reinforceData.role ) + reinforceData.name, unit.prob ) );
					break;
				}
			}
		}

		// アイテム確率表示.
		string itemFormat = Localization.Get( "GASHA_PROBABILITY_ITEM_FORMAT" );
		// Items always go to the RARITY_ITEM list, with their count formatted into the name.
		foreach( SSvItemProb item in prob.item )
		{
			SSvItemBaseData data = DataContext.GetItemBaseData( item.id );
			rarityToList[RARITY_ITEM].Add( new Tuple<string, string>( string.Format( itemFormat, data.name, item.cnt ), item.prob ) );
		}

		// Sections print from rarity 5 down to items and skip empty ones; each row's rate goes to
		// the value column beside its name.
		if( rarityToList[5].Count > 0 )
		{
			probProbSB.AppendLine( Localization.Get( "GASHA_PROBABILITY_LINE_UNIT_INFO_SSR" ) );
			probProbValSB.AppendLine();
			foreach( Tuple<string, string> header in rarityToList[5] )
			{
				probProbSB.AppendLine( header.Item1 );
				probProbValSB.AppendLine( header.Item2 + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
			}
			probProbSB.AppendLine();
			probProbValSB.AppendLine();
		}

		if( rarityToList[4].Count > 0 )
		{
			probProbSB.AppendLine( Localization.Get( "GASHA_PROBABILITY_LINE_UNIT_INFO_SR" ) );
			probProbValSB.AppendLine();
			foreach( Tuple<string, string> header in rarityToList[4] )
			{
				probProbSB.AppendLine( header.Item1 );
				probProbValSB.AppendLine( header.Item2 + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
			}
			probProbSB.AppendLine();
			probProbValSB.AppendLine();
		}

		if( rarityToList[3].Count > 0 )
		{
			probProbSB.AppendLine( Localization.Get( "GASHA_PROBABILITY_LINE_UNIT_INFO_R" ) );
			probProbValSB.AppendLine();
			foreach( Tuple<string, string> header in rarityToList[3] )
			{
				probProbSB.AppendLine( header.Item1 );
				probProbValSB.AppendLine( header.Item2 + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
			}
			probProbSB.AppendLine();
			probProbValSB.AppendLine();
		}

		if( rarityToList[2].Count > 0 )
		{
			probProbSB.AppendLine( Localization.Get( "GASHA_PROBABILITY_LINE_UNIT_INFO_UC" ) );
			probProbValSB.AppendLine();
			foreach( Tuple<string, string> header in rarityToList[2] )
			{
				probProbSB.AppendLine( header.Item1 );
				probProbValSB.AppendLine( header.Item2 + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
			}
			probProbSB.AppendLine();
			probProbValSB.AppendLine();
		}

		if( rarityToList[1].Count > 0 )
		{
			probProbSB.AppendLine( Localization.Get( "GASHA_PROBABILITY_LINE_UNIT_INFO_C" ) );
			probProbValSB.AppendLine();
			foreach( Tuple<string, string> header in rarityToList[1] )
			{
				probProbSB.AppendLine( header.Item1 );
				probProbValSB.AppendLine( header.Item2 + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
			}
			probProbSB.AppendLine();
			probProbValSB.AppendLine();
		}

		if( rarityToList[RARITY_ITEM].Count > 0 )
		{
			probProbSB.AppendLine( Localization.Get( "GASHA_PROBABILITY_LINE_UNIT_INFO_ITEM" ) );
			probProbValSB.AppendLine();
			foreach( Tuple<string, string> header in rarityToList[RARITY_ITEM] )
			{
				probProbSB.AppendLine( header.Item1 );
				probProbValSB.AppendLine( header.Item2 + Localization.Get( "GASHA_PROBABILITY_UNIT" ) );
			}
			probProbSB.AppendLine();
			probProbValSB.AppendLine();
		}

		return new Tuple<string, string>( probProbSB.ToString(), probProbValSB.ToString() );
	}

	/// <summary>
	/// 終了後時処理
	/// </summary>
	/// <param name="win">WindowBaseクラス</param>
	private void CloseAction( WindowBase win )
	{
		// パネル削除.
		UIManager.ClearGroup( Group );
	}

	/// <summary>
	/// ロールの番号から表示用のロール名を返す.
	/// </summary>
	/// <returns>ロール名.</returns>
	private string GetRoleName( int role )
	{
		// Role numbers 0 to 5 map to localized prefixes; any other number returns an empty string,
		// so the name prints without a prefix.
		switch( role )
		{
		case 0:	return Localization.Get( "GASHA_PROBABILITY_ATTACK" );		// 攻撃
		case 1:	return Localization.Get( "GASHA_PROBABILITY_SHOOTER" );		// 射撃
		case 2:	return Localization.Get( "GASHA_PROBABILITY_TANK" );		// 体力
		case 3:	return Localization.Get( "GASHA_PROBABILITY_BRAVE" );		// 勇気
		case 4:	return Localization.Get( "GASHA_PROBABILITY_CANNON" );		// 砲撃
		case 5:	return Localization.Get( "GASHA_PROBABILITY_ALL" );			// 全
		}
		return string.Empty;
	}

	/// <summary>
	/// 選択したタブに対応したガシャIDから情報を更新
	/// </summary>
	/// <param name="id">ガシャID</param>
	private void UpdateGashaInfo( int id )
	{
		// Redraws with the new response, after swapping gashaInfo for the entry in
		// groupData.gasha_contents that has the same ID, so the banner, cost and step label follow
		// the selected tab.
		connector.GetProbability( id, delegate( List<Tuple<bool, SSvGachaProb>> p, int b, SSvGachaStepup[] s )
		{
			SSvGachaList gacha = groupData.gasha_contents.Find( (SSvGachaList t) => { return t.id == id; } );
			gashaInfo = gacha;
			UpdateAllInfo( p, b );
		});
	}

	/// <summary>
	/// タブ設定.
	/// </summary>
	/// <param name="stepList">ガシャタブ情報</param>
	private void SetupTabEvent( SSvGachaStepup[] stepList )
	{
		// タブが一種類なら処理しない.
		if( stepList.Length <= 1 )
		{
			tabParentObj.SetActive( false );
			return;
		}

		tabParentObj.SetActive( true );

		// Shows one tab per step and hides the rest; the tab whose step ID matches the current
		// gacha starts selected.
		for( int i = 0; i < tabToggle.Length; ++i )
		{
			// タブの数設定.
			if( i < stepList.Length )
			{
				tabToggle[i].gameObject.GetComponent<NGUIWidgetSwitch>().SetActive( true, false );
				bool isSelected = false;
				if( stepList[i].id == gashaInfo.id )
				{
					isSelected = true;
				}
				// Values are set before any handler below is added, so this first selection sends
				// no request.
				tabToggle[i].value = isSelected;
			}
			else
			{
				tabToggle[i].gameObject.GetComponent<NGUIWidgetSwitch>().SetActive( false, false );
			}
		}

		// 開始値は0から.
		if( stepList.Length > 0 )
		{
			// One handler per tab for at most the first ten steps; each sends a request only when
			// its toggle turns on.
			EventDelegate.Add( tabToggle[0].onChange, delegate
			{
				if( tabToggle[0].value )
				{
					UpdateGashaInfo( stepList[0].id );
				}
			} );
		}

		// 開始値は1から.
		if( stepList.Length > 1 )
		{
			EventDelegate.Add( tabToggle[1].onChange, delegate
			{
				if( tabToggle[1].value )
				{
					UpdateGashaInfo( stepList[1].id );
				}
			} );
		}

		if( stepList.Length > 2 )
		{
			EventDelegate.Add( tabToggle[2].onChange, delegate
			{
				if( tabToggle[2].value )
				{
					UpdateGashaInfo( stepList[2].id );
				}
			} );
		}
		if( stepList.Length > 3 )
		{
			EventDelegate.Add( tabToggle[3].onChange, delegate
			{
				if( tabToggle[3].value )
				{
					UpdateGashaInfo( stepList[3].id );
				}
			} );
		}
		if( stepList.Length > 4 )
		{
			EventDelegate.Add( tabToggle[4].onChange, delegate
			{
				if( tabToggle[4].value )
				{
					UpdateGashaInfo( stepList[4].id );
				}
			} );
		}
		if( stepList.Length > 5 )
		{
			EventDelegate.Add( tabToggle[5].onChange, delegate
			{
				if( tabToggle[5].value )
				{
					UpdateGashaInfo( stepList[5].id );
				}
			} );
		}
		if( stepList.Length > 6 )
		{
			EventDelegate.Add( tabToggle[6].onChange, delegate
			{
				if( tabToggle[6].value )
				{
					UpdateGashaInfo( stepList[6].id );
				}
			} );
		}
		if( stepList.Length > 7 )
		{
			EventDelegate.Add( tabToggle[7].onChange, delegate
			{
				if( tabToggle[7].value )
				{
					UpdateGashaInfo( stepList[7].id );
				}
			} );
		}
		if( stepList.Length > 8 )
		{
			EventDelegate.Add( tabToggle[8].onChange, delegate
			{
				if( tabToggle[8].value )
				{
					UpdateGashaInfo( stepList[8].id );
				}
			} );
		}
		if( stepList.Length > 9 )
		{
			EventDelegate.Add( tabToggle[9].onChange, delegate
			{
				if( tabToggle[9].value )
				{
					UpdateGashaInfo( stepList[9].id );
				}
			} );
		}
	}

	/// <summary>
	/// アクティブ状態をいっぺんに設定するための関数.
	/// </summary>
	/// <param name="active">active.</param>
	private void ActiveInfoPrefab( bool active )
	{
		// Hides or shows these widgets together; banner, SP icon and tabs are not included.
		costTex.gameObject.SetActive( active );
		costInfo.gameObject.SetActive( active );
		probabilityInfo.gameObject.SetActive( active );
		probabilityInfoVal.gameObject.SetActive( active );
		gashaStepInfo.gameObject.SetActive( active );
	}

	/// <summary>
	/// スクロールの位置を戻す.
	/// </summary>
	private IEnumerator ResetPos()
	{
		// Waits one frame so the reset works with the content as it stands after this frame's
		// label changes.
		yield return null;

		scrollView.ResetPosition();
	}

	/// <summary>
	/// ガシャ排出確率通信管理.
	/// </summary>
	public class GashaProbabilityConnect : ConnectBase {
		/// <summary>
		/// 確率抽選シミュレータ表示集計リクエスト
		/// </summary>
		/// <param name="gashaID">
		/// 申し込み対象のガチャID"
		/// </param>
		/// <param name="onFinish">サーバー応答時の処理.</param>
		public void GetProbability( int gashaID, System.Action<System.Collections.Generic.List<Tuple<bool, SSvGachaProb>>, int, SSvGachaStepup[]> onFinish )
		{
			Request( GameGachaProbabilityRequest.Create( gashaID ), delegate(bool success, ServerWebResponse res)
			{
				if (success) 
				{
					GameGachaProbabilityResponse gameGachaProbabilityResponse = res as GameGachaProbabilityResponse;
					if( gameGachaProbabilityResponse != null )
					{
						System.Collections.Generic.List<Tuple<bool, SSvGachaProb>> listData = new System.Collections.Generic.List<Tuple<bool, SSvGachaProb>>();

						// Builds the list in a fixed order: the bonus part first, flagged true,
						// then a, b and c, leaving out any part whose num is 0. E.g. bonus.num 0,
						// a.num 3, b.num 7 and c.num 0 give [A, B].
						if( gameGachaProbabilityResponse.bonus_prob.num > 0 )
						{
							listData.Add( new Tuple<bool, SSvGachaProb>( true, gameGachaProbabilityResponse.bonus_prob ) );
						}
						if( gameGachaProbabilityResponse.a_prob.num > 0 )
						{
							listData.Add( new Tuple<bool, SSvGachaProb>( false, gameGachaProbabilityResponse.a_prob ) );
						}
						if( gameGachaProbabilityResponse.b_prob.num > 0 )
						{
							listData.Add( new Tuple<bool, SSvGachaProb>( false, gameGachaProbabilityResponse.b_prob ) );
						}
						if( gameGachaProbabilityResponse.c_prob.num > 0 )
						{
							listData.Add( new Tuple<bool, SSvGachaProb>( false, gameGachaProbabilityResponse.c_prob ) );
						}
						if( onFinish != null )
						{
							// bonus_count becomes bounsNum for the SP line, and list becomes
							// stepList for the tabs.
							onFinish.Invoke( listData, gameGachaProbabilityResponse.bonus_count, gameGachaProbabilityResponse.list );
						}
					}
				}
			}, true );
		}
	}
}
