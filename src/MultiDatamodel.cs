/*
 * Holds the client copy of the multiplayer field state: map geometry, captains, bosses, facilities
 * and the MP recovery clock. UpdateCacheData refills almost all of it from a field response and
 * indexes each ally and enemy captain by cell in OtherOverlapInfo. The UpdateCacheMp overloads
 * refresh only the MP fields. CurrentMp derives the present MP from the last server snapshot and
 * the current time. The boss getters filter BossData by base type (1 for what the comments call
 * guard bosses, 0 for alert bosses) and by status.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class MultiDatamodel
{
	#region property

	public int UserIcon{ get; private set; }

	public long UserPoint{ get; private set; }

	public long MapPoint{ get; private set; }

	public int MapId{ get; private set; }

	public int MapSizeX{ get; private set; }

	public int MapSizeY{ get; private set; }
	
	public Rect MapUV{ get; private set; }
    
	public FieldCapData.FieldMapCaptainData PlayerCaptainData{ get; private set; }

	public List<FieldCapData.FieldMapCaptainData> AllyCaptainData{ get; private set; }
	public List<FieldCapData.FieldMapCaptainData> EnemyCaptainData{ get; private set; }

	public List<SSvMultiBoss> BossData{ get; private set; }

	public SSvMultiFacility[] FacilityData{ get; private set; }
	
	public SSvMultiEventPoint[] EventPointData{ get; private set; }

	public SSvMultiBossPoint[] BossPointData{ get; private set; }

	public float SynchronizeTime{ get; private set; }

	public bool BossAppear{ get; private set; }

    public SSvMultiBoss BigBossDisappearData { get; set;  }

    public Stack<SSvMultiBoss> MiddleBossDisappearData = new Stack<SSvMultiBoss>();
    public List<long> BossDestryFinishedIdList = new List<long>();

	public bool BossFirstFlag{ get; private set; }

	public bool BossPinch{ get; private set; }

	public bool BossDuring{ get; private set; }

	/// <summary>
	/// Boss results keyed by id. The dictionary is rebuilt only when a response carries a boss
	/// list.
	/// </summary>
	public Dictionary<long, SSvMultiBossResult> BossResultPointDataDict{ get; private set; }

    public SSvMultiPointResult BossResultPointDataWithPlayerPointResult { get; set;  }

	public int SearchMp{ get; private set; }

	public SSvMultiAssistResult AssistResult{ get; private set; }

	public int CurrentMp {
		get {
			return CalcCurrentMp();
		}
	}	
	
	/// <summary>
	/// recive_time is the server time of the last MP snapshot.
	/// </summary>
	public long StartTime {
		get {
			return recive_time;
		}
	}

	/// <summary>
	/// Server time at which MP counts as fully recovered: snapshot time plus mp_time_max.
	/// </summary>
	public long MpTimeMax {
		get {
			return recive_time + mp_time_max;
		}
	}

    public bool UseMPRecoverDialog { get; set; }

	#endregion

	#region private member

    public int mp;

    public int max_mp;

    public int mp_time;

    public int mp_time_max;

	private long recive_time;
	
	//ここで他マルチプレイヤー絡み情報のマージ処理する
	//マルチプレイヤー情報本データの場合、マルチプレイヤー情報を引き継ぐ
	//起動直後のマルチプレイヤー情報の場合は初期化して、CacheDataUpdate関数で更新
	public Dictionary<Vector2, List<FieldCapData.FieldMapCaptainData>> OtherOverlapInfo = new Dictionary<Vector2, List<FieldCapData.FieldMapCaptainData>> ();

	#endregion

	#region public method

	public MultiDatamodel(GameMultiFieldResponse res)
	{
		// Map size is set only in this constructor, so later UpdateCacheData calls keep the size
		// from the first response.
		MapSizeX = res.x_size;
		MapSizeY = res.y_size;

		UpdateCacheData(res, true);



	}

    //for Temporary
    public MultiDatamodel()
    {
        
    }

	//もし正式なキャッシュデータの更新の場合（サーバーからの情報が下部メニューのマルチプレイヤー情報の場合）はこの関数を使う
	public void UpdateCacheData(GameMultiFieldResponse res, bool dummyFlag = false)
	{
        // The finished-id list and the overlap index are reset on every refresh. Ids added for
        // GetGuiDeadBigBossData therefore last only until the next response.
        BossDestryFinishedIdList.Clear();

		OtherOverlapInfo.Clear ();
        SynchronizeTime = res.interval;
        UseMPRecoverDialog = res.mp_pod_flg == 1;

		mp = res.mp;
		max_mp = res.mp_max;
		mp_time = res.mp_time;
		mp_time_max = res.mp_time_max;
		recive_time = res.server_tm;

		UserIcon = res.icon_id;
		MapId = res.bg;
		UserPoint = res.pt_total_my;
		MapPoint = res.pt_total_room;

        BossResultPointDataWithPlayerPointResult = null;
        // Keeps the point result only when it has at least one reward entry; otherwise it stays
        // null.
        if(res.point_result != null && res.point_result.pt_reward_list != null && res.point_result.pt_reward_list.Length > 0)
        {
            BossResultPointDataWithPlayerPointResult = res.point_result;
        }

		SearchMp = res.mp_search;

		// Converts the two cut corners into an origin and a size. For example, cuts (100,50) to
		// (400,250) give Rect(100,50,300,200).
		MapUV = new Rect(res.x_cut1,res.y_cut1, res.x_cut2 - res.x_cut1, res.y_cut2 - res.y_cut1);
		// The player captain gets userID -1 and is not added to OtherOverlapInfo.
		PlayerCaptainData = new FieldCapData.FieldMapCaptainData(){chipX = res.x,chipY = res.y,capID = res.cap, userID = -1, 
			capType = FieldCapData.CaptainType.PLAYER,userName = UserInfo.Inst.Name, capBaseData = DataContext.GetCaptainBaseData(res.cap)};
		
		AllyCaptainData = new List<FieldCapData.FieldMapCaptainData>();

		//仲間のキャラ情報
		if(res.other != null)	
		foreach(var v in res.other)
		{
			var data = FieldCapData.ConvertMultiCapData.ConvertCaptainData(v);
			AllyCaptainData.Add(data);
			AddCaptainPosDir(data);
		}
		
		//エネミーのキャラ情報
		EnemyCaptainData = new List<FieldCapData.FieldMapCaptainData>();
		if(res.enemy != null)
		foreach(var v in res.enemy)
		{
			var data = FieldCapData.ConvertMultiCapData.ConvertCaptainData(v);
			EnemyCaptainData.Add(data);
			AddCaptainPosDir(data);
		}



		//ボス情報
		if(res.boss != null)
		{
			// When the response has no boss list, BossData, the boss flags, the disappear data and
			// the result dictionary all keep their previous values.
			BossData = new List<SSvMultiBoss>(res.boss);



			// BossAppear needs a type-1 boss with status 2. BossFirstFlag needs any boss with
			// status 2.
			BossAppear = BossData.Exists(t=>t.status == 2 && DataContext.GetMultiBossBaseData(t.boss_id).type == 1);

			BossFirstFlag = BossData.Exists (t=>t.status == 2);

            BigBossDisappearData = null;
            MiddleBossDisappearData.Clear();

            BossDuring = false;
            BossPinch = false;
			foreach(var v in BossData)
			{
				var boss_base_data = DataContext.GetMultiBossBaseData(v.boss_id);

                if (boss_base_data.type == 1)
				{
					// The pinch threshold uses integer division: hp_max 1000 gives 50, so hp 49
					// counts as pinch. A pinched boss is not checked for status 3.
					if (v.hp < v.hp_max / 20)
					{
						BossPinch = true;
					}
					else if (v.status == 3)
					{
						BossDuring = true;
					}
				}

                if (v.status == 4 && boss_base_data.type == 1)
                {
                    // If several type-1 bosses have status 4, the last one in the list wins. Every
                    // type-0 boss with that status goes on the stack, so the last one found is
                    // popped first.
                    BigBossDisappearData = v;
                }

                if (v.status == 4 && boss_base_data.type == 0)
                {
                    MiddleBossDisappearData.Push(v);
                }
			}

			BossResultPointDataDict = new Dictionary<long, SSvMultiBossResult>();
			if(res.boss_result != null && res.boss_result.Length > 0)
			{
				foreach(var v in res.boss_result)
				{
					if(v == null) continue;
					// Null entries are skipped. Dictionary.Add throws if an id repeats.
					BossResultPointDataDict.Add (v.id, v);
				}
			}
		}


		// These arrays are taken as they are, so they are null whenever the response omits them.
		FacilityData = res.facility;
		EventPointData = res.event_point;
		BossPointData = res.boss_point;
		AssistResult = res.assist_result;
	}

	/// <summary>
	/// Refreshes only the MP snapshot; CurrentMp recomputes its value from these fields.
	/// </summary>
	public void UpdateCacheMp(FieldMapConnector.SearchFieldResult res)
	{
		mp = res.mp;
		max_mp = res.mp_max;
		mp_time = res.mp_time;
		mp_time_max = res.mp_time_max;
		recive_time = res.server_tm;
	}

    public void UpdateCacheMp(GameUserRecoverMpResponse res)
	{
        mp = res.stamina.mp;
        max_mp = res.stamina.mp_max;
        mp_time = res.stamina.mp_time;
        mp_time_max = res.stamina.mp_time_max;
        recive_time = res.server_tm;
	}



	public void AddCaptainPosDir(FieldCapData.FieldMapCaptainData data)
	{
		// Captains on the same cell share one list under that cell's key.
		Vector2 key = new Vector2(data.chipX, data.chipY);
		if(!OtherOverlapInfo.ContainsKey(key))
		{
			OtherOverlapInfo.Add (key, new List<FieldCapData.FieldMapCaptainData>());
		}
		
		OtherOverlapInfo[key].Add(data);
	}

	public SSvMultiBoss GetBossData(long uniq_id)
	{
		// Returns null when no boss list has been received or no id matches.
		if(null == BossData) return null;
		
		foreach(var v in BossData)
		{
			if(v.id == uniq_id)
			{
				return v;
			}
		}

		return null;
	}

	// ガードボス
	public SSvMultiBoss GetGuiActiveBigBossData()
	{
		SSvMultiBoss res = null;
		
		// Returns null while no boss list has been received.
		if(null == BossData) return null;
		// Returns the first type-1 boss in list order with status 1, 2, 3 or 6. Bosses without
		// base data are skipped.
		foreach(var v in BossData)
		{
			var base_data = DataContext.GetMultiBossBaseData(v.boss_id);
			if(base_data == null || base_data.type != 1) continue;
			
			switch(v.status)
			{
			case 1:	//未擭E
			case 2: //出現
			case 3: //演出ちぅ
			case 6: //残HPで出現
				res = v;
				break;
			}
			
			if(res != null) break;
		}

		return res;
	}
	// 討伐済みガードボス
	public SSvMultiBoss GetGuiDeadBigBossData()
	{
		SSvMultiBoss res = null;
		if(null == BossData) return null;
		
		foreach(var v in BossData)
		{
            // Skips ids in BossDestryFinishedIdList, so a boss already handled is not returned
            // again until UpdateCacheData clears that list.
            if(BossDestryFinishedIdList.Contains (v.id))
            {
                continue;
            }

            var base_data = DataContext.GetMultiBossBaseData(v.boss_id);
			if(base_data == null || base_data.type != 1) continue;
			
			switch(v.status)
			{
			case 5: //撤退
            case 4:	//死亡,ClearStatus = 1
				res = v;
				break;
			default:
				break;
			}
			
			if(res != null) break;
		}
		
		return res;
	}
    // 警戒ボス
    public List<SSvMultiBoss> GetGuiActiveMiddleBossData()
    {
        // Collects every type-0 boss with status 1, 2, 3 or 6, in list order, before sorting.
        List<SSvMultiBoss> res = new List<SSvMultiBoss>();

        if (null != BossData)
            foreach (var v in BossData)
            {
                var base_data = DataContext.GetMultiBossBaseData(v.boss_id);
                if (base_data == null || base_data.type != 0) continue;

                switch (v.status)
                {
                    case 1: //未擭E
                    case 2: //出現
                    case 3: //演出ちぅ
                    case 6: //残HPで出現
                        res.Add(v);
                        break;
                }
            }

        // List.Sort may place bosses of equal rank unpredictably; Reverse then flips the result.
        res.Sort(delegate(SSvMultiBoss v1, SSvMultiBoss v2)
        {
            // The sort ascends with status 1 or 6 before status 2 or 3. After Reverse, bosses with
            // status 2 or 3 come first. For example, statuses [1,2,6] end as 2 followed by 1 and 6
            // in some order.
            switch (v1.status)
            {
                case 2: //出現
                case 3: //演出ちぅ
                    return (v2.status == 2 || v2.status == 3) ? 0 : 1;

                case 1: //未擭E
                case 6: //残HPで出現
                    switch (v2.status)
                    {
                        case 2: //出現
                        case 3: //演出ちぅ
                            return -1;
                        case 1:
                        case 6:
                            return 0;
                        default:
                            return 1;
                    }

                default:
                case 0: //未擭E早・中・Eークの隣に表示するフラグ

                    switch (v2.status)
                    {
                        case 2: //出現
                        case 3: //演出ちぅ
                            return -1;

                        case 1: //未擭E
                        case 6: //残HPで出現
                            return -1;
                        default:
                            return 0;
                    }
            }
        });
        res.Reverse();
        
        return res;
    }
    // 討伐済み警戒ボス
    public List<SSvMultiBoss> GetGuiDeadMiddleBossData()
    {
        // Returns all type-0 bosses with status 4 or 5. Unlike the guard boss lookup, the
        // finished-id list is not consulted.
        List<SSvMultiBoss> res = new List<SSvMultiBoss>();

        if (null != BossData)
        foreach (var v in BossData)
        {
            var base_data = DataContext.GetMultiBossBaseData(v.boss_id);
            if (base_data == null || base_data.type != 0) continue;

            switch (v.status)
            {
                case 5: //撤退
                case 4:	//死亡,ClearStatus = 1
                    res.Add(v);
                    break;
                default:
                    break;
            }
        }

        return res;
    }

	public SSvMultiBossResult GetBossResultData(long uniq_id)
	{
		// The dictionary is created only when a response carries a boss list.
		if(BossResultPointDataDict != null && BossResultPointDataDict.ContainsKey (uniq_id))
		{
			// Returns null when there is no dictionary yet or the id is absent.
			return BossResultPointDataDict[uniq_id];
		}
		
		return null;
	}
	#endregion

	/// <summary>
	/// Estimates the MP now from the snapshot. mp_time is the wait until the first point and
	/// mp_time_max the wait until full. The remaining time after the first point is spread evenly
	/// over the other missing points.
	/// </summary>
	int CalcCurrentMp ()
	{
		int res = mp;
		
		long now_time = TimeManager.CurrentTime;
		
		// With no wait pending, the snapshot value is returned unchanged.
		if (mp_time == 0) {
			return mp;
		}
		
		// Past the full-recovery time, returns at least max_mp; an MP already above max is kept.
		if (now_time >= MpTimeMax) {
			return Mathf.Max (mp, max_mp);
		}
		
		int vacancy = Mathf.Max (0, max_mp - mp);
		if (vacancy <= 0) {
			return Mathf.Max (mp, max_mp);
		}
		
		int point_num = 0;
		int point_time = mp_time_max;	//回復値一つに掛かる時間(一つ目に関しては特殊処理)
		long first_point = 0;
		
		//一つ目の回復値は推測できない
		if (mp_time != 0) {
			first_point = recive_time + mp_time;
			++point_num;
			point_time -= mp_time;
			--vacancy;
		}
		
		//回復値の最大数
		point_num += vacancy;
		
		//二つ目の回復値以降は推測できる
		int vacancy2 = vacancy;	//残り回復値
		for (int i = point_num - 1; i > 0; --i) {
			// For example, a snapshot at 1000 with mp 5, max 8, mp_time 60 and mp_time_max 300
			// puts the first point at 1060 and the others 120 apart, at 1180 and 1300. At time
			// 1200 the loop returns 7, and at 1100 the check below returns 6. point_time / vacancy
			// is integer division.
			long per_point = recive_time + mp_time + point_time / vacancy * vacancy2;
			if (now_time > per_point) {
				return res + (i + 1);
			}
			
			--vacancy2;
		}
		
		if (first_point > 0 && now_time > first_point) {
			return res + 1;
		}
		
		return res;
	}
}
