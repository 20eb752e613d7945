/*
 * Fills one row of a ranking reward list with a rank label and, for each prize, either an item
 * texture or an instantiated unit icon plus a count label. SetUp first destroys earlier icons and
 * clears textures so a reused row can be set up again. Slots beyond the prize count are hidden.
 */
using UnityEngine;

public class EventRankingRewardListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel rankingLabel;
	[SerializeField]
	private GameObject iconBaseMixedUnitPrefabOriginal;
	[SerializeField]
	private GameObject[] iconBaseMixedUnitNodeList;
	[SerializeField]
	private UITexture[] itemTexList;
	[SerializeField]
	private GameObject[] itemNumNodeList;
	[SerializeField]
	private UILabel[] itemNumLabelList;

	public void SetUp( SSvEventRankingReward reward)
	{
		// A single rank uses the one-rank format; otherwise the range format gets rank_upper as
		// its first argument and rank_lower as its second.
		if ( reward.rank_lower == reward.rank_upper ) {
			rankingLabel.text = string.Format( Localization.Get( "EVENT_COMMON_RANKING_REWARD_RANK_UNIT_ONE" ), reward.rank_lower );
		}
		else {
			rankingLabel.text = string.Format( Localization.Get( "EVENT_COMMON_RANKING_REWARD_RANK_UNIT_RANGE" ), reward.rank_upper, reward.rank_lower );
		}

		int prizeCount = ( reward.prize_list != null ) ? reward.prize_list.Length : 0;
		// Only as many prizes as there are slots are shown: 5 prizes and 3 slots gives useCount 3,
		// and a null prize_list gives 0, so every slot is hidden below.
		int useCount = Mathf.Min( prizeCount, iconBaseMixedUnitNodeList.Length );

		// 生成ずみ、IconBaseMixedUnitを削除する
		for ( int i=0; i<iconBaseMixedUnitNodeList.Length; i++ ) {
			// Unity's Destroy takes effect at the end of the frame, so the child count and child
			// indexes stay stable while this loop runs.
			int childCount = iconBaseMixedUnitNodeList[i].GetChildCount();
			for ( int j=0; j<childCount; j++ ) {
				GameObject childGameObject = iconBaseMixedUnitNodeList[i].GetChildGameObject( j );
				Destroy( childGameObject );
			}
		}
		// テクスチャクリア
		for ( int i = 0; i < itemTexList.Length; i++ ) {
			itemTexList[i].mainTexture = null;
		}

		for ( int i=0; i<useCount; i++ ) {
			itemNumNodeList[i].SetActive( true );

			SSvEventRankingPrize prize = reward.prize_list[i];
			// TexにするかIconBassにするか分岐
			// ・アイテムはPhotoThumbのテクスチャを指定
			// ・それ以外はIconBaseMixedUnitの生成
			if ( prize.prize_type == 6 ) {
				itemTexList[i].gameObject.SetActive( true );
				TextureLoader.SetID( itemTexList[i], TextureUtil.Path.ITEM_ICON, prize.prize_id );
			}
			else {
				itemTexList[i].gameObject.SetActive( false );
				GameObject parent = iconBaseMixedUnitNodeList[i];
				// The new icon is parented to the slot and its local transform reset so it sits at
				// the slot's origin; the next SetUp destroys it in the clearing loop.
				GameObject t_obj = Instantiate( iconBaseMixedUnitPrefabOriginal );
				IconBaseMixedUnit ibmu = t_obj.GetComponent<IconBaseMixedUnit>();
				t_obj.SetParent( parent );
				t_obj.ResetLocalTransform();
				ibmu.Init( prize.prize_id, -1, 0, 0, 0, true );

				// イベントサウンドを出さないように消しておく
				EventSound.EventSound es = ibmu.GetComponentInChildren<EventSound.EventSound>();
				if ( es != null ) {
					es.enabled = false;
				}
			}
			UILabel itemNumLabel = itemNumLabelList[i];
			itemNumLabel.text = string.Format( Localization.Get( "EVENT_COMMON_RANKING_REWARD_RANK_ITEM" ), prize.prize_num );
		}

		// Indexes run up to iconBaseMixedUnitNodeList.Length, so itemNumNodeList and itemTexList
		// need at least that many entries.
		for ( int i = useCount; i < iconBaseMixedUnitNodeList.Length; i++ ) {
			itemNumNodeList[i].SetActive( false );
			itemTexList[i].gameObject.SetActive( false );
			itemTexList[i].mainTexture = null;
		}
	}
}
