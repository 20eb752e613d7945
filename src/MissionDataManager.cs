/*
 * Keeps per-run mission statistics on a lazily created singleton and forwards mission list, reward
 * and check requests to a nested connector. Callers write the counter properties. ChainCombo and
 * ShipHP are read live from PlayerManager and the player ship, and ResetAllCache zeroes the rest.
 * MissionConnector wraps each server call in a callback that unpacks the typed response into plain
 * values. For the mission list and single reward calls, it returns a canned tutorial answer
 * instead of contacting the server when the tutorial step provides one.
 */
using System;
using UnityEngine;
using System.Linq;

public partial class MissionDataManager
{
	static private MissionDataManager inst;
	CharaBehavior playerShip;

	private MissionDataManager.MissionConnector missionConnecter;

	/// <summary>
	/// missionConnecter is always null in a new instance, so every instance builds its own
	/// connector here.
	/// </summary>
	public MissionDataManager()
	{
		if(missionConnecter == null)
		{
			missionConnecter = new MissionConnector();
		}

		playerShip = null;
	}
	
	static public MissionDataManager Inst
	{
		get
		{
			// The instance is created on first access and reused afterwards. ResetAllCache clears
			// the statistics but keeps this instance.
			if (inst == null)
			{
				inst = new MissionDataManager();
			}
			return inst;
		}
	}

	public CharaBehavior PlayerShip
	{
		get{ return playerShip; }
		set{ playerShip = value; }
	}

	public int KilledEnemyCount
	{
		get;
		set;
	}
	public int KilledEnemyShipCount
	{
		get;
		set;
	}
	public int CriticalCount
	{
		get;
		set;
	}
	public int MaximumDamage
	{
		get;
		set;
	}
	public int SkillHitCount
	{
		get;
		set;
	}
	public int SkillCountAttacker
	{
		get;
		set;
	}
	public int SkillCountDefender
	{
		get;
		set;
	}
	public int SkillCountShooter
	{
		get;
		set;
	}
	public int SkillCountBrvs
	{
		get;
		set;
	}
	public int SkillCountCnns
	{
		get;
		set;
	}
	public int MindCount
	{
		get;
		set;
	}
	public int ShipRecoveryCount
	{
		get;
		set;
	}
	/// <summary>
	/// Holds an array reference rather than a count. ResetAllCache sets it to null, not to an empty
	/// array, so readers must handle null.
	/// </summary>
	public int[] UnitAttribute
	{
		get;
		set;
	}
	public int DeadCount
	{
		get;
		set;
	}
	public int ShipAttackedCount
	{
		get;
		set;
	}
	public int SkillFinishedType
	{
		get;
		set;
	}
	/// <summary>
	/// Computed, not stored: it returns the PlayerManager's MaxChainCombo, or 0 when
	/// PlayerManager.Get() returns null. ResetAllCache therefore has nothing to clear here.
	/// </summary>
	public int ChainCombo
	{
		get{
			if(PlayerManager.Get() != null){
				return PlayerManager.Get().MaxChainCombo;
			}
			return 0;
		}
	}
	public int ParalysisCount
	{
		get;
		set;
	}
	public int PoisonCount
	{
		get;
		set;
	}
	public int BlindCount
	{
		get;
		set;
	}
	public int SlowCount
	{
		get;
		set;
	}
	public int ParalysisRecoverCount
	{
		get;
		set;
	}
	public int PoisonRecoverCount
	{
		get;
		set;
	}
	public int BlindRecoverCount
	{
		get;
		set;
	}
	public int SlowRecoverCount
	{
		get;
		set;
	}
	public int UsedAutoPlay
	{
		get;
		set;
	}
	public int UsedSpeedMode
	{
		get;
		set;
	}
	public int AreaSkillKilled
	{
		get;
		set;
	}
	public int AvoidCounter
	{
		get;
		set;
	}
	public int GuardCounter
	{
		get;
		set;
	}
	/// <summary>
	/// Reads hp from the player ship's battle parameters on every get. It returns 0 when no ship is
	/// set, including after ResetAllCache.
	/// </summary>
	public int ShipHP
	{
		get{
			if(PlayerShip != null){
				return PlayerShip._battleParamInfo.hp;
			}
			return 0;
		}
	}
	public int SPDead
	{
		get;
		set;
	}
	public int SPKillEnemyCount
	{
		get;
		set;
	}
	public int AreaIntrusion
	{
		get;
		set;
	}
	public float Timer
	{
		get;
		set;
	}
	public float SaveTimer
	{
		get;
		set;
	}
	
	// 一覧取得
	public void GetMissionList(Action<bool, SSvMissionList[], Tuple<long, long, long, long>, int> dlg)
	{
		// Passes the connector's results through unchanged. A null dlg still sends the request but
		// drops the result.
		missionConnecter.RequestGetMissionList( (bool success, SSvMissionList[] list, Tuple<long, long, long, long> timeList, int limit) =>
		
		                                       {
			if(dlg != null)
				dlg(success, list, timeList, limit);
		});
	}
	
	// 一覧取得
	public void GetCleardMissonList(Action<bool, SSvMissionList[], Tuple<long, long, long, long>, int> dlg)
	{
		missionConnecter.RequestGetMissionList( (bool success, SSvMissionList[] list, Tuple<long, long, long, long> timeList, int limit) =>
		                                       {
													if(dlg != null)
													{
														// Keeps entries with status 1 and sorts them by m_id
														// ascending. For example, m_id 7 (status 1), 2
														// (status 0) and 4 (status 1) yield 4 then 7. A null
														// list stays null, and filtering only happens when
														// dlg is set.
														SSvMissionList[] l= list == null ? null : list.Where(s => s.status==1).OrderBy(s=>s.m_id).ToArray();
														dlg(success, l,timeList,  limit);
													}
												});
	}
	
	public void GetReward(int missionID, int missionType, MissionDataManager.MissionConnector.OnCallback dlg)
	{
		missionConnecter.RequestGetReward(missionID, missionType, dlg);
	}
	
	public void GetAllReward(int[] missionID, int missionType, Action<GameUserMissionAllGetPrizeResponse> dlg)
	{
		missionConnecter.RequestGetAllReward(missionID, missionType, dlg);
	}

	public void VariousMission(int missionType, Action onFinish = null)
	{
		// The connector's bool result is discarded, so without onFinish the caller gets no
		// feedback.
		missionConnecter.RequestMissionVarious(missionType, onFinish);
	}
	
	public void ResetAllCache()
	{
		// Every settable statistic returns to 0 or null. ChainCombo and ShipHP have no setters:
		// they follow PlayerManager and the now-null playerShip.
		playerShip = null;
		KilledEnemyCount = 0;
		KilledEnemyShipCount = 0;
		CriticalCount = 0;
		MaximumDamage = 0;
		SkillCountAttacker = 0;
		SkillCountDefender = 0;
		SkillCountShooter = 0;
		SkillCountBrvs = 0;
		SkillCountCnns = 0;
		MindCount = 0;
		SkillHitCount = 0;
		ShipRecoveryCount = 0;
		UnitAttribute = null;
		DeadCount = 0;
		ShipAttackedCount = 0;
		SkillFinishedType = 0;
		ParalysisCount = 0;
		PoisonCount = 0;
		BlindCount = 0;
		SlowCount = 0;
		ParalysisRecoverCount = 0;
		PoisonRecoverCount = 0;
		BlindRecoverCount = 0;
		SlowRecoverCount = 0;
		UsedAutoPlay = 0;
		UsedSpeedMode = 0;
		AreaSkillKilled = 0;
		AvoidCounter = 0;
		GuardCounter = 0;
		SPDead = 0;
		SPKillEnemyCount = 0;
		AreaIntrusion = 0;
		Timer = 0;
		SaveTimer = 0;
	}
	
	
	/// <summary>
	/// ミッション取得用通信
	/// </summary>
	public class MissionConnector : ConnectBase
	{
		public MissionConnector()
		{
		}
		
		/// <summary>
		/// 一覧を取得する
		/// </summary>
		/// <param name='dlg'>
		/// Dlg.
		/// </param>
		public bool RequestGetMissionList(
			Action<bool, SSvMissionList[], Tuple<long, long, long, long>, int> dlg)
		{
            // The tutorial check comes first. When the current SubStep has a canned response, it
            // is delivered synchronously, the method returns true, and nothing is sent.
            var res = Tutorial.TutorialFakeConnector.GetMissionListRes(Tutorial.TutorialManager.SubStep);
            if (res != null)
            {
                //response mock
                var response = res;
			    if(dlg != null)
				    dlg(true, response.list, new Tuple<long, long, long, long>(response.rtime, response.edate, response.pdate, response.prtime), response.limit);
                return true;
            }
            
            return Request(
                GameUserMissionListRequest.Create(),
                (bool success, ServerWebResponse response) =>
                {
                    // These defaults reach dlg when the request fails or the response is not a
                    // GameUserMissionListResponse. A failed cast on a successful request gives
                    // success true with a null list.
                    SSvMissionList[] list = null;
                    long rtime = 0;
                    long edate = 0;
                    long pdate = 0;
                    long prtime = 0;
                    int limit = 0;
                    if (success)
                    {
                        var res = response as GameUserMissionListResponse;
                        if (res != null)
                        {
                            list = res.list;
                            rtime = res.rtime;
                            edate = res.edate;
                            pdate = res.pdate;
                            prtime = res.prtime;
                            limit = res.limit;
                        }
                    }

                    // The tuple order is rtime, edate, pdate, prtime, the same as on the canned
                    // path above.
                    if (dlg != null)
                        dlg(success, list, new Tuple<long, long, long, long>(rtime, edate, pdate, prtime), limit);
                },
                true
            );
		}
		
		/// <summary>
		/// Requests the get reward.
		/// </summary>
		/// <returns>
		/// The get reward.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		/// <param name='dlg'>
		/// Dlg.
		/// </param>
		public bool RequestGetReward(int id, int type, OnCallback dlg)
		{
            // Decided from the same SubStep through IsMissionListResFake. In that case the
            // callback gets success true with every other value 0 or null, and nothing is sent.
            if (Tutorial.TutorialFakeConnector.IsMissionListResFake(Tutorial.TutorialManager.SubStep))
            {
                if(dlg != null)
                    dlg(true, 0, 0, 0, null, null, null, 0, null);
                return true;
            }
            return Request(
                GameUserMissionGetPrizeRequest.Create(id, type),
                (bool success, ServerWebResponse response) =>
                {
                    int state = 0;
                    int eventState = 0;
                    int flagPremiumErr = 0;
                    int[] isNewIds = null;
                    int[] isNewPilotPartsIds = null;
                    int[] isNewPilotChipSkinIds = null;
                    int gg_id = 0;
                    SSvPremiumList[] pp = null;
                    // Fields are copied whenever the cast succeeds, regardless of success. They
                    // map err to state, e_err to eventState, p_err to flagPremiumErr, and id, pid
                    // and psid to the three new-id arrays.
                    var res = response as GameUserMissionGetPrizeResponse;
                    if (res != null)
                    {
                        state = res.err;
                        eventState = res.e_err;
                        flagPremiumErr = res.p_err;
                        isNewIds = res.id;
                        isNewPilotPartsIds = res.pid;
                        isNewPilotChipSkinIds = res.psid;
                        gg_id = res.gg_id;
                        pp = res.pp;
                    }

                    if(dlg != null)
                        dlg(success, state, eventState, flagPremiumErr, isNewIds, isNewPilotPartsIds, isNewPilotChipSkinIds, gg_id, pp);
			     },
                true);
		}
		
		
		/// <summary>
		/// Requests the ミッションチェック・カウント.
		/// </summary>
		/// <returns>
		/// The ミッションチェック・カウント.
		/// </returns>
		/// <param name='missionType'>
		/// Mission type.
		/// </param>
		/// <param name='onFinish'>
		/// On finish.
		/// </param>
		public bool RequestMissionVarious(int missionType, Action onFinish = null)
		{
			return Request(
				GameUserMissionVariousRequest.Create(missionType),
				(bool success, ServerWebResponse res) =>
				{
					// onFinish runs only on success. A failed check calls nothing, so callers
					// waiting on it get no signal.
					if(success && onFinish != null)
						onFinish();
				});
		}		
		
		/// <summary>
		/// Requests the get all reward.
		/// </summary>
		/// <returns>
		/// The get all reward.
		/// </returns>
		/// <param name='dlg'>
		/// Dlg.
		/// </param>
		public bool RequestGetAllReward(int[] missionId, int missionType, Action<GameUserMissionAllGetPrizeResponse> dlg)
		{
			return Request(
				GameUserMissionAllGetPrizeRequest.Create(missionId, missionType),
				(bool b, ServerWebResponse r) =>
				{
					// dlg is skipped entirely on failure. On success it can still receive null
					// when the response is of another type.
					if (b == true) {
						var res = r as GameUserMissionAllGetPrizeResponse;
						if(dlg != null){dlg(res);}
					}
				}
			);
		}
		
		
		
		
		// コールバック
		public delegate void OnCallback(bool success, int state, int eventState, int flagPremiumErr, int[] isNewIds, int[] isNewPilotPartsIds, int[] isNewPilotChipSkinIds, int gg_id, SSvPremiumList[] pp);
	}

}
