/*
 * Drives the CRI ATOM sound categories and cue sheets from the game's option settings and download
 * data. SetCurrentVolume and its per-group helpers read OptionContext, set the mute flag and then
 * a scaled volume for one public SoundCategory. SetCategoryVolume and SetCategoryMute expand that
 * category into one or more internal categories and apply the value to each one by its ATOM
 * category name. The Load methods resolve .acb/.awb paths under the asset download folder and
 * register cue sheets with CriAtom. SE sheets are reference counted in one static dictionary
 * shared by every caller, so each LoadSECueSheet call pairs with one UnloadSECueSheet call.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;



public class CriAtomWrapper
{
	/// <summary>
	/// Finer categories behind the public SoundCategory, each mapped to an ATOM category name by
	/// GetCategoryName. Bgm must stay the first member (value 0), because CategoryToInternal builds
	/// the BGM entry as a default-filled one-element array.
	/// </summary>
	private enum SoundCategoryInternal
	{
		Bgm,
		Common,
		BattleAttack,
		BattleAttackHit,
		BattleSkill,
		BattleSkillHit,
		BattleMove,
		BattleAvoid,
		BattleGuard,
		Voice
	}

	/// <summary>
	/// Load count per SE cue sheet name, shared by all callers. A sheet is registered on its first
	/// counted load and removed only when its last reference is released.
	/// </summary>
	private static Dictionary<string, int> seCueSheetRefCount = new Dictionary<string, int>();

	/// <summary>
	/// Reapplies mute and volume for all six option groups from the current OptionContext values.
	/// </summary>
	public static void SetCurrentVolume()
	{
		SetCurrentVolume_BGM();
		SetCurrentVolume_SE();
		SetCurrentVolume_BTL_ATTACK();
		SetCurrentVolume_BTL_MOVE();
		SetCurrentVolume_BTL_SKILL();
		SetCurrentVolume_Voice();
	}

	public static void SetCurrentVolume_BGM()
	{
		SetBGMMute(!OptionContext.enableBGM);
		// The option value is scaled into 0..1, multiplied by this group's limit, and rounded half
		// up by adding 0.5 before the int cast. Dividing by VOLUME_MAX again gives a level no
		// higher than RIMIT_VOLUME_BGM / VOLUME_MAX. For example, with VOLUME_MAX 10, limit 8 and
		// volumeBGM 5: 0.5 * 8 + 0.5 = 4.5, cast to 4, so the category gets 0.4.
		float volume = (float)OptionContext.volumeBGM / (float)OptionContext.VOLUME_MAX;
		int num = (int)(volume * (float)OptionContext.RIMIT_VOLUME_BGM + 0.5f);
		SetBGMVolume((float)num / (float)OptionContext.VOLUME_MAX);
	}

	public static void SetCurrentVolume_SE()
	{
		SetSEMute(!OptionContext.enableSE);
		// Uses the same limited, rounded scaling as BGM, with RIMIT_VOLUME_SE as the limit.
		float volume = (float)OptionContext.volumeSE / (float)OptionContext.VOLUME_MAX;
		int num = (int)(volume * (float)OptionContext.RIMIT_VOLUME_SE + 0.5f);
		SetSEVolume((float)num / (float)OptionContext.VOLUME_MAX);
	}

	public static void SetCurrentVolume_BTL_ATTACK()
	{
		SetBTL_ATKMute(!OptionContext.enableBTL_ATTACK);
		float volume = (float)OptionContext.volumeBTL_ATTACK / (float)OptionContext.VOLUME_MAX;
		int num = (int)(volume * (float)OptionContext.RIMIT_VOLUME_BTL_ATTACK + 0.5f);
		SetBTL_ATKVolume((float)num / (float)OptionContext.VOLUME_MAX);
	}

	public static void SetCurrentVolume_BTL_MOVE()
	{
		// Targets SeBattleCommon, so this one setting covers the move, avoid and guard categories.
		SetBTL_MOVMute(!OptionContext.enableBTL_MOVE);
		float volume = (float)OptionContext.volumeBTL_MOVE / (float)OptionContext.VOLUME_MAX;
		int num = (int)(volume * (float)OptionContext.RIMIT_VOLUME_BTL_MOVE + 0.5f);
		SetBTL_MOVVolume((float)num / (float)OptionContext.VOLUME_MAX);
	}

	public static void SetCurrentVolume_BTL_SKILL()
	{
		SetBTL_SKLMute(!OptionContext.enableBTL_SKILL);
		float volume = (float)OptionContext.volumeBTL_SKILL / (float)OptionContext.VOLUME_MAX;
		int num = (int)(volume * (float)OptionContext.RIMIT_VOLUME_BTL_SKILL + 0.5f);
		SetBTL_SKLVolume((float)num / (float)OptionContext.VOLUME_MAX);
	}

	public static void SetCurrentVolume_Voice()
	{
		SetVoiceMute(!OptionContext.enableVoice);
		// Voice has no limit constant, so the option value is only divided by VOLUME_MAX, with no
		// rounding step.
		SetVoiceVolume((float)OptionContext.volumeVoice / (float)OptionContext.VOLUME_MAX);
	}

	public static bool LoadBGMCueSheet(string cueSheetName)
	{
		// Both files are looked up in the download manifest. When an entry exists, its savePath is
		// used; otherwise the asset path itself is used. Either way the result is joined to the
		// asset download folder.
		string filePath = "Assets/Design/Sounds/Bgm/" + cueSheetName + ".acb";
		string fileName = "Assets/Design/Sounds/Bgm/" + cueSheetName + ".awb";
		DownloadData dataFullPath = ABD.GetDataFullPath(filePath);
		DownloadData dataFullPath2 = ABD.GetDataFullPath(fileName);
		string acbFile = Path.Combine(ABD.GetAssetDownloadPath(), (dataFullPath != null) ? dataFullPath.savePath : filePath);
		string awbFile = Path.Combine(ABD.GetAssetDownloadPath(), (dataFullPath2 != null) ? dataFullPath2.savePath : fileName);
		// A sheet already registered under this name is kept, so repeated loads do nothing. The
		// return value reports whether the sheet is registered afterwards, not whether this call
		// added it.
		if (CriAtom.GetCueSheet(cueSheetName) == null)
		{
			CriAtom.AddCueSheet(cueSheetName, acbFile, awbFile, null);
		}
		return CriAtom.GetCueSheet(cueSheetName) != null;
	}

	public static void UnloadBGMCueSheet(string cueSheetName)
	{
		// No reference counting here: one call removes the sheet however many times it was loaded.
		CriAtom.RemoveCueSheet(cueSheetName);
	}

	public static bool LoadSECueSheet(string cueSheetName)
	{
		string filePath = "Assets/Design/Sounds/Se/" + cueSheetName + ".acb";
		string fileName = "Assets/Design/Sounds/Se/" + cueSheetName + ".awb";
		DownloadData dataFullPath = ABD.GetDataFullPath(filePath);
		DownloadData dataFullPath2 = ABD.GetDataFullPath(fileName);
		string acbFile = Path.Combine(ABD.GetAssetDownloadPath(), (dataFullPath != null) ? dataFullPath.savePath : filePath);
		string awbFile = Path.Combine(ABD.GetAssetDownloadPath(), (dataFullPath2 != null) ? dataFullPath2.savePath : fileName);
		// A sheet that is already counted only gains a reference and is not reloaded.
		if (seCueSheetRefCount.ContainsKey(cueSheetName))
		{
			seCueSheetRefCount[cueSheetName]++;
		}
		else if (CriAtom.GetCueSheet(cueSheetName) == null)
		{
			// The count starts only when this call registers the sheet. A sheet already registered
			// by other code stays uncounted, and UnloadSECueSheet then ignores it.
			CriAtom.AddCueSheet(cueSheetName, acbFile, awbFile, null);
			seCueSheetRefCount.Add(cueSheetName, 1);
		}
		return CriAtom.GetCueSheet(cueSheetName) != null;
	}

	public static void UnloadSECueSheet(string cueSheetName)
	{
		// Names never counted by LoadSECueSheet are ignored.
		if (!seCueSheetRefCount.ContainsKey(cueSheetName))
		{
			return;
		}
		// Only the last reference removes the sheet from CriAtom and drops its count entry. For
		// example, after two loads, the first unload takes the count from 2 to 1 and the second
		// removes the sheet.
		if (seCueSheetRefCount[cueSheetName] > 1)
		{
			seCueSheetRefCount[cueSheetName]--;
		}
		else if (CriAtom.GetCueSheet(cueSheetName) != null)
		{
			CriAtom.RemoveCueSheet(cueSheetName);
			seCueSheetRefCount.Remove(cueSheetName);
		}
	}

	public static bool LoadVoiceCueSheet(string cueSheetName)
	{
		string filePath = "Assets/Design/Sounds/Voice/" + cueSheetName + ".acb";
		string fileName = "Assets/Design/Sounds/Voice/" + cueSheetName + ".awb";
		DownloadData dataFullPath = ABD.GetDataFullPath(filePath);
		DownloadData dataFullPath2 = ABD.GetDataFullPath(fileName);
		// Unlike BGM and SE, a voice sheet needs a manifest entry for its .acb, or loading returns
		// false. The .awb can still fall back to its asset path.
		if (dataFullPath == null)
		{
			return false;
		}
		string acbFile = Path.Combine(ABD.GetAssetDownloadPath(), (dataFullPath != null) ? dataFullPath.savePath : filePath);
		string awbFile = Path.Combine(ABD.GetAssetDownloadPath(), (dataFullPath2 != null) ? dataFullPath2.savePath : fileName);
		// Returns true for a sheet that is already registered; otherwise returns whether
		// AddCueSheet produced a sheet.
		if (CriAtom.GetCueSheet(cueSheetName) == null)
		{
			return CriAtom.AddCueSheet(cueSheetName, acbFile, awbFile, null) != null;
		}
		return true;
	}

	public static void UnloadVoiceCueSheet(string cueSheetName)
	{
		CriAtom.RemoveCueSheet(cueSheetName);
	}

	public static void SetSEVolume(float volume)
	{
		SetCategoryVolume(SoundCategory.SeCommon, volume);
	}

	public static void SetBGMVolume(float volume)
	{
		SetCategoryVolume(SoundCategory.Bgm, volume);
	}

	public static void SetBTL_ATKVolume(float volume)
	{
		SetCategoryVolume(SoundCategory.SeBattleAttack, volume);
	}

	public static void SetBTL_MOVVolume(float volume)
	{
		SetCategoryVolume(SoundCategory.SeBattleCommon, volume);
	}

	public static void SetBTL_SKLVolume(float volume)
	{
		SetCategoryVolume(SoundCategory.SeBattleSkill, volume);
	}

	public static void SetVoiceVolume(float volume)
	{
		SetCategoryVolume(SoundCategory.Voice, volume);
	}

	public static void SetSEMute(bool mute)
	{
		SetCategoryMute(SoundCategory.SeCommon, mute);
	}

	public static void SetBGMMute(bool mute)
	{
		SetCategoryMute(SoundCategory.Bgm, mute);
	}

	public static void SetBTL_ATKMute(bool mute)
	{
		SetCategoryMute(SoundCategory.SeBattleAttack, mute);
	}

	public static void SetBTL_MOVMute(bool mute)
	{
		SetCategoryMute(SoundCategory.SeBattleCommon, mute);
	}

	public static void SetBTL_SKLMute(bool mute)
	{
		SetCategoryMute(SoundCategory.SeBattleSkill, mute);
	}

	public static void SetVoiceMute(bool mute)
	{
		SetCategoryMute(SoundCategory.Voice, mute);
	}

	/// <summary>
	/// Applies the same volume to every internal category of the group. For example, SeBattleAttack
	/// sets both SEBattleAttack and SEBattleAttackHit.
	/// </summary>
	public static void SetCategoryVolume(SoundCategory category, float volume)
	{
		SoundCategoryInternal[] array = CategoryToInternal(category);
		SoundCategoryInternal[] array2 = array;
		foreach (SoundCategoryInternal categoryInternal in array2)
		{
			CriAtomExCategory.SetVolume(GetCategoryName(categoryInternal), volume);
		}
	}

	/// <summary>
	/// Mutes or unmutes each internal category of the group, matching how SetCategoryVolume sets
	/// volume.
	/// </summary>
	public static void SetCategoryMute(SoundCategory category, bool mute)
	{
		SoundCategoryInternal[] array = CategoryToInternal(category);
		SoundCategoryInternal[] array2 = array;
		foreach (SoundCategoryInternal categoryInternal in array2)
		{
			CriAtomExCategory.Mute(GetCategoryName(categoryInternal), mute);
		}
	}

	/// <summary>
	/// Maps a public category to the one, two or three internal categories it controls. Categories
	/// not listed here return null.
	/// </summary>
	private static SoundCategoryInternal[] CategoryToInternal(SoundCategory category)
	{
		switch (category)
		{
		case SoundCategory.Bgm:
			// A new one-element enum array holds 0, which is SoundCategoryInternal.Bgm.
			return new SoundCategoryInternal[1];
		case SoundCategory.SeCommon:
			return new SoundCategoryInternal[1] { SoundCategoryInternal.Common };
		case SoundCategory.SeBattleAttack:
			return new SoundCategoryInternal[2]
			{
				SoundCategoryInternal.BattleAttack,
				SoundCategoryInternal.BattleAttackHit
			};
		case SoundCategory.SeBattleSkill:
			return new SoundCategoryInternal[2]
			{
				SoundCategoryInternal.BattleSkill,
				SoundCategoryInternal.BattleSkillHit
			};
		case SoundCategory.SeBattleCommon:
			return new SoundCategoryInternal[3]
			{
				SoundCategoryInternal.BattleMove,
				SoundCategoryInternal.BattleAvoid,
				SoundCategoryInternal.BattleGuard
			};
		case SoundCategory.Voice:
			return new SoundCategoryInternal[1] { SoundCategoryInternal.Voice };
		default:
			return null;
		}
	}

	/// <summary>
	/// The returned strings are the names CriAtomExCategory receives, so they select the ATOM
	/// categories by name. Unlisted values yield an empty string.
	/// </summary>
	private static string GetCategoryName(SoundCategoryInternal categoryInternal)
	{
		switch (categoryInternal)
		{
		case SoundCategoryInternal.Bgm:
			return "BGM";
		case SoundCategoryInternal.Common:
			return "SECommon";
		case SoundCategoryInternal.BattleAttack:
			return "SEBattleAttack";
		case SoundCategoryInternal.BattleAttackHit:
			return "SEBattleAttackHit";
		case SoundCategoryInternal.BattleSkill:
			return "SEBattleSkill";
		case SoundCategoryInternal.BattleSkillHit:
			return "SEBattleSkillHit";
		case SoundCategoryInternal.BattleMove:
			return "SEBattleMove";
		case SoundCategoryInternal.BattleAvoid:
			return "SEBattleAvoid";
		case SoundCategoryInternal.BattleGuard:
			return "SEBattleGuard";
		case SoundCategoryInternal.Voice:
			return "Voice";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Lists the eight internal SE categories, which is every member except Bgm and Voice.
	/// </summary>
	private static SoundCategoryInternal[] GetSeCategoryInternal()
	{
		return new SoundCategoryInternal[8]
		{
			SoundCategoryInternal.Common,
			SoundCategoryInternal.BattleAttack,
			SoundCategoryInternal.BattleAttackHit,
			SoundCategoryInternal.BattleSkill,
			SoundCategoryInternal.BattleSkillHit,
			SoundCategoryInternal.BattleMove,
			SoundCategoryInternal.BattleAvoid,
			SoundCategoryInternal.BattleGuard
		};
	}
}
