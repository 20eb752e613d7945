/*
 * Formats the ability, mind and skill parameters of battle characters into tagged text entries,
 * stamps each entry with the time of day and hands it to a private record step. That record step
 * acts only while a battle filename is set, so Start must run before any entry and End closes the
 * session. The Start/End pairs each build a header of the form "[Start|End][Kind][source]
 * =>[target]" and then add the lines from the matching ParamLog method. Each ParamLog method is
 * public, returns an empty string on null input, and adds one line per non-default field, so it
 * can also be used on its own.
 */
using UnityEngine;
using System;
using Battle.UI;

public static class AbilityDataLog
{
    /// <summary>
    /// Empty means no battle is active; logRecord checks this before doing anything.
    /// </summary>
    private static string filename = string.Empty;
    private const string logPath = "AbilityDataLog";

    public static void Start(string filePostfix)
    {
		// Name is the 18-digit timestamp (year down to ten-thousandths of a second), an
		// underscore, the postfix and ".txt", so two battles started within the same tick with the
		// same postfix would get the same name.
		filename = string.Format("{0}_{1}.txt", DateTime.Now.ToString("yyyyMMddHHmmssffff"), filePostfix);
		// Logged after the filename is set so the opening marker passes the logRecord check.
		Log("[Battle Start]");
	}
	
    public static void End()
    {
		// Logged before the filename is cleared so the closing marker still passes the check;
		// after End every entry is skipped until the next Start.
		Log("[Battle End]");
		filename = string.Empty;
    }
	
	public static void Log(string str)
	{
		// Only the time of day is added, with no space before the message, e.g. "[12:00:05][Battle
		// Start]".
		string e = "[" + DateTime.Now.ToString("HH:mm:ss") + "]" + str;
		logRecord (e);
	}

    private static void logRecord(string str)
    {
		if(filename!=string.Empty)
		{
		}
    }

	/// <summary>
	/// Logs nothing if either argument is null.
	/// </summary>
	public static void StartAbilityLog(AbilityParam param, CharaBehavior chara)
	{
		if (chara == null)
			return;
		
		if (param == null) 
			return;
		
		string str = "[Start][Ability]";
		// Source name: ship skills show "[Captain]", otherwise anotherChara if set, otherwise the
		// character itself; the target is always chara.
		if(param.skillType == StatusMessage.eSkillType.Ship)
		{
			str += "[Captain] =>";
		}
		else if(param.anotherChara != null)
		{
			str += "["+param.anotherChara.name+"] =>";
		}
		else
		{
			str += "["+chara.name+"] =>";
		}
		str += "["+chara.name+"]\n";

		str += AbilityParamLog(param,chara);

		Log(str);
	}

	/// <summary>
	/// Same header rules as StartAbilityLog, with the "[End]" tag.
	/// </summary>
	public static void EndAbilityLog(AbilityParam param, CharaBehavior chara)
	{
		if (chara == null)
			return;
		
		if (param == null) 
			return;
		
		string str = "[End][Ability]";
		if(param.skillType == StatusMessage.eSkillType.Ship)
		{
			str += "[Captain] =>";
		}
		else if(param.anotherChara != null)
		{
			str += "["+param.anotherChara.name+"] =>";
		}
		else
		{
			str += "["+chara.name+"] =>";
		}
		str += "["+chara.name+"]\n";

		str += AbilityParamLog(param,chara);
		
		Log(str);
	}

	/// <summary>
	/// Returns an empty string when either argument is null; chara is not read beyond that check.
	/// Only non-zero effects produce a line, e.g. atkUpPer 1.5 with invisible true gives two lines
	/// and every other field adds nothing.
	/// </summary>
	public static string AbilityParamLog(AbilityParam param, CharaBehavior chara)
	{
		string str = string.Empty;

		if (chara == null)
			return str;
		
		if (param == null) 
			return str;

		if(param.atkUpPer>0)
			str += "攻撃力倍率:"+param.atkUpPer+"\n";
		if(param.defUpPer>0)
			str += "防御力倍率:"+param.defUpPer+"\n";
		if(param.atkUpVal>0)
			str += "攻撃力直値:"+param.atkUpVal+"\n";
		if(param.defUpVal>0)
			str += "防御力直値:"+param.defUpVal+"\n";


		if(param.moveSpeedVal>0)
			str += "移動速度アップ(直値):"+param.moveSpeedVal+"\n";
		// Unlike the fields around it, this one is printed only when negative; zero or positive
		// values add no line.
		if(param.atkSpeedVal<0)
			str += "攻撃間隔アップ(直値):"+param.atkSpeedVal+"\n";
		if(param.hitUpVal>0)
			str += "命中率アップ(直値):"+param.hitUpVal+"\n";
		if(param.avoidUpVal>0)
			str += "回避率アップ(直値):"+param.avoidUpVal+"\n";
		if(param.criticalUpVal>0)
			str += "クリティカル発生率アップ(直値):"+param.criticalUpVal+"\n";
		if(param.criticalDamageUpPer>0)
			str += "クリティカルダメージ倍率アップ(直値):"+param.criticalDamageUpPer+"\n";
		if(param.atkMotionSpeedVal>0)
			str += "攻撃モーション速度アップ(直値):"+param.atkMotionSpeedVal+"\n";
		
	
		// Resistance and infliction rates here and below are reported only as enabled, without
		// their values.
		if(param.paralyzeResistRate>0)
			str += "麻痺耐性:有効\n";
		if(param.poisonResistRate>0)
			str += "毒耐性:有効\n";
		if(param.slowResistRate>0)
			str += "スロウ耐性:有効\n";
		if(param.blindResistRate>0)
			str += "暗闇耐性:有効\n";

		if(param.shootDamageSResist)
			str += "射撃喰らい(DamageS)耐性:有効\n";
		if(param.blowResist)
			str += "吹き飛ばし耐性:有効\n";

		if(param.invisible)
			str += "透明化:有効\n";

		if(param.shadowCloningRate>0)
			str += "分身確率:"+param.shadowCloningRate+"\n";

		if(param.paralyzeRate>0)
			str += "麻痺発生:有効\n";
		if(param.poisonRate>0)
			str += "毒発生:有効\n";
		if(param.slowRate>0)
			str += "スロウ発生:有効\n";
		if(param.blindRate>0)
			str += "暗闇発生:有効\n";

		if(param.multiHit)
			str += "貫通する:有効\n";

		if(param.blowPower>0)
			str += "吹き飛ばし力:"+param.blowPower+"\n";
		
		if(param.barrierVoid)
			str += "バリア無効化:有効\n";

		if(param.skillDamageRate>0)
			str += "必殺技ダメージ変化:"+param.skillDamageRate+"\n";

		if(param.skillTime>0)
			str += "必殺技時間:"+param.skillTime+"\n";

		if(param.skillCost>0)
			str += "必殺技コスト:"+param.skillCost+"\n";

		if(param.healPer>0)
			str += "回復量:"+param.healPer+"\n";
		if(param.regeneratePer>0)
			str += "リジェネ回復量:"+param.regeneratePer+"\n";

		
		if(param.intervalTime>0)
			str += "発動間隔:"+param.intervalTime+"\n";

		if(param.manaStartUpVal>0)
			str += "ゲーム開始時の取得マナ:"+param.manaStartUpVal+"\n";

		if(param.manaGetRate>0)
			str += "マナ獲得率:"+param.manaGetRate+"\n";


		if(param.guardCutRate>0)
			str += "ガード軽減率加算:"+param.guardCutRate+"\n";

		if(param.shipHealPer>0)
			str += "戦艦回復量:"+param.shipHealPer+"\n";

		if(param.shipManaTime>0)
			str += "戦艦補給時間(減算):"+param.shipManaTime+"\n";

		// Enum values are written as their integer; the zero value is treated as unset and
		// skipped.
		if((int)param.barrierActiveType!=0)
			str += "バリア有効タイプ:"+(int)param.barrierActiveType+"\n";

		if((int)param.barrierType!=0)
			str += "バリアタイプ:"+(int)param.barrierType+"\n";

		if(param.barrierDamagePer>0)
			str += "バリアダメージ減算割合量:"+param.barrierDamagePer+"\n";

		if(param.barrierDamageVal>0)
			str += "バリアダメージ減算量:"+param.barrierDamageVal+"\n";

		if(param.treasureUpPer>0)
			str += "宝物ドロップ:"+param.treasureUpPer+"\n";

		if(param.defDamageRate>0)
			str += "被ダメージ倍率"+param.defDamageRate+"\n";
		if(param.addGuardRate>0)
			str += "防御発生率"+param.addGuardRate+"\n";

		if(param.hpUpPer>0)
			str += "HP上昇"+param.hpUpPer+"\n";



		return str;
	}


	/// <summary>
	/// Parameters come from support's _battleParamInfo, not chara's; when both are the same object
	/// the header names that character on both sides.
	/// </summary>
	public static void StartMindLog(CharaBehavior support, CharaBehavior chara)
	{
		if (support == null)
			return;
		if (chara == null)
			return;
		
		string str = "[Start][Mind]";
		if(support!=chara)
		{
			str += "["+support.name+"] =>";
		}
		else
		{
			str += "["+chara.name+"] =>";
		}
		str += "["+chara.name+"]\n";
		
		str += MindParamLog(support._battleParamInfo);
		
		Log(str);
	}
	
	public static void EndMindLog(CharaBehavior support, CharaBehavior chara)
	{
		if (support == null)
			return;
		if (chara == null)
			return;
		
		string str = "[End][Mind]";
		if(support!=chara)
		{
			str += "["+support.name+"] =>";
		}
		else
		{
			str += "["+chara.name+"] =>";
		}
		str += "["+chara.name+"]\n";
		
		str += MindParamLog(support._battleParamInfo);
		
		Log(str);
	}
	
	/// <summary>
	/// Null param gives an empty string; all values are read from param.mind.
	/// </summary>
	public static string MindParamLog(BattleParam param)
	{
		string str = string.Empty;
		
		if (param == null)
			return str;

		if(param.mind.atkLengthUpVal > 0)
			str += "射程距離アップ(直値)"+param.mind.atkLengthUpVal+"\n";
		
		if(param.mind.atkSpeedVal < 0)
			str += "攻撃間隔アップ(直値)"+param.mind.atkSpeedVal+"\n";
		if(param.mind.moveSpeedVal > 0)
			str += "移動速度アップ(直値)"+param.mind.moveSpeedVal+"\n";
		if(param.mind.criticalUpVal > 0)
			str += "クリティカル率アップ(直値)"+param.mind.criticalUpVal+"\n";

		if(param.mind.atkUpPer > 0)
			str += "攻撃力アップ(倍率)"+param.mind.atkUpPer+"\n";
		if(param.mind.defUpPer > 0)
			str += "防御力アップ(倍率)"+param.mind.defUpPer+"\n";
		if(param.mind.defDamagePer > 0)
			str += "被ダメージ倍率"+param.mind.defDamagePer+"\n";
		if(param.mind.atkSpeedPer > 0)
			str += "攻撃間隔アップ倍率"+param.mind.atkSpeedPer+"\n";
		
		if(param.mind.paralyzeResistRate > 0)
			str += "麻痺耐性確率"+param.mind.paralyzeResistRate+"\n";
		if(param.mind.poisonResistRate > 0)
			str += "毒耐性確率"+param.mind.poisonResistRate+"\n";
		if(param.mind.blindResistRate > 0)
			str += "暗闇耐性確率"+param.mind.blindResistRate+"\n";
		if(param.mind.slowResistRate > 0)
			str += "スロー耐性確率"+param.mind.slowResistRate+"\n";
		if (param.mind.allResistRate > 0)
			str += "全耐性確立" + param.mind.allResistRate + "\n";

		if(param.mind.hitUpVal > 0)
			str += "命中率アップ"+param.mind.hitUpVal+"\n";
		// The sign of hitUpVal picks the label: positive prints a hit-rate increase, negative
		// prints absolute hit, zero prints nothing.
		if(param.mind.hitUpVal < 0)
			str += "絶対命中率"+param.mind.hitUpVal+"\n";
		if(param.mind.avoidUpVal > 0)
			str += "回避率アップ"+param.mind.avoidUpVal+"\n";

		if(param.mind.atkMotionSpeed > 0)
			str += "攻撃速度"+param.mind.atkMotionSpeed+"\n";

		return str;
	}


	/// <summary>
	/// Unlike the mind log, parameters come from the target chara's _battleParamInfo, and nothing
	/// is logged if it is null.
	/// </summary>
	public static void StartSkillLog(CharaBehavior support, CharaBehavior chara)
	{
		if (support == null)
			return;
		if (chara == null || chara._battleParamInfo == null)
			return;

		string str = "[Start][Skill]";
		str += "["+support.name+"] =>["+chara.name+"]\n";
		
		str += SkillParamLog(chara._battleParamInfo);
		
		Log(str);
	}
	
	/// <summary>
	/// Takes only the target, so its name appears on both sides of the arrow.
	/// </summary>
	public static void EndSkillLog(CharaBehavior chara)
	{
		if (chara == null || chara._battleParamInfo == null)
			return;
		
		string str = "[End][Skill]";
		str += "["+chara.name+"] =>["+chara.name+"]\n";
		
		str += SkillParamLog(chara._battleParamInfo);
		
		Log(str);
	}
	
	/// <summary>
	/// Null param gives an empty string; values are read from param.skill, and atkSpeedVal again
	/// logs only when negative.
	/// </summary>
	public static string SkillParamLog(BattleParam param)
	{	
		string str = string.Empty;
		
		if (param == null)
			return str;
		
		if(param.skill.atkUpVal > 0)
			str += "攻撃力UP（直値)"+param.skill.atkUpVal+"\n";
		if(param.skill.atkUpPer > 0)
			str += "攻撃力UP（倍率)"+param.skill.atkUpPer+"\n";
		if(param.skill.defUpVal > 0)
			str += "防御力UP（直値)"+param.skill.defUpVal+"\n";
		if(param.skill.defUpPer > 0)
			str += "防御力UP（倍率)"+param.skill.defUpPer+"\n";

		if(param.skill.moveSpeedVal > 0)
			str += "移動速度(直値)"+param.skill.moveSpeedVal+"\n";
		if(param.skill.atkSpeedVal < 0)
			str += "攻撃間隔アップ(直値)"+param.skill.atkSpeedVal+"\n";
		
		if(param.skill.criticalUpVal > 0)
			str += "クリティカルUP（直値）"+param.skill.criticalUpVal+"\n";
		
		if(param.skill.paralyzeResistRate > 0)
			str += "麻痺耐性確率"+param.skill.paralyzeResistRate+"\n";
		if(param.skill.poisonResistRate > 0)
			str += "毒耐性確率"+param.skill.poisonResistRate+"\n";
		if(param.skill.blindResistRate > 0)
			str += "暗闇耐性確率"+param.skill.blindResistRate+"\n";
		if(param.skill.slowResistRate > 0)
			str += "スロー耐性確率"+param.skill.slowResistRate+"\n";
		if (param.skill.skillBanResistRate > 0)
			str += "必殺技封印耐性" + param.skill.skillBanResistRate + "\n";
		if (param.skill.allResistRate > 0)
			str += "全耐性確立" + param.skill.allResistRate + "\n";
			
		return str;
	}
}
