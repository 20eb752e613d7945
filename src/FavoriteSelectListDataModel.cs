using System;
using System.Collections.Generic;

/// <summary>
/// お気に入り（プロフィールアイコン）選択リストのデータ: the units, ships, supports and pilots the
/// player may choose as favourite icon, as the server lists them (GameFavoriteIconList). Each id is
/// a master id, so a listed card and pilot carry that id as their own id too.
/// </summary>
public class FavoriteSelectListDataModel : ConnectBase
{
	public enum MEMO_STATE
	{
		EMPTY = 0,
		MEMORIZED = 1,
	}

	private static FavoriteSelectListDataModel instance;

	private List<SSvCard> cardList = new List<SSvCard>();

	private List<SSvInventoryPilotChip> pilotChipList = new List<SSvInventoryPilotChip>();

	public MEMO_STATE MemoState = MEMO_STATE.EMPTY;

	public static FavoriteSelectListDataModel Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new FavoriteSelectListDataModel();
			}
			return instance;
		}
	}

	/// <summary>
	/// 選択できるお気に入りのリストを取得して記憶する
	/// </summary>
	public static void UpdateMemorizedFavoriteSelectList(Action onFinished)
	{
		Instance.Request(GameFavoriteIconListRequest.Create(), (bool success, ServerWebResponse response) =>
		{
			GameFavoriteIconListResponse res = response as GameFavoriteIconListResponse;
			if (success && res != null)
			{
				Instance.cardList.Clear();
				Instance.AddCards(res.unit_ids, GameDef.CARD_TYPE_UNIT);
				Instance.AddCards(res.ship_ids, GameDef.CARD_TYPE_CAPTAIN);
				Instance.AddCards(res.support_ids, GameDef.CARD_TYPE_SUPPORT);
				Instance.pilotChipList.Clear();
				if (res.pilot_ids != null)
				{
					foreach (int id in res.pilot_ids)
					{
						SSvInventoryPilotChip chip = new SSvInventoryPilotChip();
						chip.u_id = id;
						chip.b_id = id;
						Instance.pilotChipList.Add(chip);
					}
				}
				Instance.MemoState = MEMO_STATE.MEMORIZED;
			}
			if (onFinished != null)
			{
				onFinished();
			}
		});
	}

	public List<SSvInventoryPilotChip> GetPilotChipList()
	{
		return pilotChipList;
	}

	/// <summary>
	/// 表示対象とフィルタで絞り込んだリスト
	/// </summary>
	public List<SSvCard> GetAddFilterCardList(DispInfo.ShowTarget showTarget, List<FilterGroup> filterGroupList)
	{
		return CardListUtil.Filter(showTarget, new List<SSvCard>(cardList), filterGroupList);
	}

	private void AddCards(int[] ids, int cardType)
	{
		if (ids == null)
		{
			return;
		}
		foreach (int id in ids)
		{
			SSvCard card = new SSvCard();
			card.uniq_id = id;
			card.type = cardType;
			card.bid = id;
			card.lv = 1;
			cardList.Add(card);
		}
	}
}
