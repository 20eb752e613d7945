/*
 * Lets the player tick rarities 1 to 4 and returns the V parts of those rarities that can be
 * broken down. Open creates the prefab, stores an optional source list and runs Init, which resets
 * the four toggles with RARE_1 on and registers handlers that copy each toggle into
 * rarityExtractInfo. ConfirmAction filters the source list (the list given to Open, or
 * UserInfo.Inst.VPartsList when none was given) by the ticked rarities, then drops locked,
 * equipped and unit_bid parts and hands the result to onFinished. Group and winBase come from
 * SellExtractWinCommon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

///=====================================================
/// 
/// VPARTS選択用パネル
/// 指定したレアリティの分解可能なVパーツを返す
/// 
/// メッセージ類は流用しているので、変更も忘れ無く
/// 
///=====================================================
public class SellVPartsExtractWin : SellExtractWinCommon
{

	const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/SellItems/prefab/panel_batch_sel_vparts.prefab";
	[SerializeField]
	UIToggle[] rarityTypeToggle;

	//callback
	Action<List<SSvInventoryArenaParts>> onFinished;
	//返却リスト
	List<SSvInventoryArenaParts> vpartsList;

	//rarity info
	Dictionary<RarityExtractType, bool> rarityExtractInfo = new Dictionary<RarityExtractType, bool>();
	/// <summary>
	/// The values are used as indexes into rarityTypeToggle, so the toggles must be in RARE_1 to
	/// RARE_4 order and there must be at least four.
	/// </summary>
	public enum RarityExtractType
	{
		RARE_1,
		RARE_2,
		RARE_3,
		RARE_4
	}

	//======================================================================
	public static void Open(Action<List<SSvInventoryArenaParts>> onFinished, List<SSvInventoryArenaParts> list = null)
	{
		GameObject go = UIManager.InstantiatePanel(PrefabPath, Group);
		SellVPartsExtractWin win = go.GetComponent<SellVPartsExtractWin>();
		win.vpartsList = list;	//返却リストに使うリストを引き渡し
		win.Init(onFinished);
		win.winBase.Open(SECommonDef.NONE, true);
	}

	//初期化
	private void Init(Action<List<SSvInventoryArenaParts>> onFinished)
	{
		this.onFinished = onFinished;

		//トグル初期化
		ToggleSetup();

		//場所メッセージ変更
		if (vpartsList != null)
		{
			// Only when a list was passed in is the detail message swapped for the present box
			// version.
			ReplaceLocalization("SELL_VPARTS_EXTRACT_DETAIL", "PRESENTBOX_SELL_VPARTS_EXTRACT_DETAIL");
		}
	}

	//トグルセットアップ
	private void ToggleSetup()
	{
		//一旦全トグルのチェックをOFF
		foreach (RarityExtractType value in Enum.GetValues(typeof(RarityExtractType)))
		{
			// All toggles are cleared, then only RARE_1 is set on.
			rarityTypeToggle[(int)value].value = false;
		}

		//普通は最初はRARE_1がチェック
		rarityTypeToggle[(int)RarityExtractType.RARE_1].value = true;

		//トグル変化スクリプト
		EventDelegate.Add(rarityTypeToggle[0].onChange, () =>
		{
			// Each handler records one fixed rarity; rarityExtractInfo gains a key only through
			// these handlers, so a rarity with no entry counts as unticked.
			RarityExtractType key = RarityExtractType.RARE_1;
			rarityExtractInfo[key] = rarityTypeToggle[(int)key].value;
		});
		EventDelegate.Add(rarityTypeToggle[1].onChange, () =>
		{
			RarityExtractType key = RarityExtractType.RARE_2;
			rarityExtractInfo[key] = rarityTypeToggle[(int)key].value;
		});
		EventDelegate.Add(rarityTypeToggle[2].onChange, () =>
		{
			RarityExtractType key = RarityExtractType.RARE_3;
			rarityExtractInfo[key] = rarityTypeToggle[(int)key].value;
		});
		EventDelegate.Add(rarityTypeToggle[3].onChange, () =>
		{
			RarityExtractType key = RarityExtractType.RARE_4;
			rarityExtractInfo[key] = rarityTypeToggle[(int)key].value;
		});
	}

	//OKボタン
	protected override void ConfirmAction()
	{
		// Without a callback nothing is computed.
		if (onFinished != null)
		{
			//全VPARTSリストを生成
			var list = GetVPartsExtractList(vpartsList != null ? vpartsList : UserInfo.Inst.VPartsList);
			//分解可能リストを返す
			list = GetSelectableList(list);

			//リスト返却
			onFinished(list);
		}
	}

	//選択されたレアリティのVPARTSリストを生成
	private List<SSvInventoryArenaParts> GetVPartsExtractList(List<SSvInventoryArenaParts> allVPartsList)
	{
		List<SSvInventoryArenaParts> rarityList = new List<SSvInventoryArenaParts>();
		foreach (SSvInventoryArenaParts vbase in allVPartsList)
		{
			// A part is added at most once, since its rarity can match only one key; rarities
			// outside 1 to 4 are never added, e.g. rarity 3 is added only while RARE_3 is ticked.
			int rarity = vbase.rarity;
			//RARE レアリティ
			foreach (var flag in rarityExtractInfo)
			{
				switch (flag.Key)
				{
					case RarityExtractType.RARE_1: if (flag.Value && rarity == 1) rarityList.Add(vbase); break;
					case RarityExtractType.RARE_2: if (flag.Value && rarity == 2) rarityList.Add(vbase); break;
					case RarityExtractType.RARE_3: if (flag.Value && rarity == 3) rarityList.Add(vbase); break;
					case RarityExtractType.RARE_4: if (flag.Value && rarity == 4) rarityList.Add(vbase); break;
				}
			}
		}

		return rarityList;
	}
	//分解できないVパーツをリストから削除する
	private List<SSvInventoryArenaParts> GetSelectableList(List<SSvInventoryArenaParts> allVPartsList)
	{
		//変換先リスト
		List<SSvInventoryArenaParts> vpartsList = new List<SSvInventoryArenaParts>();
		// A part is kept only when is_lock, unit_id and unit_bid are all 0 or less.
		foreach (var vbase in allVPartsList)
		{
			//ロックされているものは除去
			if (vbase.is_lock > 0)
				continue;
			//装備しているものは除去
			if (vbase.unit_id > 0)
				continue;
			//PORTのマスタIDがあるものは除去
			if (vbase.unit_bid > 0)
				continue;

			vpartsList.Add(vbase);
		}

		return vpartsList;
	}

}
