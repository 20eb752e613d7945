/*
 * Sends end-of-battle results to the server for normal quests, SEIHA quests, raid battles and raid
 * help requests, and turns each reply into state that the result screen reads. Each Request*
 * method builds a request from its arguments and passes it to the base Request along with a
 * completion callback. Normal and SEIHA requests first try a tutorial fake response, which is fed
 * to callback synchronously with no network call. The callbacks record IsSuccess, Response and
 * ResponseType, write quest-unlock, raid-boss and reward data into BattleDataManager, and pick
 * event BGM. On failure they go through errorDialog, which uses the errorDelegate saved by the
 * latest Request* call.
 */
using UnityEngine;
using System;
using Tutorial;

/// <summary>
/// クエストリザルト
/// </summary>
public class GameQuestResultConnector : ConnectBase
{
	/// <summary>
	/// Holds the last server reply on success; the raid help error handlers also store failing
	/// replies here.
	/// </summary>
	public ServerWebResponse Response { get; private set; }
	public bool IsSuccess { get; private set; }
	/// <summary>
	/// Only callback and callbackSeiha set this, and they only ever set it to true; nothing in this
	/// class clears it, so it stays true for this instance once a level change is seen.
	/// </summary>
	public bool IsPlayerRankUp { get; private set; }

	/// <summary>
	/// Tells the result screen which response class Response holds: QUEST, QUEST_SEIHA, QUEST_RAID
	/// or QUEST_RAID_HELP. It is set only on success.
	/// </summary>
	public QuestResult.ResultDispType ResponseType;

	/// <summary>
	/// クエストリザルトリクエスト
	/// </summary>
	/// <param name="pt">プレイ時間</param>
	/// <param name="qid">クエストID</param>
	/// <param name="rslt">クリア結果</param>
	/// <param name="continueCnt">ゲームコンティニュー回数</param>
	/// <param name="wave">ウェーブ数</param>
	/// <param name="dropList">獲得したドロップアイテムリスト</param>
	/// <param name="maxDamage">最大ダメージ</param>
	/// <param name="atkSkillCnt">高火力アタッカースキル発動回数</param>
	/// <param name="shootSkillCnt">遠距離アタッカースキル発動回数</param>
	/// <param name="defSkillCnt">ディフェンダースキル発動回数</param>
	/// <param name="brvsSkillCnt">バーサーカースキル発動回数</param>
	/// <param name="cnnsSkillCnt">アクセルコンバットスキル発動回数</param>
	/// <param name="skillHitCnt">スキルヒット回数</param>
	/// <param name="mindSkillCnt">ヒーラースキル回復発動回数</param>
	/// <param name="smindSkillCnt">シールダースキル発動回数</param>
	/// <param name="ship">フレンド登録する艦船ID</param>
	/// <param name="uc">艦船使用回数</param>
	/// <param name="ua">艦船使用回数(ユニットID)</param>
	/// <param name="sc">提督スキル使用回数</param>
	/// <param name="sa">提督スキル特効キャラクターID(特効キャラクターが複数いた場合は一つにまとめてAddする)</param>
	/// <param name="critical">クリティカルヒット回数</param>
	/// <param name="time">タイムアタック秒数</param>
	/// <param name="skf">敵スキル妨害回数</param>
	/// <param name="dead">敵を倒した数</param>
	/// <param name="sdm">敵に与えたダメージ量</param>
	/// <param name="chain">連鎖最大</param>
	/// <param name="paralysisCnt">麻痺成功回数値</param>
	/// <param name="poisonCnt">毒成功回数値</param>
	/// <param name="blindCnt">盲目成功回数</param>
	/// <param name="slowCtn">スロー成功回数</param>
	/// <param name="recParalysisCnt">麻痺回復回数</param>
	/// <param name="recPoisonCnt">解毒回数</param>
	/// <param name="recBlindCnt">盲目回復回数</param>
	/// <param name="recSlowCtn">スロー回復回数</param>
	/// <param name="usedAutoPlay">オート使用回数</param>
	/// <param name="usedSpeedMode">倍速モード使用回数</param>
	/// <param name="area">先頭艦(エリアスキル)</param>
	/// <param name="def">先頭艦(防御力)</param>
	/// <param name="avoid">先頭艦(回避力)</param>
	/// <param name="shp">先頭艦(HP)</param>
	/// <param name="ivd">先頭艦(疎外率)</param>
	/// <param name="spd">先頭艦(移動速度)</param>
	/// <param name="spa">先頭艦(攻撃サイクル補正)</param>
	public bool RequestGameQuestPlay(int pt, int qid, int rslt, int continueCnt, int wave, int[] dropList, int maxDamage, int atkSkillCnt
		, int shootSkillCnt, int defSkillCnt, int brvsSkillCnt, int cnnsSkillCnt, int skillHitCnt, int mindSkillCnt, int smindSkillCnt
		, int ship, int uc, int[] ua, int sc, int[] sa, int critical, int time, int skf, int dead, int sdm, int chain, int paralysisCnt, int poisonCnt, int blindCnt, int slowCtn
		, int recParalysisCnt, int recPoisonCnt, int recBlindCnt, int recSlowCtn, int usedAutoPlay, int usedSpeedMode, int area, int def, int avoid, int shp, int ivd, int spd, int spa, Action errDlgt)
	{
		// A non-null tutorial response for the current sub-step skips the server entirely:
		// callback runs at once as a success, and the achievement reports and errorDelegate below
		// are left untouched.
		GameQuestResultResponse tutRes = TutorialFakeConnector.GetQuestResultRes( TutorialManager.SubStep );
		if( tutRes != null )
		{
			callback( true, tutRes );
			return true;
		}

		bool isRequest = Request(GameQuestResultRequest.Create(pt, qid, rslt, continueCnt,
			wave, dropList, maxDamage, atkSkillCnt, shootSkillCnt, defSkillCnt,
			brvsSkillCnt, cnnsSkillCnt, skillHitCnt, mindSkillCnt, smindSkillCnt, 
			ship, uc, ua, sc, sa, critical, time, skf, dead, sdm, chain, paralysisCnt, poisonCnt, blindCnt, slowCtn
			, recParalysisCnt, recPoisonCnt, recBlindCnt, recSlowCtn, area, def, avoid, usedSpeedMode, usedAutoPlay, shp, ivd, spd, spa ),
			callback, true, errmsgHandler, errmsgHandlerFatal, true, isRetryFunc
		);
		// Achievements are reported whether or not Request accepted the call: any positive skf,
		// e.g. 1, reports 10003, and a chain of 2 or more reports 10004.
		if (skf > 0) SocialAchievement.ReportAchievement(10003, null);
		if (chain >= 2) SocialAchievement.ReportAchievement(10004, null);
		// errorDialog reads this field, so each call replaces the action stored by any earlier
		// request on this instance.
		this.errorDelegate = errDlgt;

		return isRequest;
	}

	/// <summary>
	/// SEIHAリザルトリクエスト
	/// </summary>
	public bool RequestGameQuestSeihaPlay(int pt, int qid, int rslt, int continueCnt, int wave, int[] dropList, int maxDamage, int atkSkillCnt
		, int shootSkillCnt, int defSkillCnt, int brvsSkillCnt, int cnnsSkillCnt, int skillHitCnt, int mindSkillCnt, int smindSkillCnt
		, int ship, int uc, int[] ua, int sc, int[] sa, int critical, int time, int skf, int dead, int sdm, int chain, int paralysisCnt, int poisonCnt, int blindCnt, int slowCtn
		, int recParalysisCnt, int recPoisonCnt, int recBlindCnt, int recSlowCtn, int usedAutoPlay, int usedSpeedMode, int area, int def, int avoid, int shp, int ivd, int spd, int spa, Action errDlgt)
	{
			// The tutorial shortcut hands its response to callback, not callbackSeiha, so it is
			// recorded with the QUEST display type and cast as a GameQuestResultResponse.
			GameQuestResultResponse tutRes = TutorialFakeConnector.GetQuestResultRes( TutorialManager.SubStep );
			if( tutRes != null )
			{
				callback( true, tutRes );
				return true;
			}
		
			bool isRequset = Request(GameQuestSeihaResultRequest.Create(pt, qid, rslt, wave, maxDamage, atkSkillCnt,
			shootSkillCnt, defSkillCnt, brvsSkillCnt, cnnsSkillCnt, mindSkillCnt, 
			smindSkillCnt, ship, uc, ua, sc, sa, critical, skf, dead, sdm, chain, paralysisCnt,
			poisonCnt, blindCnt, slowCtn, recParalysisCnt, recPoisonCnt, recBlindCnt,
			recSlowCtn, area, def, avoid, usedSpeedMode, usedAutoPlay),callbackSeiha, true, errmsgHandler, errmsgHandlerFatal, true, isRetryFunc);
		if (skf > 0) SocialAchievement.ReportAchievement(10003, null);
		if (chain >= 2) SocialAchievement.ReportAchievement(10004, null);
		this.errorDelegate = errDlgt;

		return isRequset;
	}

	/// <summary>
	/// レイドバトル終了処理
	/// </summary>
	/// <param name="rslt">クリア結果フラグ</param>
	/// <param name="bid">レイドバトルID</param>
	/// <param name="damage">与ダメージ値</param>
	/// <param name="prize">ボス戦プライズ取得数</param>
	/// <param name="pt">プレイ時間</param>
	/// <param name="time">タイムアタック秒数</param>
	public bool RequestRaidResult(int rslt, long bid, int damage, int[] prize, int pt, int con, int time, Action errDlgt)
	{
		// Raid results have no tutorial shortcut and no achievement reports; success is handled by
		// raidCallback.
		var isRequset = Request(GameRaidResultRequest.Create(rslt, bid, damage, prize, pt, con, time),
			raidCallback, true, 
			errmsgHandler, errmsgHandlerFatal,
			true, isRetryFunc);
		this.errorDelegate = errDlgt;

		return isRequset;
	}

	/// <summary>
	/// Completion handler for normal quests; the mission cache is reset before branching, so it is
	/// cleared on failure too.
	/// </summary>
	void callback(bool success, ServerWebResponse response)
	{
		IsSuccess = success;
		MissionDataManager.Inst.ResetAllCache();
		if (success)
		{
			ResponseType = QuestResult.ResultDispType.QUEST;
			Response = response;
			GameQuestResultResponse gameQuestResultResponse = response as GameQuestResultResponse;
			// A success reply of another response class stops here, after Response and
			// ResponseType are set but before any BattleDataManager field is written.
			if (gameQuestResultResponse == null) return;

			// レイドボスの出現設定
			BattleDataManager.appear_raid_boss = gameQuestResultResponse.raid_unit_id > 0;

			// 開放されたクエスト
			BattleDataManager.unlock_quest_id = gameQuestResultResponse.next_id_list;

			// プレイヤーランクアップ判定
			int beforeUserLv = UserInfo.Inst.GetUserLvFromExp( gameQuestResultResponse.before_exp );
			// Rank-up is judged by comparing levels derived from before_exp and after_exp, not the
			// raw exp difference, so exp gained within one level leaves the flag unchanged.
			int afterUserLv = UserInfo.Inst.GetUserLvFromExp( gameQuestResultResponse.after_exp );
			if( beforeUserLv != afterUserLv )
			{
				IsPlayerRankUp = true;
			}

			// PT報酬情報
			BattleDataManager.touha_pt_reward = (gameQuestResultResponse.touha_pt_reward != null && gameQuestResultResponse.touha_pt_reward.Length > 0) ? gameQuestResultResponse.touha_pt_reward : null;
			// The reward line above turns a zero-length touha_pt_reward array into null, so
			// readers need only a null check; the new level is then copied into
			// TutorialSealedManager.UserRank.
			TutorialSealedManager.UserRank = afterUserLv;

			// BGM アセットバンドル指定
			SetEventBgmData(DataContext.GetQuestBaseData(BattleDataManager.quest_id));
		}
		else
		{
			// Shows the fatal network dialog using the exception from this failed response.
			errorDialog(response);
		}
	}

	/// <summary>
	/// SEIHA completion handler; mirrors callback but wraps next_id in a one-element unlock list,
	/// always clears touha_pt_reward, and sets no event BGM.
	/// </summary>
	void callbackSeiha(bool success, ServerWebResponse response)
	{
		IsSuccess = success;
		MissionDataManager.Inst.ResetAllCache();
		if (success)
		{
			Response = response;
			ResponseType = QuestResult.ResultDispType.QUEST_SEIHA;
			GameQuestSeihaResultResponse seihaRs = response as GameQuestSeihaResultResponse;
			if(seihaRs == null)return;
			// レイドボスの出現設定
			BattleDataManager.appear_raid_boss = seihaRs.raid_unit_id > 0;
			
			// 開放されたクエスト
			BattleDataManager.unlock_quest_id = new int[] { seihaRs.next_id };
			
			// プレイヤーランクアップ判定
			int beforeUserLv = UserInfo.Inst.GetUserLvFromExp( seihaRs.before_exp );
			int afterUserLv = UserInfo.Inst.GetUserLvFromExp( seihaRs.after_exp );
			if( beforeUserLv != afterUserLv )
			{
				IsPlayerRankUp = true;
			}

			// PT報酬情報
			BattleDataManager.touha_pt_reward = null;
			TutorialSealedManager.UserRank = afterUserLv;
		}
		else
		{
			errorDialog(response);
		}
	}

	/// <summary>
	/// Raid completion handler: records the reply and selects event BGM for the current quest, with
	/// no unlock or rank-up handling.
	/// </summary>
	void raidCallback(bool success, ServerWebResponse response)
	{
		IsSuccess = success;
		MissionDataManager.Inst.ResetAllCache();
		if (success)
		{
			Response = response;
			ResponseType = QuestResult.ResultDispType.QUEST_RAID;
			GameRaidResultResponse gameRaidResultResponse = response as GameRaidResultResponse;

			// BGM アセットバンドル指定
			SetEventBgmData(DataContext.GetQuestBaseData(BattleDataManager.quest_id));
		}
		else
		{
			errorDialog(response);
		}
	}

	/// <summary>
	/// Action handed to NetworkExceptionDialog by errorDialog; each Request* method overwrites it
	/// after calling Request.
	/// </summary>
	private Action errorDelegate;

	/// <summary>
	/// レイドヘルプ要請処理
	/// </summary>
	/// <param name="bid">レイドバトルID</param>
	/// <param name="damage">与ダメージ値</param>
	/// <param name="successCallback">成功時のAction</param>
	/// <param name="errDlgt">エラー時のAction</param>
	public bool RequestRaidHelp(long bid, int damage, System.Action successCallback, Action errDlgt)
	{
		//成功時のAction格納
		this.raidLoseAction = successCallback;
		//リクエスト
		var isRequest = Request(
			GameRaidLoseRequest.Create(bid, damage),
			raidHelpCallback, true,
			errmsgHandlerRaid, errmsgHandlerFatalRaid, //専用表示
			true, null//リトライ通信なし
			);
		//エラー時のAction格納
		this.errorDelegate = errDlgt;
		//上記返却
		return isRequest;
	}
	
	//レイドヘルプ成功時格納Action
	private System.Action raidLoseAction;
	
	//レイドヘルプ成功時
	void raidHelpCallback(bool success, ServerWebResponse response)
	{
		// Unlike the other completion handlers, this one leaves the mission cache untouched.
		IsSuccess = success;
		if (success)
		{
			Response = response;
			ResponseType = QuestResult.ResultDispType.QUEST_RAID_HELP;
			// On success raidLoseAction runs before the cast is checked, so it fires even when the
			// reply is not a GameRaidLoseResponse.
			GameRaidLoseResponse gameRaidResultResponse = response as GameRaidLoseResponse;
			//通信成功時Actionコール
			if(this.raidLoseAction != null) this.raidLoseAction();
			//レスポンスクラスチェック
			if (gameRaidResultResponse == null) return;
		}
		else
		{
			errorDialog(response);
		}
	}

	/// <summary>
	/// Raid help error handler: unlike errmsgHandler, it stores the failing reply in Response and
	/// opens the error dialog itself before returning true.
	/// </summary>
	bool errmsgHandlerRaid(ServerWebResponse response)
	{
		this.Response = response;
		errorDialog(response);
		return true;
	}

	/// <summary>
	/// Behaves the same as errmsgHandlerRaid, for the fatal error path.
	/// </summary>
	bool errmsgHandlerFatalRaid(ServerWebResponse response)
	{
		this.Response = response;
		errorDialog(response);
		return true;
	}

	#region Other

	/// <summary>
	/// BGMに対するアセットバンドル指定
	/// </summary>
	void SetEventBgmData(SSvQuestBaseData basedata)
	{
		// Event BGM is cleared first, so a null basedata, a false IsEventBGM check or a quest type
		// not listed below all leave no event BGM set.
		EventBGM.ClearEventBGM();
		if (basedata != null && BgmManager.IsEventBGM(BGMType.NONE))
		{
			switch (basedata.type)
			{
				case (int)eQuestType.RAID:
					// Raid quests pair the current BGM with the raid boss id from
					// BattleDataManager.
					EventBGM.SetRaidEventBGM(BgmManager.CurrentBGM, BattleDataManager.raid_boss_id);
					break;
				// All four TOUHA quest types share one event BGM setting based on the current BGM.
				case (int)eQuestType.TOUHA_MEMORY:
				case (int)eQuestType.TOUHA_DEFENCE:
				case (int)eQuestType.TOUHA_EASY:
				case (int)eQuestType.TOUHA_INFINITY:
					EventBGM.SetTouhaEventBGM(BgmManager.CurrentBGM);
					break;
			}
		}
	}

	#endregion

	/// <summary>
	/// Returns false for a null reply or one in RESULT_ERROR state, and true otherwise;
	/// RequestRaidHelp passes null in place of this predicate.
	/// </summary>
	bool isRetryFunc(ServerWebResponse response)
	{
		// リトライの通信は行わずスルーしたいのでここでチェック
		return (response != null && response.state != ServerWebResponse.STATE.RESULT_ERROR);
	}

	/// <summary>
	/// Error hooks for the quest and raid result requests; both return true without showing
	/// anything.
	/// </summary>
	bool errmsgHandler(ServerWebResponse response)
	{
		return true;
	}

	bool errmsgHandlerFatal(ServerWebResponse response)
	{
		return true;
	}

	void errorDialog(ServerWebResponse response)
	{
		// Closes the dialog handled by ClosePeekDialog, then opens the fatal network dialog with
		// the reply's exception and the stored errorDelegate.
		CommonDialog.ClosePeekDialog();
		NetworkExceptionDialog.Request(
			NetworkExceptionDialog.CALLER_ID.WEBACCESS_FATAL,
			response.exception,
			errorDelegate);
	}
}
