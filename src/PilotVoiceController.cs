/*
 * Runs a voice sample button for a unit, a pilot chip or a captain. InitUnit and InitCaptain first
 * call Reset, which hides the button and unloads any voice already loaded; they then choose the
 * voice source and start a CommonAssetManager download of its cue sheet. LoadStart is handed to
 * the download as onFinish. It loads the cues into VoiceManager, filters and orders the cue names,
 * and shows the button and marks the load finished only if some names remain. Each click stops the
 * current voice and plays the next name, wrapping around. load_status gates clicks, and voiceType
 * selects the VoiceManager calls used to load, play and unload.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PilotVoiceController : MonoBehaviour
{
    [SerializeField]
    UIEventListener m_btn_voice;

    #region 内部型

    /// <summary>
    /// Tracks the cue sheet's progress. Reset leaves INIT_WAIT, DownLoadVoice sets
    /// DOWNLOAD_STARTED, and LoadStart sets LOAD_STARTED, then LOAD_FINISHED only if at least one
    /// name remains. UnloadVoiceIfLoaded sets UNLOADED.
    /// </summary>
    enum ASSET_STATUS : int
    {
        INIT_WAIT   = 0,
        DOWNLOAD_STARTED  = 1,
        LOAD_STARTED  = 2,
        LOAD_FINISHED = 3,
        UNLOADED = 4,
    }
    enum VOICE_TYPE :int
    {
        NONE =0,
        UNIT =1,
        PILOT_CHIP = 2,
        CAPTAIN = 3,
    }

    /// <summary>
    /// Sort key parsed from a cue name split on '_' into skill, unit id, skill id and an optional
    /// frame index. A part that fails to parse stays 0, since int.TryParse writes 0 on failure, and
    /// a missing frame index is 0.
    /// </summary>
    class SkillNameInfos
    {
        public string allName;
        public int unitID;
        public int skillID;
        public int frameIndex;

        public SkillNameInfos(string allName, string unitID, string skillID, string frameIndex = null)
        {
            this.allName = allName;
            if (int.TryParse(unitID, out this.unitID) == false)
            {
            }
            if (int.TryParse(skillID, out this.skillID) == false)
            {
            }
            if (string.IsNullOrEmpty(frameIndex) == false)
            {
                if (int.TryParse(frameIndex, out this.frameIndex) == false)
                {
                }
            }
            else
            {
                this.frameIndex = 0;
            }
        }
    }
    /// <summary>
    /// Sort key for cue names of the form mind_&lt;unit id&gt;; an id that does not parse gives 0.
    /// </summary>
    class MindNameInfos
    {
        public string allName;
        public int unitID;

        public MindNameInfos(string allName, string unitID)
        {
            this.allName = allName;
            if (int.TryParse(unitID, out this.unitID) == false)
            {
            }
        }
    }
    #endregion

    #region member

    CommonAssetManager m_downloadManager = null;

    List<string> voiceNameList = new List<string>();

    //パイロットチップID
    int m_pilot_chip_id = 0;
    //ユニットidもしくはキャプテンID
    int baseID = 0;

    /// <summary>
    /// Omega skill ids of the current pilot chip or unit; AddVoiceList leaves out mind cues that
    /// carry one of these ids.
    /// </summary>
    List<int> omegaMindList = new List<int>();

    ASSET_STATUS load_status = ASSET_STATUS.INIT_WAIT;
    VOICE_TYPE voiceType = VOICE_TYPE.NONE;
    /// <summary>
    /// Index of the next name to play in voiceNameList, used for unit and pilot chip voices.
    /// </summary>
    int playIndex = 0;

    #endregion

    void Awake()
    {
        if (m_btn_voice != null)
        {
            // Set in Awake so button clicks reach this controller without setup by the caller.
            m_btn_voice.onClick = OnVoiceBtnClick_cb;
        }
    }
    void OnDestroy()
    {
        UnloadVoiceIfLoaded();
    }

    public void InitUnit(int pilotChipBid, int unit_bid)
    {
        SSvPilotChipBaseData pChipBase = DataContext.GetPilotChipBaseData(pilotChipBid, true);
        InitUnit(pChipBase, unit_bid);
    }
    /// <summary>
    /// A null pilotChipBase, or one with pilot_chip_id 0, leaves m_pilot_chip_id at 0, so LoadVoice
    /// falls back to the unit voice.
    /// </summary>
    public void InitUnit(SSvPilotChipBaseData pilotChipBase, int unit_bid)
    {
        Reset();

        if (pilotChipBase != null)
        {
            m_pilot_chip_id = pilotChipBase.pilot_chip_id;
        }
        baseID = unit_bid;
        LoadVoice(pilotChipBase,baseID);
    }
    public void InitCaptain(int capBid)
    {
        SSvCaptainBaseData captainData = DataContext.GetCaptainBaseData(capBid, true);
        InitCaptain(captainData);
    }
    public void InitCaptain(SSvCaptainBaseData captainBase)
    {
        Reset();

        // The captain's id goes into baseID, which the captain play and unload calls then use.
        baseID = captainBase.id;
        LoadCaptainVoice(captainBase);
    }

    public void OnVoiceBtnClick_cb(GameObject btn)
    {
        // Clicks are ignored before loading finishes and after a load that found no names.
        if(load_status != ASSET_STATUS.LOAD_FINISHED)
        {
            return;
        }
        VoiceManager.Stop();
        switch (voiceType)
        {
            case VOICE_TYPE.UNIT:
                VoiceManager.PlayUnitVoice(baseID, voiceNameList[playIndex]);
                // Advances and wraps around; for example, with 3 names playIndex goes 0, 1, 2, 0.
                playIndex = ++playIndex % voiceNameList.Count;
                break;
            case VOICE_TYPE.PILOT_CHIP:
                VoiceManager.PlayPilotVoice(m_pilot_chip_id, voiceNameList[playIndex]);
                playIndex = ++playIndex % voiceNameList.Count;
                break;
            case VOICE_TYPE.CAPTAIN:
                // Captain playback always passes 0 and never reads voiceNameList or playIndex.
                VoiceManager.PlayCaptainVoice(baseID, 0);
                break;
        }
    }

    #region Voice_Load

    //データ取得
    void LoadVoice(SSvPilotChipBaseData pChipBase,int unitBid)
    {
        List<string> downLoadAssets = new List<string>();

        // A pilot chip voice takes precedence over a unit voice. If neither id is above zero,
        // voiceType stays NONE, nothing is downloaded and the button stays hidden.
        if (pChipBase != null && pChipBase.pilot_chip_id > 0)
        {
            downLoadAssets.Add(AssetPathUtil.PilotChipIDToCueSheetPath(pChipBase.pilot_chip_id));
            AddOmegaList(pChipBase.m_skill_id1_omega);
            AddOmegaList(pChipBase.m_skill_id2_omega);
            AddOmegaList(pChipBase.m_skill_id3_omega);
            voiceType = VOICE_TYPE.PILOT_CHIP;
        }
        else if (unitBid > 0)
        {
            downLoadAssets.Add(AssetPathUtil.UnitIDToCueSheetPath(unitBid));
            SSvUnitBaseData unitData = DataContext.GetUnitBaseData(unitBid, false);
            AddOmegaList(unitData.skl_m1_omega);
            AddOmegaList(unitData.skl_m2_omega);
            AddOmegaList(unitData.skl_m3_omega);
            voiceType = VOICE_TYPE.UNIT;
        }

        if(voiceType != VOICE_TYPE.NONE)
        {
            DownLoadVoice(downLoadAssets, LoadStart);
        }
    }

    void LoadCaptainVoice(SSvCaptainBaseData capBaseData)
    {
        List<string> downLoadAssets = new List<string>();

        if(capBaseData.id > 0)
        {
            downLoadAssets.Add(AssetPathUtil.CaptainIDToCueSheetPath(capBaseData.id));
            voiceType = VOICE_TYPE.CAPTAIN;
        }

        if(voiceType != VOICE_TYPE.NONE)
        {
            DownLoadVoice(downLoadAssets, LoadStart);
        }
    }

    void DownLoadVoice(List<string> downAsset, Action onFinish)
    {
        load_status = ASSET_STATUS.DOWNLOAD_STARTED;

        // Each call creates a new manager, replacing the reference to any earlier one.
        m_downloadManager = new CommonAssetManager(downAsset, true);
        m_downloadManager.DownloadStart(onFinish);
    }

    //ボイスロード
    void LoadStart()
    {
        load_status = ASSET_STATUS.LOAD_STARTED;

        // The names are rebuilt from scratch each time from the lists VoiceManager returns.
        voiceNameList.Clear();
        switch (voiceType)
        {
            case VOICE_TYPE.PILOT_CHIP:
                if (VoiceManager.LoadPilotVoice(m_pilot_chip_id))
                {
                    List<string> names = VoiceManager.GetCueNameListPilot(m_pilot_chip_id);
                    AddVoiceList(names);
                }
                break;
            case VOICE_TYPE.UNIT:
                if (VoiceManager.LoadUnitVoice(baseID))
                {
                    List<string> names = VoiceManager.GetCueNameListUnit(baseID);
                    AddVoiceList(names);
                }
                break;
            case VOICE_TYPE.CAPTAIN:
                if (VoiceManager.LoadCaptainVoice(baseID))
                {
                    // Captain names are added unfiltered, while pilot chip and unit names go
                    // through AddVoiceList.
                    voiceNameList.AddRange(VoiceManager.GetCueNameListCaptain(baseID));
                }
                break;
        }

        //キャプテンアビリティ以外のソート処理
        if (voiceType != VOICE_TYPE.CAPTAIN)
        {
            // Names are split into skill, mind and other groups, and each group is sorted. The
            // groups are then rejoined in that order, so skill cues play before mind cues.
            List<SkillNameInfos> skillList = new List<SkillNameInfos>();
            List<MindNameInfos> mindList = new List<MindNameInfos>();
            List<string> other = new List<string>();
            foreach (string name in voiceNameList)
            {
                string[] strArr = name.Split('_');
                if (strArr[0].Equals("skill"))
                {
                    // A skill name with fewer than three parts, such as skill_100, has no skill id
                    // and is dropped from the list here.
                    if (strArr.Length < 3) continue;
                    string frameStr = null;
                    if (strArr.Length > 3)
                    {
                        frameStr = strArr[3];
                    }
                    skillList.Add(new SkillNameInfos(name, strArr[1], strArr[2], frameStr));
                }
                else if (strArr[0].Equals("mind"))
                {
                    if (strArr.Length < 2) continue;
                    mindList.Add(new MindNameInfos(name, strArr[1]));
                }
                else
                {
                    other.Add(name);
                }
            }
            // Orders by unit id, then skill id, then frame index, all ascending. For example,
            // skill_200_3, skill_100_5_2 and skill_100_5_1 become skill_100_5_1, skill_100_5_2,
            // skill_200_3. List.Sort is not stable, so entries with equal keys may change order.
            skillList.Sort((x, y) =>
            {
                if (x.unitID != y.unitID)
                {
                    return (x.unitID > y.unitID) ? 1 : -1;
                }
                if (x.skillID != y.skillID)
                {
                    return (x.skillID > y.skillID) ? 1 : -1;
                }
                if (x.frameIndex != y.frameIndex)
                {
                    return (x.frameIndex > y.frameIndex) ? 1 : -1;
                }
                return 0;
            });

            mindList.Sort((x, y) =>
            {
                if (x.unitID > y.unitID) return 1;
                else if (x.unitID < y.unitID) return -1;
                else return 0;
            });

            voiceNameList.Clear();

            foreach (var d in skillList)
            {
                voiceNameList.Add(d.allName);
            }
            foreach (var m in mindList)
            {
                voiceNameList.Add(m.allName);
            }
            voiceNameList.AddRange(other);
        }
        else 
        {
            // Captain names are put in descending string order.
            voiceNameList = voiceNameList.OrderByDescending((val) => val).ToList();
        }

        // With no names, the status goes back to INIT_WAIT, so clicks stay ignored and the button
        // stays hidden after Reset hid it.
        if (voiceNameList.Count > 0)
        {
            m_btn_voice.gameObject.SetActive(true);
            load_status = ASSET_STATUS.LOAD_FINISHED;
        }
        else
        {
            load_status = ASSET_STATUS.INIT_WAIT;
        }
    }

    /// <summary>
    /// Copies only mind and skill cue names into voiceNameList; names with any other first part are
    /// dropped.
    /// </summary>
    void AddVoiceList(List<string> voiceList)
    {
        foreach (var voice in voiceList)
        {
            var splitVoice = voice.Split('_');
            if (splitVoice.Length == 0) continue;
            if (splitVoice[0].Equals("mind"))
            {
                if (splitVoice.Length < 2) continue;
                int omegaID = 0;
                // A mind cue is kept only if its id parses and is not one of the omega skill ids.
                if (int.TryParse(splitVoice[1], out omegaID))
                {
                    if (omegaMindList.Contains(omegaID) == false)
                    {
                        voiceNameList.Add(voice);
                    }
                }
            }
            else if (splitVoice[0].Equals("skill"))
            {
                if (splitVoice.Length < 2) continue;
                // When both a pilot chip id and a unit id are set, only skill cues whose unit part
                // equals baseID are kept; for example, skill_300_2 is kept for unit 300 and
                // dropped for 301. Otherwise every skill cue with at least two parts is kept.
                if (m_pilot_chip_id > 0 && baseID > 0)
                {
                    int unitID = 0;
                    if (int.TryParse(splitVoice[1], out unitID))
                    {
                        if (unitID == baseID)
                        {
                            voiceNameList.Add(voice);
                        }
                    }
                }
                else
                {
                    voiceNameList.Add(voice);
                }
            }
        }
    }

    void AddOmegaList(int omegaID)
    {
        // Zero or negative ids mean there is no omega skill, so they are skipped.
        if (omegaID <= 0) return;
        omegaMindList.Add(omegaID);
    }

    #endregion

    /// <summary>
    /// Stops playback and unloads the cue sheet that matches voiceType, using the ids that are
    /// still set, which is why Reset calls this before clearing them. Afterwards the type is NONE
    /// and the status is UNLOADED.
    /// </summary>
    void UnloadVoiceIfLoaded()
    {
        VoiceManager.Stop();
        if (voiceType == VOICE_TYPE.PILOT_CHIP)
        {
            if (m_pilot_chip_id > 0)
            {
                VoiceManager.UnloadPilotVoice(m_pilot_chip_id);
            }
        }
        else if (voiceType == VOICE_TYPE.UNIT)
        {
            VoiceManager.UnloadUnitVoice(baseID);
        }
        else if (voiceType == VOICE_TYPE.CAPTAIN)
        {
            VoiceManager.UnloadCaptainVoice(baseID);
        }
        voiceType = VOICE_TYPE.NONE;
        load_status = ASSET_STATUS.UNLOADED;
        omegaMindList.Clear();
        voiceNameList.Clear();
    }

    /// <summary>
    /// Returns the controller to its starting state before a new Init call. The INIT_WAIT
    /// assignment overrides the UNLOADED status set by UnloadVoiceIfLoaded.
    /// </summary>
    void Reset()
    {
        if (m_btn_voice != null)
        {
            m_btn_voice.gameObject.SetActive(false);
        }

        UnloadVoiceIfLoaded();
        load_status = ASSET_STATUS.INIT_WAIT;
        voiceType = VOICE_TYPE.NONE;
        m_pilot_chip_id = 0;
        baseID = 0;
        playIndex = 0;
    }
}
