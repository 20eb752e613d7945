/*
 * Holds static state for the current arena battle: SetData stores the rival id, rival flag and
 * drama table, and ClearData resets them. PlayEpisode and GetDramaData read that state, and clear
 * progress is stored per rival as local int 1 under ClearRivalDataKey plus the id. The remaining
 * helpers choose skill targets and the shared skill effect position for each side.
 */
using System;
using Sm;
using UnityEngine;

public class PVPContext
{
	// PVPのステージは固定
	public const int StageID = 3001;
	
	public const string ClearRivalDataKey = "clear_rival_key_";
	
	public static SSvArenaDramaBaseData[] dramaData;

	public static int rivalID;

	public static bool isRivalBattle;

	/// <summary>
	/// ターンエフェクトやエピソード再生の再生するかしないか
	/// </summary>
	/// <value><c>true</c> if play episode; otherwise, <c>false</c>.</value>
	public static bool PlayEpisode
	{
		get
		{
			// Non-rival battles never play; rival battles play when the story option is on,
			// otherwise only until that rival is cleared.
			if(isRivalBattle == false)
			{
				return false;
			}
			if(OptionContext.isStoryPlay)
			{
				return true;
			}
			
			return !IsClearedRivalBattle();
		}
	}

	public static void SetData(int rID,bool isRival,SSvArenaDramaBaseData[] d = null)
	{
		rivalID = rID;
		dramaData = d;
		isRivalBattle = isRival;
	}

	public static void ClearData()
	{
		rivalID = 0;
		isRivalBattle = false;
		dramaData = null;
	}
	public static eCharaType GetSkillTargetType( CharaBehavior cb )
	{
		eCharaType targetType = cb._charaParamInfo.TargetCharaType;
		// Status-up skills target the caster's own side instead of TargetCharaType.
		if(isStatusUpSkill(cb._battleParamInfo.skill.id))//スキルタイプ別にターゲットを決める
		{
			targetType = cb._charaParamInfo.type;
		}
		return targetType;
	}

	/// <summary>
	///  PVP演出で使われるスキル共通エリアのポジションを返す
	/// </summary>
	/// <returns>The common area.</returns>
	public static UnityEngine.Vector3 SkillCommonArea(eCharaType charaType )
	{
		if(charaType == eCharaType.CHARACTER)
		{
			// The player side uses grid cell (3,1) moved half a unit left; the enemy side uses
			// (1,1) moved half a unit right.
			return GroundManager.GetPosFloatGrid(3,1,false) + UnityEngine.Vector3.left * 0.5f;
		}
		else
		{
			return GroundManager.GetPosFloatGrid(1,1,false) + UnityEngine.Vector3.right * 0.5f;
		}


	}

	public static SSvArenaDramaBaseData GetDramaData(int timing)
	{
		if(dramaData == null || dramaData.Length == 0) return null;
		// Returns the first entry matching both rivalID and timing, or null when there is no table
		// or no match.
		return Array.Find(dramaData,t=>t.id == rivalID && t.timing == timing);
	}



	public static void SaveClearRivalBattleID()
	{
		if(!isRivalBattle)
		{
			return;
		}
		
		// Writes at most once per rival, and only in rival battles.
		if(IsClearedRivalBattle())
		{
			return;
		}
		
		SystemFunction.SaveLocalInt(ClearRivalDataKey + rivalID , 1);
	}
	
	public static bool IsClearedRivalBattle()
	{
		// rivalID 7 reads key "clear_rival_key_7"; a missing key defaults to 0, meaning not
		// cleared.
		int isCleared = SystemFunction.LoadLocalInt(ClearRivalDataKey + rivalID , 0);
		return isCleared == 1;
	}
	
	public static bool isStatusUpSkill(int type)
	{
		//HP回復、攻撃力UP、防御力UP、速度UP、キャラステータスup
		if(type == (int)eSkillType.S_CHAR_UNI_AURA 
		   || type == (int)eSkillType.M_CHAR_ENH_STATUS 
		   || type == (int)eSkillType.M_CHAR_ENH_ATTACK 
		   || type == (int)eSkillType.H_CHAR_VAL_DEFENCE
		   || type == (int)eSkillType.S_CHAR_ENH_SPEED)
		{
			return true;
		}
		return false;
	}
}
