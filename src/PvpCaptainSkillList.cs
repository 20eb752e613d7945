/*
 * Fills a fixed list of captain skill badges from arena captain master rows. MergeMst sums the
 * values of equal parameter types across all five parameter pairs of every row. Setup then shows
 * one merged type per badge in list order and hides the remaining badges.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpCaptainSkillList : MonoBehaviour {

	[SerializeField]
	private GameObject slot;		// オリジナルのスロット

	[SerializeField]
	private List<PvpCaptainSkill> captainSkillList;	// キャプテンスキル一覧

	/// <summary>
	/// Setup
	/// </summary>
	public void Setup( PvpCaptainSkillManager manager, List<SSvSkillCaptainArenaBaseData> mstList )
	{
		var mergeResult = MergeMst(mstList);

		for( int i = 0; i < captainSkillList.Count; ++i ){
			var skill = captainSkillList[i];
			skill.Hide();
			// Merged types beyond the badge count are not shown, and the order follows the
			// dictionary's Values rather than the type number.
			if( mergeResult.Count > i ){
				skill.Show(manager.GetSkillInfo(mergeResult[i].type), mergeResult[i].type, mergeResult[i].value );
			}
		}
	}

	/// <summary>
	/// Merge
	/// </summary>
	private List<CaptainMergeSkill> MergeMst( List<SSvSkillCaptainArenaBaseData> mstList )
	{
		var result = new Dictionary<int, CaptainMergeSkill>();

		foreach( var mst in mstList ){
			MergeNode( result, mst.prm1_type, mst.prm1_val );
			MergeNode( result, mst.prm2_type, mst.prm2_val );
			MergeNode( result, mst.prm3_type, mst.prm3_val );
			MergeNode( result, mst.prm4_type, mst.prm4_val );
			MergeNode( result, mst.prm5_type, mst.prm5_val );
		}

		return new List<CaptainMergeSkill>( result.Values );
	}

	/// <summary>
	/// ノード結合
	/// </summary>
	private void MergeNode( Dictionary<int, CaptainMergeSkill> mergeResult, int type, float value )
	{
        // Types below 1 are skipped, which covers NONE = 0. Example: pairs (3, 0.1) and (3, 0.2)
        // merge into type 3 with value 0.3.
        if (type < 1)
        {
            return;
        }

		if( !mergeResult.ContainsKey(type) ){
			mergeResult[type] = new CaptainMergeSkill();
			mergeResult[type].type = type;
			mergeResult[type].value = 0.0f;
		}

		mergeResult[type].value += value;
	}

	/// <summary>
	/// 結合済みのマスタ
	/// </summary>
	private class CaptainMergeSkill
	{
		public int type;
		public float value;

		public override string ToString ()
		{
			return string.Format("type : {0} / value : {1}", type, value );
		}
	}

}
