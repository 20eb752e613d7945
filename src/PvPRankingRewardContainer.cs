/*
 * Fills one row of the PvP ranking reward list, using either a normal layout or a beginner layout.
 * The SSvArenaRewardList overload shows the normal layout: rank icon, points, ranking and up to
 * two reward icons. The SSvArenaRookieRewardList overload shows the beginner layout. It fills as
 * many reward slots as both arrays allow and clears the rest.
 */
using System;
using UnityEngine;

public class PvPRankingRewardContainer : MonoBehaviour
{

	// PVP
	[SerializeField]
	public	GameObject objNormal;							// 「通常」三項目
	[SerializeField]
	public	GameObject	objRookie;							// 「ビギナー」
	[SerializeField]
	private	UITexture	texPvpRank;							// ランク画像
	[SerializeField]
	private	UITexture	texReward0;							// 付与アイテム０
	[SerializeField]
	private	UILabel		txtRewardNum0;						// 付与アイテム０個数
	[SerializeField]
	private	UITexture	texReward1;							// 付与アイテム１
	[SerializeField]
	private	UILabel		txtRewardNum1;						// 付与アイテム１個数
	[SerializeField]
	private	UILabel		txtPoint;							// 撃破ポイント数値
	[SerializeField]
	private	UISprite	sprRanking;							// 順位背景画像
	[SerializeField]
	private	UILabel		txtRanking;							// 順位数値
	[SerializeField]
	private	UIEventListener	clickBtn;						// ボタン（このスクリプトの着いてるオブジェクト）

	public delegate void VoidDelegate( int id );

	[SerializeField]
	private RookieRewardInfo rookieInfo;


	/// <summary>
	/// Marked Serializable so the nested reward slots can be assigned in the Unity inspector.
	/// </summary>
	[Serializable]
	public class RookieRewardInfo
	{
		public RookieReward[] Items;
		public GameObject objStamp;
		public UILabel txtCondition;
	}

	[Serializable]
	public class RookieReward
	{
		public UITexture texIcon;
		public UILabel txtNum;

		public GameObject objIconBase;
	}

	public Action onClickAction;
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="setReward">Set reward.</param>
	/// <param name="setId">Set identifier.</param>
	/// <param name="clickAction">Click action.</param>
	public void SetInfo( SSvArenaRewardList setReward, int setId, VoidDelegate clickAction = null ){
		objNormal.SetActive( true );
		objRookie.SetActive( false );

		// ランク画像
		if( PvPMenuController.rankIconName.ContainsKey( setReward.arena_rank)){
			// A rank that has no entry in the icon table hides the texture instead of loading one.
			texPvpRank.enabled = true;
			TextureLoader.Set( texPvpRank, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[setReward.arena_rank], null );
		}else{
			texPvpRank.enabled = false;
		}

		txtPoint.text   = setReward.win_pt.ToString(); // 撃破ポイント

		// 順位が0以下の場合順位のスプライト非表示
		if( setReward.ranking > 0 ){
			// A ranking of 0 or below hides the ranking sprite and blanks its text.
			sprRanking.gameObject.SetActive( true );
			txtRanking.text = setReward.ranking.ToString();// 順位数値
		}else{
			sprRanking.gameObject.SetActive( false );
			txtRanking.text = string.Empty;
		}

		// 獲得アイテム
		txtRewardNum0.text = string.Empty;
		// Each reward slot is filled only when pp_list reaches it. The count is written only when
		// it is above 1: 3 shows ×3, and 1 shows nothing.
		if( setReward.pp_list.Length > 0 ){
			texReward0.enabled = true;
			ItemContext.LoadTexture( texReward0, setReward.pp_list[0].prize_type, setReward.pp_list[0].prize_id );
			if( setReward.pp_list[ 0 ].prize_num > 1 ){
				txtRewardNum0.text = "×" + setReward.pp_list[0].prize_num.ToString();
			}
		}else{
			texReward0.enabled = false;
		}
		
		txtRewardNum1.text = string.Empty;
		if( setReward.pp_list.Length > 1 ){
			texReward1.enabled = true;
			ItemContext.LoadTexture( texReward1, setReward.pp_list[1].prize_type, setReward.pp_list[1].prize_id );
			if( setReward.pp_list[ 1 ].prize_num > 1 ){
				txtRewardNum1.text = "×" + setReward.pp_list[1].prize_num.ToString();
			}
		}else{
			texReward1.enabled = false;
		}
	
	}

	public void SetInfo( SSvArenaRookieRewardList setReward, int setId, VoidDelegate clickAction = null )
	{
		objNormal.SetActive( false );
		objRookie.SetActive( true );

		rookieInfo.txtCondition.text = setReward.msg;

		// The stamp shows once win_num reaches win_border, for example 5 wins against a border of
		// 5.
		rookieInfo.objStamp.SetActive( setReward.win_num >= setReward.win_border );

		// length is the smaller of the two array lengths. With 2 prizes and 4 slots, slots 0 and 1
		// are filled and slots 2 and 3 are cleared. Prizes beyond the slot count are not shown.
		int length = setReward.pp_list.Length < rookieInfo.Items.Length ? setReward.pp_list.Length : rookieInfo.Items.Length;

		int i = 0;
		for( ; i<length; i++ )
		{
			var item = setReward.pp_list[i];
			var reward = rookieInfo.Items[i];

			ItemContext.LoadTexture( reward.texIcon, item.prize_type, item.prize_id );

			reward.txtNum.text =  item.prize_num <= 1 ? string.Empty : string.Format( "×{0}", item.prize_num );

			reward.objIconBase.SetActive( true );
		}

		// i carries over from the first loop, so only the unused slots have their texture, count
		// and base cleared.
		for( ; i<rookieInfo.Items.Length; i++ )
		{
			var reward = rookieInfo.Items[i];
			reward.texIcon.mainTexture = null;
			reward.txtNum.text = string.Empty;

			reward.objIconBase.SetActive( false );
		}

	}
}
