/*
 * Plays one background track at a time through CRI Atom. A scene name, a track name or an enum
 * value all funnel into StartByType, which ends the current track, loads its cue sheet, then
 * instantiates and plays that track's prefab. Three static fields are shared state: the current
 * type, the previous type, and a dictionary of live track objects that ChangeBGM prunes down to
 * the requested track. Event tracks (BGM_E01 to BGM_E10) are handed to EventBGM: scene changes
 * defer to it while one plays, and starting any other type clears it first.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgmManager {

    /// <summary>
    /// Changes only after Load and ChangeBGM both succeed, or is reset to NONE by EndCurrentBGM, so
    /// a failed start leaves it at NONE.
    /// </summary>
    private static BGMType currentBGMType = BGMType.NONE;
    static BGMType lastBGMType = BGMType.NONE;//現在のBGMを終了させて、再度そのBGMに戻る場合に使います。
    /// <summary>
    /// Holds the live prefab for each type. ChangeBGM destroys every entry except the requested
    /// type, and EndBGM destroys and removes the entry for the track it ends.
    /// </summary>
    static Dictionary<BGMType, GameObject> loadedBGMDictionary = new Dictionary<BGMType, GameObject>();


	/// <summary>
	/// 現在再生中のBGMの種類を取得します
	/// </summary>
	public static BGMType CurrentBGM
	{
		get
		{
			return currentBGMType;
		}
	}

    //シーン変わった時にBGMつける
    public static void StartOnSceneChange(string sceneName)
    {

        BGMType startType = BGMType.NONE;

        // Checked before the scene switch so that a playing event track keeps control of scene
        // changes and EventBGM decides what plays next.
        if (IsEventBGM())
        {
            // イベントBGMが再生済み　StartOnSceneChange内から再生開始、アンロード処理を行う
            EventBGM.StartOnSceneChange(sceneName);
            return;
        }
        switch (sceneName)
        {
            case "title": startType = BGMType.BGM_T01; break;
            case "my_page":
            case "gasha_menu": startType = BGMType.BGM_M01; break;
            case "mission_selection": startType = BGMType.BGM_M01; break;
            case "pvp_menu": startType = BGMType.BGM_A01; break;
            // Domination picks its track by battle mode: ARENA gives BGM_D02, and any other mode
            // gives BGM_D03.
            case "domination_challenge": startType = (DominationMain.BattleMode == DominationDatamodel.BATTLE_MODE.ARENA) ?  BGMType.BGM_D02 : BGMType.BGM_D03; break;
        }

        // Scenes not listed keep startType at NONE and skip StartByType, so the current track
        // keeps playing instead of being stopped.
        if(startType != BGMType.NONE)
        {
            StartByType(startType);
        }
    }

    //名前でBGMつける ex)story:BGM_S01->StartByName("BGM_S01");
    public static void StartByName(string bgmName)
    {
        BGMType startType = BGMType.NONE;
        // Each accepted string maps to the enum member of the same name. Any other string hits
        // default and returns without touching the current track.
        switch (bgmName)
        {
            case "BGM_T01": startType = BGMType.BGM_T01; break;
            case "BGM_M01": startType = BGMType.BGM_M01; break;
            case "BGM_B01": startType = BGMType.BGM_B01; break;
            case "BGM_B02": startType = BGMType.BGM_B02; break;
            case "BGM_B03": startType = BGMType.BGM_B03; break;
            case "BGM_B04": startType = BGMType.BGM_B04; break;
            case "BGM_B05": startType = BGMType.BGM_B05; break;
            case "BGM_B06": startType = BGMType.BGM_B06; break;
            case "BGM_B07": startType = BGMType.BGM_B07; break;
            case "BGM_B08": startType = BGMType.BGM_B08; break;
            case "BGM_B09": startType = BGMType.BGM_B09; break;
            case "BGM_B10": startType = BGMType.BGM_B10; break;
            case "BGM_S01": startType = BGMType.BGM_S01; break;
            case "BGM_S02": startType = BGMType.BGM_S02; break;
            case "BGM_S03": startType = BGMType.BGM_S03; break;
            case "BGM_S04": startType = BGMType.BGM_S04; break;
            case "BGM_S05": startType = BGMType.BGM_S05; break;
            case "BGM_S06": startType = BGMType.BGM_S06; break;
            case "BGM_S07": startType = BGMType.BGM_S07; break;
            case "BGM_S08": startType = BGMType.BGM_S08; break;
            case "BGM_S09": startType = BGMType.BGM_S09; break;
            case "BGM_S10": startType = BGMType.BGM_S10; break;
            case "BGM_A01": startType = BGMType.BGM_A01; break;
            case "BGM_A02": startType = BGMType.BGM_A02; break;
            case "BGM_C01": startType = BGMType.BGM_C01; break;
            case "BGM_C02": startType = BGMType.BGM_C02; break;
            case "BGM_E01": startType = BGMType.BGM_E01; break;
            case "BGM_E02": startType = BGMType.BGM_E02; break;
            case "BGM_E03": startType = BGMType.BGM_E03; break;
            case "BGM_E04": startType = BGMType.BGM_E04; break;
            case "BGM_E05": startType = BGMType.BGM_E05; break;
            case "BGM_E06": startType = BGMType.BGM_E06; break;
            case "BGM_E07": startType = BGMType.BGM_E07; break;
            case "BGM_E08": startType = BGMType.BGM_E08; break;
            case "BGM_E09": startType = BGMType.BGM_E09; break;
            case "BGM_E10": startType = BGMType.BGM_E10; break;
            case "BGM_V01": startType = BGMType.BGM_V01; break;
            case "BGM_V02": startType = BGMType.BGM_V02; break;
            case "BGM_D01": startType = BGMType.BGM_D01; break;
            case "BGM_D02": startType = BGMType.BGM_D02; break;
            case "BGM_D03": startType = BGMType.BGM_D03; break;
            case "BGM_F01": startType = BGMType.BGM_F01; break;
            default:
                return;
        }
        StartByType(startType);
    }

    //BGMTypeでBGMをつける
    public static void StartByType(BGMType startType)
    {
		// IsEventBGM treats NONE as "check the current track", so StartByType(NONE) while an event
		// track plays does not clear the event state.
		if (!IsEventBGM(startType))
		{
			// BGM_E##以外の再生では常にクリアしておく
			EventBGM.ClearEventBGM();
		}
		
		// Runs before the same-type check, so it happens even when the requested track is already
		// playing.
		EventBGM.UpdateCurrentBattleSE();
		
		// Asking for the type already playing does nothing, so the track does not restart when two
		// scenes share it.
		if (startType == currentBGMType)
        {
            return;
        }
        // Ending first is what makes NONE act as "stop": the track is torn down, and the condition
        // below fails on its first test.
        EndCurrentBGM();
        // Short-circuit order matters here. ChangeBGM runs only after the cue sheet has loaded,
        // and the state fields change only when both calls return true.
        if (startType != BGMType.NONE && Load(startType) && ChangeBGM(startType))
        {
            lastBGMType = CurrentBGM;
            currentBGMType = startType;
        }
    }

    //現在のBGMをつけるのをやめます
    public static void EndCurrentBGM()
    {
        Unload(currentBGMType);
        EndBGM(currentBGMType);
        // lastBGMType receives the type being ended, even when that type is NONE.
        lastBGMType = CurrentBGM;
        currentBGMType = BGMType.NONE;
    }

    static bool Load(BGMType loadBGMType)
    {
		// Reporting false when the CRI runtime is not up makes StartByType record no track.
		if (!CriWareInitializer.IsInitialized()) { return false; }
		return CriAtomWrapper.LoadBGMCueSheet(loadBGMType.CueSheetName());
    }


    static void Unload(BGMType unloadBGMType)
    {
		if (!CriWareInitializer.IsInitialized()) { return; }
		CriAtomWrapper.UnloadBGMCueSheet(unloadBGMType.CueSheetName());
    }

    static bool ChangeBGM(BGMType changeBGMType)
    {
        Debug.LogWarning("PLAY BGM = " + changeBGMType);
        if (!CriWareInitializer.IsInitialized()) { return false; } 
        // Keys are gathered first and removed after the loop, because removing from a Dictionary
        // while enumerating its Keys throws InvalidOperationException.
        var REMOVEList = new List<BGMType>();
        foreach(var bgmType in loadedBGMDictionary.Keys)
        {
            if(bgmType == changeBGMType)
            {
                continue;
            }
            var bgmObject= loadedBGMDictionary[bgmType];
            GameObject.Destroy(bgmObject);
            REMOVEList.Add(bgmType);
        }
        foreach(var removeBGMType in REMOVEList)
        {
            loadedBGMDictionary.Remove(removeBGMType);
        }

        // The method returns true only when a new object is instantiated. If the type is already
        // in the dictionary, or the prefab fails to load, it returns false.
        if (!loadedBGMDictionary.ContainsKey(changeBGMType))
        {
            var bgmObj = ResourceLoader.Instantiate(changeBGMType.PrefabPath()) as GameObject;
            if (bgmObj != null)
            {
                // Places the object under the "cri" child of the StaticManager singleton. If that
                // child is missing, Find returns null and the object sits at the scene root.
                bgmObj.transform.parent = SingletonBase<StaticManager>.Instance.transform.Find("cri");
				loadedBGMDictionary[changeBGMType] = bgmObj;
				
				// A source that is already playing right after instantiation is left alone, so it
				// is not started twice.
				if(bgmObj.GetComponent<CriAtomSource>().status == CriAtomSource.Status.Playing) {
					return true;
				}
				
				bgmObj.GetComponent<CriAtomSource>().Play();
                return true;
            }
        }
        return false;
    }

    static void EndBGM(BGMType endBGMType)
    {
		if (!CriWareInitializer.IsInitialized())
		{ 
			return;
		}
		
		// Types with no live object, including NONE, are skipped, so ending the same type twice
		// has no effect.
		if(loadedBGMDictionary.ContainsKey(endBGMType))
        {
            var bgmObj = loadedBGMDictionary[endBGMType];
            GameObject.Destroy(bgmObj);
            loadedBGMDictionary.Remove(endBGMType);
        }
    }

    //現在のBGMがイベントBGMか返す
    public static bool IsEventBGM(BGMType bgmtype = BGMType.NONE)
    {
        // NONE is the default and means "check the current track". NONE itself can never be
        // tested, and a current track of NONE returns false.
        if (BGMType.NONE == bgmtype) {
            bgmtype = currentBGMType;
        }
		
        // Only the ten members BGM_E01 to BGM_E10 count as event tracks.
        switch (bgmtype)
        {
            case BGMType.BGM_E01:
            case BGMType.BGM_E02:
            case BGMType.BGM_E03:
            case BGMType.BGM_E04:
            case BGMType.BGM_E05:
            case BGMType.BGM_E06:
            case BGMType.BGM_E07:
            case BGMType.BGM_E08:
            case BGMType.BGM_E09:
            case BGMType.BGM_E10:
                return true;
        }
        return false;
    }
}
