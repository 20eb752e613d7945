/*
 * Locks menu buttons and campaign list entries until the cached user rank reaches each feature's
 * unlock rank, and starts one-time feature introductions through TutorialOpenMain. Sealing looks
 * up a UI object by path, disables its BoxCollider input, tints its sprites and labels grey and
 * attaches a null_sealed prefab carrying a message. Cancelling re-enables input, resets the tint
 * and removes that prefab. Campaign entries use the AddTemp variants, which keep each widget's
 * original color and the created message object on a TutorialSealedTempValue component so the
 * cancel can restore them. UserRank must be set before any check, since it starts at -1 and every
 * rank comparison then reports locked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
	/// <summary>
	/// チュートリアルのロック制御を行うマネージャ
	/// </summary>
	public static class TutorialSealedManager
	{
		/// <summary>
		/// ユーザのランクキャッシュ
		/// </summary>
		public static int UserRank { get { return userRank; } set { userRank = value; } }
		/// <summary>
		/// オペレータを作成する
		/// </summary>
		public static void OpenPilotParts()
		{
            // Each opener follows the same gate: skip if LoadFlag reports this introduction as
            // already recorded, skip while the main tutorial is running, otherwise hand the type
            // to StartOperator.
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.PilotParts);
			if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;
			
			// No rank check here, so whether the pilot parts introduction is allowed is left to
			// the caller.
			TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.PilotParts);
		}
		
		/// <summary>
		/// 育成素材交換所を開く
		/// </summary>
		public static void OpenEvolve()
		{
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.EvolveTrader);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;
			
			TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.EvolveTrader);
		}

		/// <summary>
		/// 交戦から出撃
		/// </summary>
		public static void SealedMissionMoveBtn()
		{
			// The battle start button in mission detail uses the arena unlock rank, so with
			// UserRank 10 it is sealed with rank 11 in the message, and from 11 upward nothing
			// happens.
			sealedCommon(pathMissionMoveBtn, lvArena, sealedDefaultFontSize, Vector3.zero);
		}

		/// <summary>
		/// システムの開いている期間ではない
		/// </summary>
		public static void SealedOpenContents()
		{
			// Goes to the message overload directly, so this button is sealed whatever the user
			// rank is, with the out-of-period text.
			sealedCommon(pathOpenContentsMoveBtn, Localization.Get("TUTORIAL_SEALED_MESSAGE_OUT_OF_PERIOD"), sealedDefaultFontSize, Vector3.zero);
		}

		/// <summary>
		/// 解除システムの開いている期間再開
		/// </summary>
		public static void CancelSealedOpenContents()
		{
            // Cancels on the same path SealedOpenContents used, re-enabling the button and
            // resetting its tint to white.
            sealedCancel(pathOpenContentsMoveBtn);
		}

		/// <summary>
		/// キャンペーンボタンを封印する
		/// </summary>
		/// <param name="name_">名前</param>
		public static void SealedCampaignContainer(string name_, int missionDef_, GameContentsStatusResponse rsp_)
		{
            // A rank left at 0 means no rank lock applies; isOutOfPeriod is only considered when
            // the rank check passed.
            int rank = 0;
            bool isOutOfPeriod = false;
            // missionDef_ values not listed in the cases fall to default and leave the entry
            // untouched.
            switch (missionDef_)
            {
                // Enforce
                case 2:
                {
                    // Example: UserRank 9 with missionDef_ 2 sets rank to 10, so the entry is
                    // sealed with the rank message formatted with 10.
                    if (UserRank < lvEnforce)
                    {
                        rank = lvEnforce;
                    }
                }
                break;
                // Trader
                case 4:
                {
                    if (UserRank < lvTrader)
                    {
                        rank = lvTrader;
                    }
                }
                break;
                // DailyMission
                case 19:
                {
                    if (UserRank < lvDailyMission)
                    {
                        rank = lvDailyMission;
                    }
                }
                break;
                // VsQuest
                case 20:
                // All four values share one branch that compares against the arena unlock rank.
                case 21:
                case 22:
                case 23:
                {
                    if (UserRank < lvArena)
                    {
                        rank = lvArena;
                    }
                    else if (rsp_ != null && rsp_.is_open_arena == 0)
                    {
                        // Reached only when the rank is high enough and a response was given; a
                        // null rsp_ never marks the entry as out of period.
                        isOutOfPeriod = true;
                    }
                }
                break;
                // Seiha
                case 24:
                case 25:
                {
                    if (UserRank < lvSeiha)
                    {
                        // Values 24 and 25 compare against the seiha unlock rank of 12 and then
                        // the is_open_seiha flag.
                        rank = lvSeiha;
                    }
                    else if (rsp_ != null && rsp_.is_open_seiha == 0)
                    {
                        isOutOfPeriod = true;
                    }
                }
                break;
                default:
                   break;
            }

            // The rank lock wins over the period lock: UserRank 11 with missionDef_ 24 gives rank
            // 12 and the rank message even if seiha is closed.
            if (rank > 0)
            {
                // Uses sealedParent because a campaign entry holds several colliders and widgets;
                // the message sits 70 units below the entry's origin.
                sealedParent($"{pathCampaignContainer}/{name_}", string.Format(Localization.Get("TUTORIAL_SEALED_MESSAGE"), rank), sealedDefaultFontSize, new UnityEngine.Vector3(0, -70, 0));
            }
            else if (isOutOfPeriod)
            {
                sealedParent($"{pathCampaignContainer}/{name_}", Localization.Get("TUTORIAL_SEALED_MESSAGE_OUT_OF_PERIOD"), sealedDefaultFontSize, new UnityEngine.Vector3(0, -70, 0));
            }
		}

		/// <summary>
		/// キャンペーンボタンの封印を解除する
		/// </summary>
		/// <param name="name_">名前</param>
		public static void SealedCancelCampaignContainer(string name_)
		{
            // Reverses sealedParent on the same entry name, restoring the saved colors and
            // removing the stored message object.
            sealedParentCancel($"{pathCampaignContainer}/{name_}");
		}

		/// <summary>
		/// 増強が封印されているか確認
		/// </summary>
		public static bool IsSealedReinforcement()
		{
			// Locked exactly while UserRank is below 10; the default -1 always reads as locked.
			if (UserRank >= lvEnforce) return false;
			return true;
		}
		
		/// <summary>
		/// 制覇戦を封印
		/// </summary>
		public static void SealedSeiha()
		{
			// Seals only below rank 12; from 12 upward the call leaves the button as it is.
			sealedCommon(pathSeiha, lvSeiha, sealedDefaultFontSize, Vector3.zero);
		}

		/// <summary>
		/// 制覇戦を封印 暗くするのみ
		/// </summary>
		public static void SealedSeihaOnlyDark()
		{
			// Greys out and disables the button with no message and no rank check.
			sealedCommonOnlyDark(pathSeiha);
		}

		/// <summary>
		/// 封印を解除
		/// </summary>
		public static void SealedCancelSeiha()
		{
			// Undoes either SealedSeiha or SealedSeihaOnlyDark, since both share the path and the
			// cancel clears both tint and message.
			sealedCancel(pathSeiha);
		}

		/// <summary>
		/// 制覇戦を開始
		/// </summary>
		public static void OpenSeiha()
		{
            // Same gate as the other openers; rank is not checked here.
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.Seiha);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;

            TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.Seiha);
		}

		/// <summary>
		/// 制覇戦VSを開始
		/// </summary>
		public static void OpenSeihaVs()
		{
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.SeihaVS);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;

            TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.SeihaVS);
		}

		/// <summary>
		/// カード図鑑を開く
		/// </summary>
		public static void OpenCardCollection(Action endFunc)
		{
            // On both early returns endFunc is still invoked, so the caller's continuation runs
            // even when no introduction plays.
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.CardCollection);
            if (loadFlag == true)
            {
                if (endFunc != null) endFunc();
                return;
            }
			if (TutorialManager.IsTutorial == true)
            {
                if (endFunc != null) endFunc();
                return;
            }
			
            // When the introduction does start, endFunc is passed on and left to StartOperator.
            TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.CardCollection, endFunc);
		}

		/// <summary>
		/// Vパーツ編集を開く
		/// </summary>
		public static void OpenVpartsEdit()
		{
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.VPartsEdit);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;
			
            TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.VPartsEdit);
		}

        /// <summary>
        /// 各撃破数報酬の一覧を開く
        /// </summary>
        public static void OpenDefeatEvent(TutorialOpenMain.OpenType type)
        {
            // The caller picks which introduction type to open; the same flag and tutorial gate
            // applies to any type given.
            bool loadFlag = TutorialOpenMain.LoadFlag(type);
            if (loadFlag == true) return;
            if (TutorialManager.IsTutorial == true) return;

            TutorialOpenMain.StartOperator(type);
        }

		/// <summary>
		/// アリーナ封印
		/// </summary>
		public static void SealedArena(bool isOutOfPeriod)
		{
            // The out-of-period branch seals without any rank check, while the other branch seals
            // only below rank 11.
            if (isOutOfPeriod == true)
            {
                sealedCommon(pathArena, Localization.Get("TUTORIAL_SEALED_MESSAGE_OUT_OF_PERIOD"), sealedDefaultFontSize, Vector3.zero);
            }
            else
            {
                sealedCommon(pathArena, lvArena, sealedDefaultFontSize, Vector3.zero);
            }
		}

		/// <summary>
		/// アリーナ封印 暗くするのみ
		/// </summary>
		public static void SealedArenaOnlyDark()
		{
			// Dark-only variant for the arena button: input off and grey tint, no message.
			sealedCommonOnlyDark(pathArena);

		}

		/// <summary>
		/// 封印を解除
		/// </summary>
		public static void SealedCancelArena()
		{
			sealedCancel(pathArena);
		}
		
		/// <summary>
		/// アリーナに入る
		/// </summary>
		public static void OpenArenaMain(bool rookie)
		{

            // rookie selects between two separate introduction types, each with its own shown
            // flag.
            TutorialOpenMain.OpenType type = rookie ? TutorialOpenMain.OpenType.ArenaRookie : TutorialOpenMain.OpenType.ArenaMain;
            bool loadFlag = TutorialOpenMain.LoadFlag(type);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;
			
			// Unlike the unconditional openers, this one also requires the arena unlock rank
			// before starting.
			if (UserRank >= lvArena) TutorialOpenMain.StartOperator(type);
		}

		/// <summary>
		/// アリーナの配置ページを開く
		/// </summary>
		public static void OpenArenaAttack(Action endFunc)
		{
			// No flag or tutorial check is done here; StartOperator receives the request directly
			// with the callback.
			TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.ArenaAttackSetting, endFunc);
		}

		/// <summary>
		/// アリーナの防衛配置ページを開く
		/// </summary>
		public static void OpenArenaDefence(Action endFunc)
		{
			TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.ArenaDefenceSetting, endFunc);
		}


		/// <summary>
		/// アリーナの戦闘を始める
		/// </summary>
		public static void OpenArenaBattle(Action endFunc, bool checkLoadFlag)
		{
            // checkLoadFlag is passed through so the caller decides whether the shown flag is
            // consulted.
            TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.ArenaBattle, endFunc, checkLoadFlag);
		}
		
		/// <summary>
		/// MTを封印
		/// </summary>
		public static void SealedTrader()
		{
			// Side menu buttons use the 22 size and a message shifted 2 left and 32 down from the
			// button origin.
			sealedCommon(pathTrader, lvTrader, sealedSideFontSize, new Vector3(-2, -32, 0));
		}
		
		/// <summary>
		/// MTを開く
		/// </summary>
		public static void OpenTreader()
		{
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.MTrader);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;
			
			// Shown only once rank 8 is reached, matching the point where SealedTrader stops
			// sealing.
			if (UserRank >= lvTrader) TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.MTrader);
		}
		
		/// <summary>
		/// 増強を封印する
		/// </summary>
		public static void SealedEnforce()
		{
			// Seals the enforce side button below rank 10 with the same side layout as the trader
			// button.
			sealedCommon(pathEnforce, lvEnforce, sealedSideFontSize, new Vector3(-2, -32, 0));
		}

		/// <summary>
		/// 増強の開放
		/// </summary>
		public static void OpenEnforce()
		{
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.Enforce);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;
			
			// Below rank 10 nothing starts, so the introduction can fire on a later call once the
			// rank is reached.
			if (UserRank >= lvEnforce) TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.Enforce);
            else return;

		}
		
		/// <summary>
		/// ユニット編成クエストを封印
		/// </summary>
		public static void SealedUnitQuest()
		{
			// The old tab and the challenge tab use the tab font size with no offset.
			sealedCommon(pathUnitQuestOld, lvUnitChallengeQuest, sealedTabFontSize, Vector3.zero);
			sealedCommon(pathUnitQuest, lvUnitChallengeQuest, sealedSideFontSize, new Vector3(-2, 0, 0));
			// All three buttons share the rank 5 unlock, so they seal and unseal together.
			sealedCommon(pathChallengeQuest, lvUnitChallengeQuest, sealedTabFontSize, Vector3.zero);
		}

		/// <summary>
		/// ユニットクエストの開放演出
		/// </summary>
		public static void ShowUnlockQuest()
		{
			if (TutorialManager.IsTutorial == true) return;
			
			// Unlike the other openers this one does not consult LoadFlag before starting the
			// Quest introduction.
			if (UserRank >= lvUnitChallengeQuest) TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.Quest);
			else return;
			
		}

		/// <summary>
		/// 日替わり任務を封印
		/// </summary>
		public static void SealedDailyMission(bool depthReset = false)
		{
			// With depthReset true nothing is tinted and no message is added; only the existing
			// sealed text on the daily mission tab gets its depths reset.
			sealedCommon(pathDailyMission, lvDailyMission, sealedMessageFontSize, new Vector3(-185, 15, 0), depthReset);
            
            // Runs after the sealing step; below rank 5 the seal applies and the rank check below
            // stops the introduction.
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.DailyMission);
            if (loadFlag == true) return;
            if (TutorialManager.IsTutorial == true) return;

			// At rank 5 or more the seal call above did nothing, so the tab stays usable and its
			// introduction may start.
			if (UserRank >= lvDailyMission) TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.DailyMission);
		}

		/// <summary>
		/// ユニット編成クエストを開く
		/// </summary>
		public static void OpenUnitQuest()
		{
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.UnitQuest);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;
			
			// No rank check here; the unit quest introduction depends only on the flag and
			// tutorial gate.
			TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.UnitQuest);
		}

		/// <summary>
		/// マルチ封印
		/// </summary>
		public static void SealedMulti()
		{
			// The multi button shares the rank 5 unlock used for unit and challenge quests.
			sealedCommon(pathMulti, lvUnitChallengeQuest, sealedDefaultFontSize, Vector3.zero);
		}

		/// <summary>
		/// マルチ封印 暗くするのみ
		/// </summary>
		public static void SealedMultiOnlyDark(bool offset)
		{
            Vector3 v = Vector3.zero;
            if (offset)
            {
                // Shifts the message 60 units down when offset is set; the same flag also enables
                // the post action below.
                v.y = -60;
            }

			// Despite the name this adds the out-of-period message and applies regardless of rank,
			// since the message overload skips the rank check.
			sealedCommon(pathMulti, Localization.Get("TUTORIAL_SEALED_MESSAGE_OUT_OF_PERIOD"), sealedDefaultFontSize, v, false, (parent) =>
				{
					if (offset)
					{
						// sealed_のフォント位置を変更する
                        UILabel[] result = parent.GetComponentsInChildren<UILabel>();
                        List<UILabel> uiLabels = new List<UILabel>(result);

                        // Only labels named txt_sealed directly under a null_sealed object are
                        // touched, which matches the prefab added by addSealedText.
                        var labels = uiLabels.FindAll(t => t.name.Equals("txt_sealed") && t.transform.parent.name.Equals("null_sealed"));
                        foreach (UILabel label in labels)
                        {
                            // Raising depth by 1 keeps the label above its background after the
                            // tint changes.
                            label.depth += 1;
                            label.color = new Color(0.78f, 1.0f, 1.0f, 1.0f);
                        }

                        // 背景を暗く
                        UISprite[] uiSprites = parent.GetComponentsInChildren<UISprite>();
                        List<UISprite> sprites = new List<UISprite>(uiSprites);

                        // The prefab's spr_back is set back to white after spriteDark greyed every
                        // sprite including it.
                        var list = sprites.FindAll(t => t.name.Equals("spr_back") && t.transform.parent.name.Equals("null_sealed"));
                        foreach (var sprite in list)
                        {
                            sprite.color = Color.white;
                        }

					}
				});
			

		}

		/// <summary>
		/// マルチ封印を解除
		/// </summary>
		public static void SealedCancelMulti()
		{
			// Undoes either multi seal; the tint goes to white and the null_sealed child is
			// removed.
			sealedCancel(pathMulti);
		}

		/// <summary>
		/// クエスト封印 暗くするのみ
		/// </summary>
		public static void SealedQuestOnlyDark()
		{
			// Only the grey tint and disabled input are applied; SealedCancelQuest reverses them.
			sealedCommonOnlyDark(pathQuest);

		}

		/// <summary>
		/// クエスト封印を解除
		/// </summary>
		public static void SealedCancelQuest()
		{
			sealedCancel(pathQuest);
		}

		/// <summary>
		/// アリーナ出撃封印
		/// </summary>
		public static void SealedArenaPrepare()
		{
			// Attack and defence launchers below share the arena rank and side layout.
			sealedCommon(pathArenaLauncher, lvArena, sealedSideFontSize, new Vector3(-2, -32, 0));
		}

		/// <summary>
		/// アリーナ防衛封印
		/// </summary>
		public static void SealedArenaDefPrepare()
		{
			sealedCommon(pathArenaDefLauncher, lvArena, sealedSideFontSize, new Vector3(-2, -32, 0));
		}

		/// <summary>
		/// マルチ出撃封印
		/// </summary>
		public static void SealedMultiPrepare()
		{
			// Uses rank 5, the same unlock as the multi button on the sally screen.
			sealedCommon(pathMultiLauncher, lvUnitChallengeQuest, sealedSideFontSize, new Vector3(-2, -32, 0));
		}

		/// <summary>
		/// VSクエスト出撃封印
		/// </summary>
		public static void SealedVsQuestPrepare()
		{
			// Sealed only below rank 3.
			sealedCommon(pathVsQuestLauncher, lvVsQuest, sealedSideFontSize, new Vector3(-2, -32, 0));
		}

		/// <summary>
		/// 着任編成のチュートリアル
		/// </summary>
		public static void OpenPilotDesignated()
		{
            // Same gate as the other openers with no rank requirement.
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.PilotDesignated);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;
			
			TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.PilotDesignated);
		}

		/// <summary>
		/// TACツリーのチュートリアル
		/// </summary>
		public static void OpenTACTree()
		{
            bool loadFlag = TutorialOpenMain.LoadFlag(TutorialOpenMain.OpenType.TACTree);
            if (loadFlag == true) return;
			if (TutorialManager.IsTutorial == true) return;

            // Starts the TAC tree introduction once, outside the main tutorial.
            TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.TACTree);
		}

		/// <summary>
		/// クエストが封印されているか確認
		/// </summary>
		public static bool IsSealedQuest()
		{
			// Returns true below rank 5, the same threshold SealedUnitQuest uses.
			if (UserRank >= lvUnitChallengeQuest) return false;
			return true;
		}
		
		/// <summary>
		/// MTが封印されているか確認
		/// </summary>
		public static bool IsSealedTrader()
		{
			// Returns true below rank 8, matching SealedTrader and OpenTreader.
			if (UserRank >= lvTrader) return false;
			return true;
		}

        /// <summary>
		/// 日替わり任務が封印されているか確認
		/// </summary>
		public static bool IsSealedDailyMission()
		{
			// Returns true below rank 5, matching SealedDailyMission.
			if (UserRank >= lvDailyMission) return false;
			return true;
		}
		
		/// <summary>
		/// 全体チュートリアル演出を通過済みにする<br/>
		/// ※ デバッグ用処理。
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MODE")]
		public static void DebugAllOpen()
		{
			// Because of the Conditional attribute, calls to this method are dropped unless
			// DEBUG_MODE is defined.
			TutorialOpenMain.SaveAllFlag(true);
		}
				
		/// <summary>
		/// ユーザーランクを上げて楽しむ<br/>
		/// ※ デバッグ用処理
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MODE")]
		public static void DebugOpenUserRank()
		{
			// A rank of 999 passes every unlock constant here, so all rank seals stop applying.
			UserRank = 999;
			// Passes false to SaveAllFlag, the opposite of DebugAllOpen.
			TutorialOpenMain.SaveAllFlag(false);
		}
		
		#region private
		#region sealed関連メソッド
		/// <summary>
		/// 封印メソッド
		/// </summary>
		/// <param name="path">名前</param>
		/// <param name="lv">開放ランク</param>
		private static bool sealedCommon(string path, int lv, int fontSize, Vector3 fontOffset, bool resetDepth = false, Action<GameObject> postAction = null)
		{
			// Returns false without touching the UI once the rank is reached, so callers can seal
			// unconditionally each time a screen opens.
			if (UserRank >= lv) return false;
			// The unlock rank fills the localized template, so lv 11 produces the rank message
			// built with 11.
			return sealedCommon(path, string.Format(Localization.Get("TUTORIAL_SEALED_MESSAGE"), lv), fontSize, fontOffset, resetDepth, postAction);
		}

		/// <summary>
		/// 封印メソッド
		/// </summary>
		/// <param name="path">名前</param>
		/// <param name="msg">メッセージ</param>
		private static bool sealedCommon(string path, string msg, int fontSize, Vector3 fontOffset, bool resetDepth = false, Action<GameObject> postAction = null)
		{
			// GetUIObject resolves the path; a missing object makes the seal a no-op that returns
			// false.
			var obj = UIManager.GetUIObject(path);
            if (obj == null) return false;
				
			// The target is expected to carry a BoxCollider on itself; disabling it blocks taps
			// without hiding the button.
			var boxCollider = obj.GetComponent<BoxCollider>();
			boxCollider.enabled = false;
			
			if (resetDepth == false)
			{
				// Tint happens before the message is added, so the new message object keeps its
				// own colors.
				spriteDark(obj);
				
				// An empty or null msg gives a darkened button with no text.
				if (string.IsNullOrEmpty(msg) == false) addSealedText(obj, msg, fontSize, fontOffset);
			}
			else
			{
				// The depth reset branch neither tints nor adds text; see depthReset for which
				// objects it touches.
				depthReset(obj);
			}
            if (postAction != null)
            {
                // Runs last, after the message object exists, so the callback can find and adjust
                // it.
                postAction(obj);
            }

            return true;
		}

		/// <summary>
		/// Variant for containers with many colliders: every child collider is disabled, and colors
		/// and the message are stored for exact restoration.
		/// </summary>
		private static bool sealedParent(string path, string msg, int fontSize, Vector3 fontOffset, bool resetDepth = false)
        {
            var obj = UIManager.GetUIObject(path);
            if (obj == null) return false;

            var boxCollider = obj.GetComponentsInChildren<BoxCollider>();
            if (boxCollider != null)
            {
                for (int i = 0; i < boxCollider.Length; i++ )
                {
                    // Colliders carrying UIDragScrollView stay enabled so the list can still be
                    // scrolled by dragging over a sealed entry.
                    var dragScrollView = boxCollider[i].transform.GetComponent<UIDragScrollView>();
                    if (dragScrollView != null)
                    {
                        continue;
                    }
                    boxCollider[i].enabled = false;
                }
            }

            if (resetDepth == false)
            {
                // Each sprite and label gets a TutorialSealedTempValue holding its color before
                // tinting, which clearSpriteDarkAddTemp reads back.
                spriteDarkAddTemp(obj);

                // The created message object is registered on the parent so sealedParentCancel can
                // destroy it without a name lookup.
                if (string.IsNullOrEmpty(msg) == false) addSealedTextAddTemp(obj, msg, fontSize, fontOffset);
            }
            else
            {
                depthReset(obj);
            }

            return true;
        }

		/// <summary>
		/// 封印を解除メソッド
		/// </summary>
		/// <param name="path">名前</param>
		private static bool sealedCancel(string path)
		{
			// Missing objects return false so cancelling a screen that is not loaded does nothing.
			var obj = UIManager.GetUIObject(path);
            if (obj == null) return false;
			
			var boxCollider = obj.GetComponent<BoxCollider>();
			// Re-enabling the collider restores tap input disabled by any of the sealing paths.
			boxCollider.enabled = true;
			
			// Colors are reset to plain white with the alpha kept, not to any earlier color.
			clearSpriteDark(obj);
			
			// Removes the message child by its null_sealed name.
			clearSealedText(obj);

            return true;
		}

		/// <summary>
		/// 封印を解除メソッド
		/// </summary>
		/// <param name="path">名前</param>
		private static bool sealedParentCancel(string path)
        {
            // Cancels sealedParent on a campaign entry.
            var obj = UIManager.GetUIObject(path);
            if (obj == null) return false;

            // All child colliders are enabled, including the drag ones that sealedParent left
            // alone.
            var boxCollider = obj.GetComponentsInChildren<BoxCollider>();
            if (boxCollider != null)
            {
                for (int i = 0; i < boxCollider.Length; i++)
                {
                    boxCollider[i].enabled = true;
                }
            }


            // Colors come back only for widgets that still carry a saved TutorialSealedTempValue;
            // others keep their current color.
            clearSpriteDarkAddTemp(obj);

            // Destroys the message object registered by addSealedTextAddTemp.
            clearSealedTextAddTemp(obj);

            return true;
        }

		/// <summary>
		/// 封印メソッド 暗くするのみ
		/// </summary>
		/// <param name="path">名前</param>
        private static bool sealedCommonOnlyDark(string path, bool resetDepth = false)
        {
            // Input off and grey tint only, with no rank check and no message.
            var obj = UIManager.GetUIObject(path);
            if (obj == null) return false;

            var boxCollider = obj.GetComponent<BoxCollider>();
            boxCollider.enabled = false;

            if (resetDepth == false)
            {
                spriteDark(obj);
            }
            else
            {
                depthReset(obj);
            }
            return true;
        }
		#endregion
		
		#region sealed用子メソッド
		/// <summary>
		/// オブジェクトを暗くして深度の最大値を返す
		/// </summary>
		private static int spriteDark(GameObject obj)
		{
			// Sprites and labels are gathered in two separate passes over the recursive child list
			// of obj.
			var sprites = new List<UISprite>();
			foreach (var child in GameObjectExtensions.GetChildListRecursively(obj))
			{
				var sprite = child.GetComponent<UISprite>();
				if (sprite != null) sprites.Add(sprite);
			}
			
			var labels = new List<UILabel>();
			foreach (var child in GameObjectExtensions.GetChildListRecursively(obj))
			{
				var label = child.GetComponent<UILabel>();
				if (label != null) labels.Add(label);
			}
			
			// -1 is returned when there are no sprites or labels; the callers here do not use the
			// returned depth.
			var maxDepth = -1;
			
			foreach (var sprite in sprites)
			{
				if (maxDepth < sprite.depth) maxDepth = sprite.depth;
				
				// Only RGB is replaced with the grey of darkMatColor; alpha is kept, so hidden
				// widgets stay hidden.
				sprite.color = new Color(darkMatColor.r, darkMatColor.g, darkMatColor.b, sprite.color.a);
			}
			
			foreach (var label in labels)
			{
				if (maxDepth < label.depth) maxDepth = label.depth;
				
				label.color = new Color(darkMatColor.r, darkMatColor.g, darkMatColor.b, label.color.a);
			}
			
			// The highest depth seen across both sprites and labels.
			return maxDepth;
		}

		/// <summary>
		/// オブジェクトを暗くして深度の最大値を返す
		/// </summary>
		private static int spriteDarkAddTemp(GameObject obj)
		{
			var sprites = new List<UISprite>();
			foreach (var child in GameObjectExtensions.GetChildListRecursively(obj))
			{
				var sprite = child.GetComponent<UISprite>();
				if (sprite != null) sprites.Add(sprite);
			}
			
			var labels = new List<UILabel>();
			foreach (var child in GameObjectExtensions.GetChildListRecursively(obj))
			{
				var label = child.GetComponent<UILabel>();
				if (label != null) labels.Add(label);
			}
			
			var maxDepth = -1;
			
			foreach (var sprite in sprites)
			{
				if (maxDepth < sprite.depth) maxDepth = sprite.depth;

                // A new component is added per widget's GameObject to remember its color before
                // the grey tint is applied.
                var valueCache = sprite.gameObject.AddComponent<TutorialSealedTempValue>();
                valueCache.color = sprite.color;
				sprite.color = new Color(darkMatColor.r, darkMatColor.g, darkMatColor.b, sprite.color.a);
			}
			
			foreach (var label in labels)
			{
				if (maxDepth < label.depth) maxDepth = label.depth;

                // Labels get the same saved-color component, added on the label's own GameObject.
                var valueCache = label.gameObject.AddComponent<TutorialSealedTempValue>();
                valueCache.color = label.color;
                label.color = new Color(darkMatColor.r, darkMatColor.g, darkMatColor.b, label.color.a);
			}
			
			return maxDepth;
		}

		/// <summary>
		/// オブジェクトの明暗を解除して深度の最大値を返す
		/// </summary>
		private static int clearSpriteDark(GameObject obj)
		{
			var sprites = new List<UISprite>();
			foreach (var child in GameObjectExtensions.GetChildListRecursively(obj))
			{
				var sprite = child.GetComponent<UISprite>();
				if (sprite != null) sprites.Add(sprite);
			}
			
			var labels = new List<UILabel>();
			foreach (var child in GameObjectExtensions.GetChildListRecursively(obj))
			{
				var label = child.GetComponent<UILabel>();
				if (label != null) labels.Add(label);
			}
			
			var maxDepth = -1;
			
			foreach (var sprite in sprites)
			{
				if (maxDepth < sprite.depth) maxDepth = sprite.depth;
				
				// Resets RGB to 1 while keeping alpha, the inverse of the grey tint in spriteDark.
				sprite.color = new Color(1, 1, 1, sprite.color.a);
			}
			
			foreach (var label in labels)
			{
				if (maxDepth < label.depth) maxDepth = label.depth;
				
				label.color = new Color(1, 1, 1, label.color.a);
			}
			
			return maxDepth;
		}

        /// <summary>
        /// オブジェクトの明暗を解除して深度の最大値を返す
        /// </summary>
        private static int clearSpriteDarkAddTemp(GameObject obj)
        {
            var sprites = new List<UISprite>();
            foreach (var child in GameObjectExtensions.GetChildListRecursively(obj))
            {
                var sprite = child.GetComponent<UISprite>();
                if (sprite != null) sprites.Add(sprite);
            }

            var labels = new List<UILabel>();
            foreach (var child in GameObjectExtensions.GetChildListRecursively(obj))
            {
                var label = child.GetComponent<UILabel>();
                if (label != null) labels.Add(label);
            }

            var maxDepth = -1;

            foreach (var sprite in sprites)
            {
                if (maxDepth < sprite.depth) maxDepth = sprite.depth;

                // Looks for the component on the widget's own GameObject, where spriteDarkAddTemp
                // put it.
                var valueCache = sprite.transform.GetComponent<TutorialSealedTempValue>();
			    if (valueCache != null)
			    {
			        sprite.color = valueCache.color;
                    // The component is removed after restoring so a later seal stores fresh
                    // colors.
                    GameObject.Destroy(valueCache);
			    }
            }

            foreach (var label in labels)
            {
                if (maxDepth < label.depth) maxDepth = label.depth;

                var valueCache = label.transform.GetComponent<TutorialSealedTempValue>();
                if (valueCache != null)
                {
                    label.color = valueCache.color;
                        GameObject.Destroy(valueCache);
                }
            }

            return maxDepth;
        }
		/// <summary>
		/// オブジェクトに封印テキストを追加する
		/// </summary>
		private static void addSealedText(GameObject objParent, string msg, int size, Vector3 offset)
		{
			// Instantiates the shared null_sealed prefab used as the message box.
			var obj = ResourceLoader.Instantiate(sealedTextPath) as GameObject;
			// Stripping the clone suffix restores the name null_sealed, which clearSealedText and
			// the multi post action look up.
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			obj.transform.parent = objParent.transform;
			// The local transform is reset before the offset is applied, so the offset is measured
			// from the parent's origin.
			obj.transform.ResetLocalTransform();
			obj.transform.localPosition = offset;
			
			var label = obj.GetComponentInChildren<UILabel>();
			label.text = msg;
			label.fontSize = size;
			// Label depth 201 over background depth 200 keeps the text above its box while both
			// sit above typical widget depths.
			label.depth = labelDepth;
			label.spacingX = -1;
			// Resizes the label to fit the message after text, size and spacing are set.
			label.AssumeNaturalSize();
			
			var sprite = obj.GetComponentInChildren<UISprite>();
			sprite.depth = backDepth;
		}

		/// <summary>
		/// オブジェクトに封印テキストを追加する
		/// </summary>
		private static void addSealedTextAddTemp(GameObject objParent, string msg, int size, Vector3 offset)
		{
			var obj = ResourceLoader.Instantiate(sealedTextPath) as GameObject;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			obj.transform.parent = objParent.transform;
			obj.transform.ResetLocalTransform();
			obj.transform.localPosition = offset;
			
			var label = obj.GetComponentInChildren<UILabel>();
			label.text = msg;
			label.fontSize = size;
			label.depth = labelDepth;
			label.spacingX = -1;
			label.AssumeNaturalSize();
			
			var sprite = obj.GetComponentInChildren<UISprite>();
			sprite.depth = backDepth;

            // One temp component on the parent collects all message objects created for it,
            // created on first use.
            TutorialSealedTempValue temp = objParent.GetComponent<TutorialSealedTempValue>();
            if (temp == null)
            {
                temp = objParent.AddComponent<TutorialSealedTempValue>();
            }

            // Registers the message object so clearSealedTextAddTemp can destroy it later.
            temp.AddGameObject(obj);
		}

		/// <summary>
		/// オブジェクトから封印テキストを削除する
		/// </summary>
		private static void clearSealedText(GameObject objParent)
		{
			// Find searches only direct children by name, which matches where addSealedText
			// parents the message.
			var field = objParent.transform.Find("null_sealed");
			if (field == null) return;
			// Destroy takes effect at the end of the frame in Unity, so the child is still present
			// during the current frame.
			GameObject.Destroy(field.gameObject);
		}

        /// <summary>
        /// オブジェクトから封印テキストを削除する
        /// </summary>
        private static void clearSealedTextAddTemp(GameObject objParent)
        {
            // No temp component means nothing was sealed through the AddTemp path, so nothing is
            // removed.
            TutorialSealedTempValue temp = objParent.GetComponent<TutorialSealedTempValue>();
            if (temp != null)
            {
                temp.DestroyGameObject();
            }
        }

        /// <summary>
        /// 日替わり任務空き枠専用
        /// </summary>
        /// <param name="objParent"></param>
        private static void depthReset(GameObject objParent)
        {
            // objParent is not used; the daily mission tab's txt_sealed and spr_back are looked up
            // by fixed paths whichever path was sealed.
            var label = UIManager.GetUIObject("panel_status_mission/anc_center/winbase/null_tab/tab_daily_mission/null_sealed/txt_sealed");
            var sprite = UIManager.GetUIObject("panel_status_mission/anc_center/winbase/null_tab/tab_daily_mission/null_sealed/spr_back");
            // Returns without change if either object is missing.
            if (label == null || sprite == null) return;

            var l = label.GetComponent<UILabel>();
            l.depth = labelDepth;
            var s = sprite.GetComponent<UISprite>();
            s.depth = backDepth;
        }

		#endregion
		
		#endregion
		
		#region member

		/// <summary>
		/// ユーザのランクのキャッシュ
		/// </summary>
		private static int userRank = -1;
		
		/// <summary>
		/// 封印テキストの深さ
		/// </summary>
		private const int backDepth = 200;

		/// <summary>
		/// 封印テキストのラベルの深さ
		/// </summary>
		private const int labelDepth = 201;
		
		/// <summary>
		/// 封印テキストのprefabパス
		/// </summary>
		private const string sealedTextPath = "Assets/Resources/Prefabs/Common/null_sealed.prefab";

		/// <summary>
		/// 封印テキストの色
		/// </summary>
		private static readonly Color darkMatColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

		/// <summary>
		/// 封印テキストのタブ用サイズ
		/// </summary>
		private const int sealedTabFontSize = 16;
		/// <summary>
		/// 封印テキストのサイド用サイズ
		/// </summary>
		private const int sealedSideFontSize = 22;
		/// <summary>
		/// 封印テキストのメッセージ用サイズ
		/// </summary>
		private const int sealedMessageFontSize = 24;
		/// <summary>
		/// 封印テキストのデフォルトサイズ
		/// </summary>
		private const int sealedDefaultFontSize = 30;

		/// <summary>
		/// アリーナの開放ランク
		/// </summary>
		private const int lvArena = 11;

		/// <summary>
		/// 制覇戦の開放ランク
		/// </summary>
		private const int lvSeiha = 12;

		/// <summary>
		/// 交換所の開放ランク
		/// </summary>
		private const int lvTrader = 8;

		/// <summary>
		/// 増強の開放ランク
		/// </summary>
		private const int lvEnforce = 10;

		/// <summary>
		/// 特殊クエストの出撃できるランク
		/// </summary>
		private const int lvUnitChallengeQuest = 5;

		/// <summary>
		/// 日替わり任務
		/// </summary>
		private const int lvDailyMission = 5;

		/// <summary>
		/// VSクエストのランク
		/// </summary>
		private const int lvVsQuest = 3;
		#region 封印するUIのパス

		/// <summary>
		/// アリーナ
		/// </summary>
		private const string pathArena = "panel_sally_type/anc_center/null_btn_all/null_btn_pvp/btn_pvp/";

		/// <summary>
		/// 制覇
		/// </summary>
		private const string pathSeiha = "panel_sally_type/anc_center/null_btn_all/null_btn_conquest/btn_conquest/";

		/// <summary>
		/// マルチ
		/// </summary>
		private const string pathMulti = "panel_sally_type/anc_center/null_btn_all/null_btn_multi/btn_multi/";
		
		/// <summary>
		/// クエストトップ
		/// </summary>
		private const string pathQuest = "panel_sally_type/anc_center/null_btn_all/null_btn_quest/btn_quest/";
		
		/// <summary>
		/// 交換所
		/// </summary>
		private const string pathTrader = "panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_exchange/btn_unit_mtrader/";

		/// <summary>
		/// 増強
		/// </summary>
		private const string pathEnforce = "panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/btn_unit_enforce/";
		
		/// <summary>
		/// ユニットクエスト
		/// </summary>
		private const string pathUnitQuestOld = "panel_mission_selection/anc_top/move_trans_tab/spr_top_bar/null_button/btn_character/";
		/// <summary>
		/// The unit quest side button and the challenge tab are sealed together with the old unit
		/// quest tab in SealedUnitQuest.
		/// </summary>
		private const string pathUnitQuest = "panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/btn_unit_unit_scenario/";
		private const string pathChallengeQuest = "panel_mission_selection/anc_top/move_trans_tab/spr_top_bar/null_button/btn_challenge/";
		
		/// <summary>
		/// 日替わり任務
		/// </summary>
		private const string pathDailyMission = "panel_status_mission/anc_center/winbase/null_tab/tab_daily_mission/";
		/// <summary>
		/// アリーナ出撃
		/// </summary>
		private const string pathArenaLauncher = "panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_arena_attack/";

		/// <summary>
		/// アリーナ防衛
		/// </summary>
		private const string pathArenaDefLauncher = "panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_arena_deffense/";

		/// <summary>
		/// マルチプレイ出撃
		/// </summary>
		private const string pathMultiLauncher = "panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_multi_battle/";
		/// <summary>
		/// VSクエスト出撃
		/// </summary>
		private const string pathVsQuestLauncher = "panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_vs_battle/";

		/// <summary>
		/// 交戦から出撃
		/// </summary>
		private const string pathMissionMoveBtn = "panel_status_mission_detail/anc_center/null_ditail/btn_battle_start/";
		
		/// <summary>
		/// 解除システムの開いている期間ではない
		/// </summary>
		private const string pathOpenContentsMoveBtn = "panel_unlock_pop/anc_center/null_win/null_offset_bottom/btn_change";
		
		/// <summary>
		/// キャンペーン一覧
		/// </summary>
		private const string pathCampaignContainer = "panel_campaign_list/anc_center/null_canpaign_list/null_scrollview/scr_scroll_view/grid";
		#endregion
		
		#endregion
	}
}
