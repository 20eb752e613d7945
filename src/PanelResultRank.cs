/*
 * Plays the quest result rank sequence: each cleared sub-quest marker in turn, then the total rank
 * badge, and for rank 4 with s_prize not 1 the reward-get and S-rank-clear animations. Init reads
 * the rank from the server response, fills the topic and reward widgets, and stores the whole
 * sequence in StartAnim, which the caller invokes afterwards. Each step starts the next from an
 * animation callback, so control runs ClearQuestRank, then the total badge, then ShowGetSRankAnim,
 * ShowClearAnim and MoveNextPanel. MoveNextPanel waits for a click, then opens each bonus treasure
 * chest in order, using the shared bonus_cnt index, before calling MoveNext.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelResultRank : MonoBehaviour
{
	// アニメーション場面
	public enum AnimationTypes
	{
		/// <summary>
		/// These values index animCtrl, and animCtrl is filled in animList order, so the serialized
		/// animation list must follow exactly this order.
		/// </summary>
		FIRST_CLEAR = 0,
		SECOND_CLEAR,
		THIRD_CLEAR,
		TOTAL_PERFACT,
		TOTAL_NORMAL,
		GET,
		S_RANK_CLEAR,

		MAX,
	}

	// クエストの最大数
	public const int CLEARQUESTMAX = 3;

	[SerializeField]
	private Animation[] animList;
	[SerializeField]
	private UILabel[] topicName;
	[SerializeField]
	private UISprite[] topicBack;
	[SerializeField]
	private UILabel rewardName;
	[SerializeField]
	private UILabel rewardNum;
	[SerializeField]
	private UITexture rewardIcon;
	[SerializeField]
	private GameObject specificIcon;
	[SerializeField]
	private UISprite totalSpritePerfact;
	[SerializeField]
	private UISprite totalSpritePerfactEffect;
	[SerializeField]
	private UISprite totalSpriteNormal;
	/// <summary>
	/// One controller per animList entry in an array sized to MAX; any slot beyond the length of
	/// animList stays null.
	/// </summary>
	private AnimationController[] animCtrl;
	/// <summary>
	/// A value of 1 means the matching sub-quest condition was cleared; any other value skips that
	/// marker's animation.
	/// </summary>
	private int[] isClear;

	// ランクオブジェ名
	public Dictionary<int, string> questRankSpriteDir = new Dictionary<int, string>()
	{
		{1, "result_rank_comment_board01"},
		{0, "result_rank_comment_board01_gray"}
	};

	// ランクオブジェ名
	public Dictionary<int, string> totalRankSpriteDir = new Dictionary<int, string>()
	{
		{1 , "result_rank_icon_rank_c"},
		{2 , "result_rank_icon_rank_b"},
		{3 , "result_rank_icon_rank_a"},
		{4 , "result_rank_icon_rank_s"},
		{0 , "result_rank_icon_rank_s"}
	};

	/// <summary>
	/// Total rank from the server. Rank 4 plays the top sound effect and can lead to the reward
	/// sequence, and any rank above 2 uses the perfect badge animation.
	/// </summary>
	private int totalRank;

	public System.Action MoveNext;
	/// <summary>
	/// Assigned only at the end of Init; an early return there leaves it as it was.
	/// </summary>
	public System.Action StartAnim;

	private SSvQuestResultPrize[] bonus;
	private int bonus_cnt;

	public void Init( ServerWebResponse res, QuestResult.ResultDispType dispType, System.Action moveNext )
	{
		MoveNext = moveNext;
		// For result screens other than QUEST and QUEST_VS the callback fires at once, but setup
		// still continues below.
		if( ( dispType != QuestResult.ResultDispType.QUEST ) && ( dispType != QuestResult.ResultDispType.QUEST_VS ) && ( moveNext != null ) )
		{
			moveNext();
		}

		animCtrl = new AnimationController[(int)AnimationTypes.MAX];
		isClear = new int[CLEARQUESTMAX];
		SSvQuestResultRank resultRank = null;
		if( res is GameQuestResultResponse )
		{
			GameQuestResultResponse resultRes = res as GameQuestResultResponse;
			resultRank = resultRes.rank;
			bonus = resultRes.bonus;
		}
		else if( res is GameQuestVsResultResponse )
		{
			GameQuestVsResultResponse resultRes = res as GameQuestVsResultResponse;
			resultRank = resultRes.rank;
			bonus = resultRes.bonus;
		}
		// A response of neither type, or one without rank data, stops here before animCtrl is
		// filled or StartAnim is set.
		if( resultRank == null )
		{
			return;
		}

		totalRank = resultRank.rank;

		int idx = 0;
		foreach( Animation a in animList )
		{
			// Each animation starts hidden; later steps activate only the one they play.
			animCtrl[idx] = a.gameObject.AddComponentOnce<AnimationController>();
			animCtrl[idx].gameObject.SetActive( false );
			idx++;
		}

		isClear[0] = resultRank.cl1;
		isClear[1] = resultRank.cl2;
		isClear[2] = resultRank.cl3;

		int questId = BattleDataManager.quest_id;
		SSvQuestRankBaseData rankBaseData = DataContext.GetQuestRankBaseData( questId );

		if( rankBaseData != null )
		{
			topicName[0].text = GetTopic( rankBaseData.topic1, rankBaseData.c_val1 );
			topicName[1].text = GetTopic( rankBaseData.topic2, rankBaseData.c_val2 );
			topicName[2].text = GetTopic( rankBaseData.topic3, rankBaseData.c_val3 );

			rewardName.text = ItemContext.GetPrizeName( rankBaseData.p_type, rankBaseData.p_id, false );
			rewardNum.text = rankBaseData.p_num.ToString();
			ItemContext.LoadTexture( rewardIcon, rankBaseData.p_type, rankBaseData.p_id );
			specificIcon.SetActive( false );
		}

		// When s_prize is 1, the S-rank-clear object is shown from the start instead of the get
		// animation, and the same flag later skips ShowGetSRankAnim.
		if( resultRank.s_prize == 1 )
		{
			animCtrl[(int)AnimationTypes.GET].gameObject.SetActive( false );
			animCtrl[(int)AnimationTypes.S_RANK_CLEAR].gameObject.SetActive( true );
		}
		else
		{
			animCtrl[(int)AnimationTypes.GET].gameObject.SetActive( true );
			animCtrl[(int)AnimationTypes.S_RANK_CLEAR].gameObject.SetActive( false );
		}

		StartAnim = () =>
		{
			ClearQuestRank( 0, () => 
			{
				if( totalRank == 4 )
				{
					SeManager.PlaySE( SECommonDef.GET_FULL_REMODELING_BONUS, false );
				} 
				else
				{
					SeManager.PlaySE( SECommonDef.PLAYER_LEVEL_UP, false );
				}

				int playAnimType = (int)AnimationTypes.TOTAL_NORMAL;
				// Ranks 3 and 4 use the perfect badge, and ranks 0 to 2 use the normal one.
				if( totalRank > 2 )
				{
					playAnimType = (int)AnimationTypes.TOTAL_PERFACT;
				}

				animCtrl[playAnimType].gameObject.SetActive( true );
				animCtrl[playAnimType].PlayAnim( 
					0, 
					0.0f,
					( GameObject go ) =>
					{
						string imageDirName = string.Empty;
						// Rank 0 shares the S sprite, and a rank missing from the table leaves the
						// badge sprite unchanged.
						if( totalRankSpriteDir.TryGetValue( totalRank, out imageDirName ) )
						{
							if( playAnimType == (int)AnimationTypes.TOTAL_PERFACT )
							{
								totalSpritePerfact.spriteName = imageDirName;
								totalSpritePerfactEffect.spriteName = imageDirName;
							}
							else
							{
								totalSpriteNormal.spriteName = imageDirName;
							}
						}
					},
					( GameObject go ) =>
					{
						// Only rank 4 with s_prize not 1 and rank data present goes on to the
						// reward animation; every other case goes straight to waiting for the
						// click in MoveNextPanel.
						if( totalRank != 4 || resultRank.s_prize == 1 || rankBaseData == null )
						{
							MoveNextPanel();
						}
						else
						{
							ShowGetSRankAnim( rankBaseData.p_type, rankBaseData.p_id, resultRank.is_new_u == 1, resultRank.is_new_ps == 1 );
						}
					}
				);
			} );
		};
	}

	private void ShowGetSRankAnim( int type, int id, bool isNew, bool IsNewPilotChipSkin )
	{
		SeManager.PlaySE( SECommonDef.QUEST_MENU_OPEN, false );

		animCtrl[(int)AnimationTypes.GET].gameObject.SetActive( true );
		animCtrl[(int)AnimationTypes.GET].PlayAnim(
			0,
			0.0f,
			null,
			( GameObject self ) =>
			{
				// Only card-like prizes can open the card obtain view, and only when they are
				// flagged new or carry a new pilot chip skin. That view's second callback resumes
				// the sequence with ShowClearAnim.
				if( type == DataItemCommon.PrizeType.UNIT ||
					type == DataItemCommon.PrizeType.SHIP ||
					type == DataItemCommon.PrizeType.SUPPORT ||
					type == DataItemCommon.PrizeType.REINFORCE ||
					type == DataItemCommon.PrizeType.PILOT_CHIP )
				{
					if( isNew || IsNewPilotChipSkin )
					{
						CardObtainView.CallCardObtainAnimationPanel( id, () => { CardObtainView.ActivePilotChipSkinNewMark( IsNewPilotChipSkin ); }, () => { ShowClearAnim(); } );
						return;
					}
				}

				ShowClearAnim();
			}
		);
	}

	private void ShowClearAnim()
	{
		SeManager.PlaySE( SECommonDef.QUEST_CLEAR, false );

		animCtrl[(int)AnimationTypes.S_RANK_CLEAR].gameObject.SetActive( true );
		animCtrl[(int)AnimationTypes.S_RANK_CLEAR].PlayAnim(
			0,
			0.0f,
			null,
			( GameObject self ) =>
			{
				MoveNextPanel();
			}
		);
	}

	// 各ランク表示
	private void ClearQuestRank( int idx, System.Action onFinished )
	{
		// Recursion ends after the third sub-quest. With isClear {1,0,1}, index 0 animates, index
		// 1 is skipped immediately, index 2 animates, and then onFinished runs.
		if( idx >= CLEARQUESTMAX )
		{
			if( onFinished != null )
			{
				onFinished();
			}
			return;
		}

		if( isClear[idx] == 1 )
		{
			SeManager.PlaySE( SECommonDef.OPEN_CONTAINER, false );

			animCtrl[idx].gameObject.SetActive( true );
			animCtrl[idx].PlayAnim(
				0, 
				0.0f, 
				( GameObject go ) =>
				{
					// ランク達成時にスプライト切り替え
					string imageDirName = string.Empty;
					if( questRankSpriteDir.TryGetValue( 1, out imageDirName ) )
					{
						topicBack[idx].spriteName = imageDirName;
					}
				},
				( GameObject go ) =>
				{
					ClearQuestRank( ++idx, onFinished );
				}
			);
			return;
		}

		ClearQuestRank( ++idx, onFinished );
	}

	// 次のパネルに移動
	private void MoveNextPanel()
	{
		// When there is no bonus, this handler stays installed, so each click calls MoveNext
		// again.
		this.gameObject.GetComponent<UIEventListener>().onClick = ( GameObject click ) =>
		{
			if( bonus == null || bonus.Length == 0 )
			{
				if( MoveNext != null )
				{
					MoveNext();
				}
				return;
			}

			// Removed before the chest sequence starts so that further clicks cannot start it a
			// second time.
			this.gameObject.GetComponent<UIEventListener>().onClick = null;

			var rankAnim = new ClearRankAnim();
			AnimationController animCtrl = rankAnim.Create();

			animCtrl.gameObject.SetActive( true );
			animCtrl.PlayAnim(
				0,
				-1,
				null,
				( GameObject animSelf ) =>
				{
					// The whole animation group is cleared before the first chest opens.
					rankAnim.Destory();
					OpenTreasureChest();
				}
			);
		};
	}

	// 宝箱を開封
	void OpenTreasureChest()
	{
		// bonus_cnt starts at 0 and is never reset, so each chest opens once in array order. With
		// two bonuses, chest 0 closes, chest 1 opens, and closing chest 1 calls MoveNext.
		SSvQuestResultPrize prize = bonus[bonus_cnt];

		TreasureChestOpenView.OpenWin( prize.type, prize.id, prize.num, prize.box_type, () =>
		{
			bonus_cnt++;
			if( bonus_cnt >= bonus.Length )
			{
				if( MoveNext != null )
				{
					MoveNext();
				}
			}
			else
			{
				OpenTreasureChest();
			}
		},
		false, 3100, TreasureChestOpenView.Type.ClearRank );
	}

	// トピックテキスト整形
	private string GetTopic( string topic, int value )
	{
		// Replaces every "<num>" with the value; for example, "Clear in <num> turns" with 5 gives
		// "Clear in 5 turns". Topics without the tag pass through unchanged.
		if( topic.Contains( "<num>" ) )
		{
			return topic.Replace( "<num>", value.ToString() );
		}
		return topic;
	}

	/// <summary>
	/// Loads the clear-rank item-get panel into its own UI group so that Destory can remove it by
	/// group name.
	/// </summary>
	private class ClearRankAnim
	{
		private const string AnimGroup = "clearrank_anim";
		private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_claerrank_itemget.prefab";

		public AnimationController Create()
		{
			AnimationController ctrl = UIManager.InstantiatePanel( PrefabPath, AnimGroup ).AddComponent<AnimationController>();
			ctrl.gameObject.SetActive( false );
			return ctrl;
		}

		public void Destory()
		{
			// Clears every panel in the group, not only the one Create made.
			UIManager.ClearGroup( AnimGroup );
		}
	}
}
