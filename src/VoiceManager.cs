/*
 * Plays character voice cues through a single audio source and reference-counts the loaded cue
 * sheets. Initialize creates the source once. Each Load of a sheet increments its count, and the
 * first successful load also caches the sheet's cue names, which Play checks before playing.
 * Unload decrements the count and releases the sheet when the last reference goes, while UnloadAll
 * and AllFinalize release every sheet regardless of counts. The Pilot, Story, Unit and Captain
 * wrappers only map an ID or name to a cue sheet name before calling the generic methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoiceManager {
	private static bool initialized = false;
	private static CriAtomSource source = null;
	/// <summary>
	/// Maps a cue sheet name to its outstanding Load calls; two Loads and one Unload, for example,
	/// leave 1 and keep the sheet loaded.
	/// </summary>
	private static Dictionary<string, int> loadedCueSheet = new Dictionary<string, int>();
	/// <summary>
	/// Cue names cached per loaded sheet; Play accepts only names in this list.
	/// </summary>
	private static Dictionary<string, List<string>> loadedCueList = new Dictionary<string, List<string>>();

	public static void Initialize() {
		if (initialized) {
			return;
		}

		// ボイス用のソースを用意する
		GameObject voiceSource = new GameObject("VOICE_SOURCE");
        // The source goes under the "cri" child of the StaticManager instance when one exists,
        // otherwise under an object found by that name.
        if (SingletonBase<StaticManager>.Instance != null)
        {
		    voiceSource.SetParent(SingletonBase<StaticManager>.Instance.transform.Find("cri"));
        }
        else
        {
            GameObject cri = GameObject.Find("cri");
		    voiceSource.SetParent(cri != null ? cri.transform : null);
        }
		source = voiceSource.AddComponentOnce<CriAtomSource>();

		loadedCueSheet.Clear();
		loadedCueList.Clear();
		// Counts start fresh here, and the flag blocks repeated calls until AllFinalize resets it.
		initialized = true;
	}

	public static void AllFinalize() {
		if (source != null) {
			source.Stop();
			Object.Destroy(source.gameObject);
			source = null;
		}

		UnloadAll();

		// Resetting the flag lets a later Initialize build a new source.
		initialized = false;
	}

	public static bool LoadPilotVoice(int pilotChipID) {
		return Load(AssetPathUtil.PilotChipIDToCueSheetName(pilotChipID));
	}

	public static bool LoadStoryVoice(string charaName) {
		return Load(AssetPathUtil.StoryVoiceCueSheetName(charaName));
	}

	public static bool LoadUnitVoice(int unitBid) {
		return Load(AssetPathUtil.UnitIDToCueSheetName(unitBid));
	}

	public static bool LoadCaptainVoice(int capBid) {
		return Load(AssetPathUtil.CaptainIDToCueSheetName(capBid));
	}

	public static bool Load(string cueSheetName) {
		if (loadedCueSheet.ContainsKey(cueSheetName)) {
			loadedCueSheet[cueSheetName] += 1;
			return true;
		}

		if (CriAtomWrapper.LoadVoiceCueSheet(cueSheetName)) {
			loadedCueSheet.Add(cueSheetName, 1);
			// Cue names are captured once, on the first load, and reused by later Play checks.
			loadedCueList.Add(cueSheetName, GetCueNameListInternal(cueSheetName));
			return true;
		}

		return false;
	}

	public static List<string> GetCueNameListPilot(int pilotChipID) {
		return GetCueNameList(AssetPathUtil.PilotChipIDToCueSheetName(pilotChipID));
	}

	public static List<string> GetCueNameListUnit(int unitBid) {
		return GetCueNameList(AssetPathUtil.UnitIDToCueSheetName(unitBid));
	}

	public static List<string> GetCueNameListCaptain(int capBid) {
		return GetCueNameList(AssetPathUtil.CaptainIDToCueSheetName(capBid));
	}

	public static List<string> GetCueNameList(string cueSheetName) {
		if (loadedCueList.ContainsKey(cueSheetName)) {
			// Returns the cached list itself, so changes to it affect later Play checks; sheets
			// not loaded get a freshly built list, which is empty when CriAtom does not know the
			// sheet.
			return loadedCueList[cueSheetName];
		}
		return GetCueNameListInternal(cueSheetName);
	}

	public static List<string> GetCueNameListInternal(string cueSheetName) {
		List<string> list = new List<string>();

		CriAtomCueSheet acbObj = CriAtom.GetCueSheet(cueSheetName);
		if (acbObj != null) {
			CriAtomEx.CueInfo[] infoList = acbObj.acb.GetCueInfoList();
			if (infoList != null) {
				// Unnamed cues are skipped, so the list can end up shorter than its capacity.
				list.Capacity = infoList.Length;
				foreach (CriAtomEx.CueInfo info in infoList) {
					if (!info.name.IsNullOrEmpty()) {
						list.Add(info.name);
					}
				}
			}
		}

		return list;
	}

	public static void UnloadPilotVoice(int pilotChipID) {
		Unload(AssetPathUtil.PilotChipIDToCueSheetName(pilotChipID));
	}

	public static void UnloadStoryVoice(string charaName) {
		Unload(AssetPathUtil.StoryVoiceCueSheetName(charaName));
	}

	public static void UnloadUnitVoice(int unitBid) {
		Unload(AssetPathUtil.UnitIDToCueSheetName(unitBid));
	}

	public static void UnloadCaptainVoice(int capBid) {
		Unload(AssetPathUtil.CaptainIDToCueSheetName(capBid));
	}

	public static void Unload(string cueSheetName) {
		if (loadedCueSheet.ContainsKey(cueSheetName)) {
			// Counts above 1 only decrement; a count of 1 releases the sheet and its cue list.
			// Names never loaded are ignored.
			if (loadedCueSheet[cueSheetName] > 1) {
				loadedCueSheet[cueSheetName] -= 1;
			}
			else {
				CriAtomWrapper.UnloadVoiceCueSheet(cueSheetName);
				loadedCueSheet.Remove(cueSheetName);
				loadedCueList.Remove(cueSheetName);
			}
		}
	}

	public static void UnloadAll() {
		foreach (string key in loadedCueSheet.Keys) {
			CriAtomWrapper.UnloadVoiceCueSheet(key);
		}
		loadedCueSheet.Clear();
		loadedCueList.Clear();
	}

	public static bool PlayPilotVoice(int pilotChipID, string voiceName) {
		return Play(AssetPathUtil.PilotChipIDToCueSheetName(pilotChipID), voiceName);
	}

	public static bool PlayStoryVoice(string charaName, string voiceName) {
		return Play(AssetPathUtil.StoryVoiceCueSheetName(charaName), voiceName);
	}

	public static bool PlayUnitVoice(int unitID, string voiceName) {
		return Play(AssetPathUtil.UnitIDToCueSheetName(unitID), voiceName);
	}

	public static bool PlayCaptainVoice(int capID, int index = 0) {
		// index must be within the list's count; it picks a cue by its position in the captain's
		// sheet.
		List<string> voiceList = GetCueNameListCaptain(capID);
		if (voiceList == null || voiceList.Count == 0) {
			return false;
		}

		return Play(AssetPathUtil.CaptainIDToCueSheetName(capID), voiceList[index]);
	}

	public static bool Play(string cueSheetName, string voiceName) {
		// Fails without an initialized source, or for a sheet not loaded through Load.
		if ((!initialized) ||(source == null) || (!loadedCueSheet.ContainsKey(cueSheetName))) {
			return false;
		}

		if (!loadedCueList.ContainsKey(cueSheetName) || !loadedCueList[cueSheetName].Contains(voiceName)) {
			return false;
		}

		// The single source is reconfigured on each call and is always non-looping.
		source.cueSheet = cueSheetName;
		source.cueName = voiceName;
		source.loop = false;
		source.Play();

		return true;
	}

	public static void Stop() {
		if ((initialized) && (source != null)) {
			source.Stop();
		}
	}
}
