/*
 * Plays sound effects through CRI by cycling over a fixed pool of twelve CriAtomSource channels,
 * each on its own GameObject. Each category (common, story, battle, mind, multi and per-character)
 * pairs a parsed SEDefineData table with a cue sheet; the table maps an SE name to the cue index
 * that is played. Initialize must run first: it loads the common and story tables and sheets and
 * builds the channel pool. Every play and stop call returns or does nothing until that has
 * happened. Battle, multi and character data are loaded and unloaded around their own scenes.
 * AllFinalize tears everything down so that Initialize can run again.
 */
using System;
using System.Collections.Generic;
using Battle.Sound;
using Multi.Sound;

/// <summary>SE管理クラス</summary>
public partial class SeManager
{
    /// <summary>無効なチャンネルインデックス</summary>
    public const int InvalidChannelIndex = -1;

    /// <summary>無効なCueインデックス</summary>
    public const int InvalidCueIndex = -1;

    /// <summary>SE再生チャンネル数</summary>
    public const int MAX_SE_CHANNEL = 12;

    /// <summary>再生するCRIアトムソースリスト</summary>
    private static CriAtomSource[] criAtomSources = null;

    /// <summary>次に再生するCRIアトムソースのインデックス</summary>
    private static int cueSourceIndex = 0;

    /// <summary>初期化済みか</summary>
    private static bool initialized = false;

    /// <summary>SEエンジン内部でのカテゴリ. SEの共通定義ファイル参照.</summary>
    private enum SECategoryInternal
    {
        /// <summary>共通</summary>
        Common = 0,

        /// <summary>攻撃</summary>
        BattleAttack = 1,

        /// <summary>攻撃ヒット時</summary>
        BattleAttackHit = 2,

        /// <summary>スキル</summary>
        BattleSkill = 3,

        /// <summary>スキルヒット</summary>
        BattleSkillHit = 4,

        /// <summary>移動</summary>
        BattleMove = 5,

        /// <summary>回避</summary>
        BattleAvoid = 6,

        /// <summary>ガード</summary>
        BattleGuard = 7
    }
}

/// <summary>SE管理クラス</summary>
public partial class SeManager
{
    /// <summary>定義(共通)</summary>
    private static SEDefineData defineCommon = new SEDefineData();

    /// <summary>定義(戦闘系)</summary>
    private static SEDefineData defineBattle = new SEDefineData();

    /// <summary>定義(あやかし)</summary>
    private static SEDefineData defineMind = new SEDefineData();

    /// <summary>定義(ストーリー)</summary>
    private static SEDefineData defineStory = new SEDefineData();

    /// <summary>定義(MULTI)</summary>
    private static SEDefineData defineMulti = new SEDefineData();

    /// <summary>キャラ別定義たち</summary>
    private static Dictionary<string, SEDefineData> charaSEDefineDict = new Dictionary<string, SEDefineData>(16);
}

/// <summary>SE管理クラス</summary>
public partial class SeManager
{
    /// <summary>SE共通のCUEシート名</summary>
    public const string SE_COMMON_CUE_SHEET = "se_Common_cue_sheet";

    /// <summary>SE戦闘のCUEシート名</summary>
    public const string SE_BATTLE_CUE_SHEET = "se_Battle_cue_sheet";

    /// <summary>SEあやかしのCUEシート名</summary>
    public const string SE_MIND_CUE_SHEET = "se_Mind_cue_sheet";

    /// <summary>SEストーリーのCUEシート名</summary>
    public const string SE_STORY_CUE_SHEET = "se_Story_cue_sheet";

    /// <summary>SEMULTIのCUEシート名</summary>
    public const string SE_MULTI_CUE_SHEET = "se_Multi_cue_sheet";

    /// <summary>
    /// Each CanPlay property asks CRI whether the named cue sheet is currently registered. A
    /// request for a category whose sheet is not loaded returns InvalidChannelIndex and never
    /// reaches the channel pool.
    /// </summary>
    private static bool CanPlayCommon
    {
        get { return CriAtom.GetCueSheet(SE_COMMON_CUE_SHEET) != null; }
    }

    private static bool CanPlayBattle
    {
        get { return CriAtom.GetCueSheet(SE_BATTLE_CUE_SHEET) != null; }
    }

    private static bool CanPlayMind
    {
        get { return CriAtom.GetCueSheet(SE_MIND_CUE_SHEET) != null; }
    }

    private static bool CanPlayStory
    {
        get { return CriAtom.GetCueSheet(SE_STORY_CUE_SHEET) != null; }
    }

    private static bool CanPlayMulti
    {
        get { return CriAtom.GetCueSheet(SE_MULTI_CUE_SHEET) != null; }
    }

    /// <summary>初期化(cueシートの登録など)</summary>
    public static void Initialize()
    {
        // A second call is ignored, so the channel pool is not built twice; AllFinalize clears the
        // flag.
        if (initialized) return;

        // 共通SEの定義
        UnityEngine.TextAsset seDefineTextAsset = ResourceLoader.Load("Assets/Design/Texts/SeDefine/Common_se_define.json") as UnityEngine.TextAsset;
        // When the definition asset is missing, this step neither parses the table nor loads the
        // common cue sheet.
        if (seDefineTextAsset != null)
        {
            defineCommon.Parse(seDefineTextAsset.text);
            // Cueシートの読み込み
            CriAtomWrapper.LoadSECueSheet(SE_COMMON_CUE_SHEET);
        }

        // stroy用
        seDefineTextAsset = ResourceLoader.Load("Assets/Design/Texts/SeDefine/Story_se_define.json") as UnityEngine.TextAsset;
        if (seDefineTextAsset != null)
        {
            defineStory.Parse(seDefineTextAsset.text);
            // Cueシートの読み込み
            CriAtomWrapper.LoadSECueSheet(SE_STORY_CUE_SHEET);
        }

        // SE再生用のCRIアトムソースを生成
        criAtomSources = new CriAtomSource[MAX_SE_CHANNEL];
        // Builds one child GameObject per channel, named SE_00 to SE_11, each with its own
        // CriAtomSource, so up to twelve effects can sound at once.
        for (int i = 0; i < MAX_SE_CHANNEL; i++)
        {
            var attach = new UnityEngine.GameObject(string.Format("SE_{0:D2}", i));

            // Channels go under the child named cri of the StaticManager. Without that manager,
            // they go under any scene object named cri, and if none is found they stay at the
            // scene root.
            if (StaticManager.Instance != null)
            {
                attach.transform.parent = StaticManager.Instance.transform.Find("cri");
            }
            else
            {
                var cri = UnityEngine.GameObject.Find("cri");
                attach.transform.parent = (cri != null) ? cri.transform : null;
            }

            var atomSource = attach.AddComponent<CriAtomSource>();
            // The common sheet is only a starting value; PlaySEInternal overwrites cueSheet on
            // every play.
            atomSource.cueSheet = SE_COMMON_CUE_SHEET;
            criAtomSources[i] = atomSource;
        }

        // Set only after the pool is complete, because every play and stop method checks this flag
        // before indexing criAtomSources.
        initialized = true;
    }

    /// <summary>ファイナライズ(cueシートの削除など)</summary>
    public static void AllFinalize()
    {
        // Nothing is loaded before Initialize, so there is nothing to release.
        if (!initialized) return;

        // すべてのデータ定義のデータを捨てる
        defineCommon = new SEDefineData();
        // Replacing the tables drops every parsed name-to-index mapping. BattleInitialize and
        // MultiInitialize check IsInitialized on these objects to decide whether to parse again.
        defineStory = new SEDefineData();
        defineBattle = new SEDefineData();
        defineMind = new SEDefineData();
        defineMulti = new SEDefineData();

        // Each channel is stopped before its GameObject is destroyed. The array is then dropped
        // and the rotation restarts at channel 0 for the next Initialize.
        if (criAtomSources != null)
        {
            foreach (CriAtomSource atomSource in criAtomSources)
            {
                if (atomSource != null)
                {
                    atomSource.Stop();
                    UnityEngine.Object.Destroy(atomSource.gameObject);
                }
            }
        }
        criAtomSources = null;
        cueSourceIndex = 0;

        // キャラ別定義データのcueシートのアンロード、データを捨てる
        foreach (SEDefineData defData in charaSEDefineDict.Values)
        {
            // Character sheets are unloaded by the sheet name stored in each table, not by the
            // dictionary key, which is the asset name.
            CriAtomWrapper.UnloadSECueSheet(defData.CueSheetName);
        }
        charaSEDefineDict.Clear();

        // 読み込んでいるcueシートをアンロードしておく
        CriAtomWrapper.UnloadSECueSheet(SE_COMMON_CUE_SHEET);
        // All five category sheets are requested for unload, whether or not battle, mind or multi
        // were loaded in this session.
        CriAtomWrapper.UnloadSECueSheet(SE_STORY_CUE_SHEET);
        CriAtomWrapper.UnloadSECueSheet(SE_MIND_CUE_SHEET);
        CriAtomWrapper.UnloadSECueSheet(SE_BATTLE_CUE_SHEET);
        CriAtomWrapper.UnloadSECueSheet(SE_MULTI_CUE_SHEET);

        initialized = false;
    }

    /// <summary>戦闘初期化(戦闘で使用するSEの定義とcueシートの読み込み)</summary>
    public static void BattleInitialize()
    {
        // The battle and mind tables are parsed once and kept across battles. BattleFinalize
        // unloads only their sheets and leaves the tables in place.
        if (!defineBattle.IsInitialized)
        {
            UnityEngine.TextAsset seDefineTextAsset = ResourceLoader.Load("Assets/Design/Texts/SeDefine/Battle_se_define.json") as UnityEngine.TextAsset;
            if (seDefineTextAsset != null)
            {
                defineBattle.Parse(seDefineTextAsset.text);
            }
        }

        if (!defineMind.IsInitialized)
        {
            UnityEngine.TextAsset seDefineTextAsset = ResourceLoader.Load("Assets/Design/Texts/SeDefine/Mind_se_define.json") as UnityEngine.TextAsset;
            if (seDefineTextAsset != null)
            {
                defineMind.Parse(seDefineTextAsset.text);
            }
        }

        // The sheets are requested on every call, outside the IsInitialized checks, because
        // BattleFinalize unloads them after each battle.
        CriAtomWrapper.LoadSECueSheet(SE_MIND_CUE_SHEET);
        CriAtomWrapper.LoadSECueSheet(SE_BATTLE_CUE_SHEET);
    }

    /// <summary>戦闘ファイナライズ(戦闘で使用していたSEの定義とcueシートの削除)</summary>
    public static void BattleFinalize()
    {
        // キャラ別定義データのcueシートのアンロード、データを捨てる
        foreach (SEDefineData defData in charaSEDefineDict.Values)
        {
            // Character tables are cleared here as well. Any key returned by LoadCharaSEDefine
            // then no longer matches, and PlayCharaSE with it returns InvalidChannelIndex.
            CriAtomWrapper.UnloadSECueSheet(defData.CueSheetName);
        }
        charaSEDefineDict.Clear();

        // 読み込んでいるcueシートをアンロードしておく
        CriAtomWrapper.UnloadSECueSheet(SE_MIND_CUE_SHEET);
        CriAtomWrapper.UnloadSECueSheet(SE_BATTLE_CUE_SHEET);
    }

    /// <summary>MULTI初期化(キャラのSEデータの定義)</summary>
    public static void MultiInitialize()
    {
        // This follows the same pattern as the battle tables: the table is parsed once and the
        // sheet is loaded on every call.
        if (!defineMulti.IsInitialized)
        {
            UnityEngine.TextAsset seDefineTextAsset = ResourceLoader.Load("Assets/Design/Texts/SeDefine/Multi_se_define.json") as UnityEngine.TextAsset;
            if (seDefineTextAsset != null)
            {
                defineMulti.Parse(seDefineTextAsset.text);
            }
        }
        CriAtomWrapper.LoadSECueSheet(SE_MULTI_CUE_SHEET);
    }

    /// <summary>MULTIファイナライズ(キャラのデータ定義とcueシート削除)</summary>
    public static void MultiFinalize()
    {
        // キャラ別定義データのcueシートのアンロード、データを捨てる
        foreach (SEDefineData defData in charaSEDefineDict.Values)
        {
            // Battle and multi finalize share one character dictionary, so either call drops
            // character tables loaded during the other mode.
            CriAtomWrapper.UnloadSECueSheet(defData.CueSheetName);
        }
        charaSEDefineDict.Clear();

        // 読み込んでいるcueシートをアンロードしておく
        CriAtomWrapper.UnloadSECueSheet(SE_MULTI_CUE_SHEET);
    }

    /// <summary>キャラ別SEの定義を読み込む</summary>
    /// <remarks>キー:SEDefineをロードしたファイルの名前, Value: SEDefineData</remarks>
    /// <param name="seDefineJson">SEDefineファイル</param>
    /// <returns>登録したSEDefineの名前</returns>
    public static string LoadCharaSEDefine(UnityEngine.TextAsset seDefineJson)
    {
        // A null asset, or one with empty text, registers nothing and returns an empty string.
        if (seDefineJson != null && !seDefineJson.text.IsNullOrEmpty())
        {
            // 登録していなかったら、登録する
            if (!charaSEDefineDict.ContainsKey(seDefineJson.name))
            {
                // The asset name is the key, so loading the same asset again neither parses it nor
                // reloads its sheet. A second asset with an already registered name is not parsed
                // either.
                var newDefineData = new SEDefineData();
                newDefineData.Parse(seDefineJson.text);

                charaSEDefineDict.Add(seDefineJson.name, newDefineData);

                // Cueシートの読み込み
                CriAtomWrapper.LoadSECueSheet(newDefineData.CueSheetName);
            }

            // The key is returned whether the entry was just added or already present; pass it to
            // PlayCharaSE.
            return seDefineJson.name;
        }
        return string.Empty;
    }

    /// <summary>共通SEを再生する</summary>
    /// <param name="commonDef">共通SE定義</param>
    /// <param name="loop">ループするか</param>
    public static int PlaySE(SECommonDef commonDef, bool loop = false)
    {
        // NONE means no sound; -1 is returned without touching any channel.
        if (commonDef == SECommonDef.NONE) return -1;
        return PlayCommonSE(commonDef.ToSEName(), loop);
    }

    /// <summary>戦闘SEを再生する</summary>
    /// <param name="battleDef">戦闘SE定義</param>
    /// <param name="loop">ループするか</param>
    public static int PlaySE(Battle.Sound.SEBattleDef battleDef, bool loop = false)
    {
        // Battle SE volume is not fixed at 1. EventBGM supplies a coefficient for each battle SE,
        // and it is passed through as the channel volume.
        float vol = EventBGM.GetCurrentCoe_BattleCommonSe(battleDef);
        return PlayBattleSE(battleDef.ToSEName(), loop, vol);
    }

    /// <summary>あやかしSEを再生する</summary>
    /// <param name="mindDef">あやかしSE定義</param>
    /// <param name="loop">ループするか</param>
    public static int PlaySE(Battle.Sound.SEMindDef mindDef, bool loop = false)
    {
        return PlayMindSE(mindDef.ToSEName(), loop);
    }

    /// <summary>MULTI戦闘SEを再生する</summary>
    /// <param name="multiDef">MULTI戦闘SE定義</param>
    /// <param name="loop">ループするか</param>
    public static int PlaySE(Multi.Sound.SEMultiDef multiDef, bool loop = false)
    {
        return PlayMultiSE(multiDef.ToSEName(), loop);
    }

    /// <summary>共通SEを再生</summary>
    /// <param name="commonSEName">共通SEの名前</param>
    /// <param name="loop">ループするか</param>
    public static int PlayCommonSE(string commonSEName, bool loop = false)
    {
        if (CanPlayCommon)
        {
            // The table indexer turns the name into a cue index, and PlaySEInternal turns a
            // negative index into InvalidChannelIndex.
            return PlaySEInternal(SE_COMMON_CUE_SHEET, defineCommon[commonSEName], commonSEName, loop);
        }
        else
        {
            return InvalidChannelIndex;
        }
    }

    /// <summary>戦闘SEを再生</summary>
    /// <param name="battleSEName">戦闘用SEの名前</param>
    /// <param name="loop">ループするか</param>
    /// <param name="vol">音量</param>
    public static int PlayBattleSE(string battleSEName, bool loop = false, float vol = 1f)
    {
        if (CanPlayBattle)
        {
            return PlaySEInternal(SE_BATTLE_CUE_SHEET, defineBattle[battleSEName], battleSEName, loop, vol);
        }
        else
        {
            return InvalidChannelIndex;
        }
    }

    /// <summary>あやかしSEを再生</summary>
    /// <param name="mindSEName">あやかし用SEの名前</param>
    /// <param name="loop">ループするか</param>
    public static int PlayMindSE(string mindSEName, bool loop = false)
    {
        if (CanPlayMind)
        {
            return PlaySEInternal(SE_MIND_CUE_SHEET, defineMind[mindSEName], mindSEName, loop);
        }
        else
        {
            return InvalidChannelIndex;
        }
    }

    /// <summary>ストーリー用SEを再生</summary>
    /// <param name="storySEName">ストーリー用SEの名前</param>
    /// <param name="loop">ループするか</param>
    public static int PlayStorySE(string storySEName, bool loop = false)
    {
        if (CanPlayStory)
        {
            return PlaySEInternal(SE_STORY_CUE_SHEET, defineStory[storySEName], storySEName, loop);
        }
        else
        {
            return InvalidChannelIndex;
        }
    }

    /// <summary>MULTI用SEを再生</summary>
    /// <param name="multiSEName">MULTI用SEの名前</param>
    /// <param name="loop">ループするか</param>
    public static int PlayMultiSE(string multiSEName, bool loop = false)
    {
        if (CanPlayMulti)
        {
            return PlaySEInternal(SE_MULTI_CUE_SHEET, defineMulti[multiSEName], multiSEName, loop);
        }
        else
        {
            return InvalidChannelIndex;
        }
    }

    /// <summary>キャラ別SEを再生する</summary>
    /// <param name="defineNameKey">キャラ別定義テーブル(LoadCharaSEDefineを見る)を読み込んだときにかえってくる登録名</param>
    /// <param name="charaSEName">キャラ別の再生SE名</param>
    /// <param name="loop">ループするか</param>
    public static int PlayCharaSE(string defineNameKey, string charaSEName, bool loop = false)
    {
        // Character SEs are gated by the dictionary entry, not by a CanPlay check on the sheet.
        if (charaSEDefineDict.ContainsKey(defineNameKey))
        {
            SEDefineData defineData = charaSEDefineDict[defineNameKey];

            return PlaySEInternal(defineData.CueSheetName, defineData[charaSEName], charaSEName, loop);
        }
        else
        {
            return InvalidChannelIndex;
        }
    }

    /// <summary>再生中のSEをすべて停止する</summary>
    /// <param name="noStopCueShee">停止しないキューシート名</param>
    public static void StopAllSE(string noStopCueShee = "")
    {
        // An empty string means no sheet is exempt, so every channel is stopped.
        StopSEInternal(noStopCueShee);
    }

    /// <summary>指定チャンネルの再生SEを停止する</summary>
    /// <param name="channelIndex">チャンネルのインデックス, 0 ~ MAX_SE_CHANNEL-1</param>
    public static void StopSE(int channelIndex)
    {
        // Indices outside the channel range, including InvalidChannelIndex from a failed play, are
        // ignored.
        StopSEInternal(channelIndex);
    }

    /// <summary>共通SEを停止する</summary>
    /// <param name="commonDef">共通SE定義</param>
    public static void StopSE(SECommonDef commonDef)
    {
        if (commonDef == SECommonDef.NONE) return;
        // Every channel whose current sheet and cue name both match is stopped, wherever it sits
        // in the rotation.
        StopSEInternal(SE_COMMON_CUE_SHEET, commonDef.ToSEName());
    }

    /// <summary>MULTI戦闘SEを停止する</summary>
    /// <param name="multiDef">MULTI戦闘SE定義</param>
    public static void StopSE(Multi.Sound.SEMultiDef multiDef)
    {
        if (multiDef == Multi.Sound.SEMultiDef.NONE) return;
        StopSEInternal(SE_MULTI_CUE_SHEET, multiDef.ToSEName());
    }

    private static void StopSEInternal(string noStopCueShee)
    {
        if (!initialized) return;

        foreach (CriAtomSource atomSource in criAtomSources)
        {
            // cueSheet is set on each play and never cleared, so the exemption follows the sheet
            // each channel played last.
            if (noStopCueShee != String.Empty && atomSource.cueSheet == noStopCueShee)
            {
                continue;
            }
            if (atomSource != null) atomSource.Stop();
        }
    }

    private static void StopSEInternal(int channelIndex)
    {
        if (!initialized) return;
        // With 12 channels, indices 0 to 11 are stopped; -1 or 12 returns here.
        if (channelIndex < 0 || channelIndex >= MAX_SE_CHANNEL) return;

        if (criAtomSources[channelIndex] != null)
        {
            criAtomSources[channelIndex].Stop();
        }
    }

    private static void StopSEInternal(string cueSheetName, string seName)
    {
        if (!initialized) return;

        foreach (CriAtomSource atomSource in criAtomSources)
        {
            // The sheet must match as well as the cue name, so a cue with the same name in another
            // sheet keeps playing.
            if (atomSource != null && atomSource.cueSheet == cueSheetName && atomSource.cueName == seName)
            {
                atomSource.Stop();
            }
        }
    }

    /// <summary>
    /// The channel is chosen round-robin whether or not it is still sounding. A thirteenth
    /// overlapping SE therefore cuts off the one started twelve plays earlier.
    /// </summary>
    private static int PlaySEInternal(string cueSheetName, int seIndex, string cueName, bool loop = false, float volume = 1f)
    {
        // A negative seIndex is a name the table did not resolve. In that case, and when the
        // channel is null, the rotation does not advance.
        if (!initialized || seIndex < 0) return InvalidChannelIndex;

        int playChannelIndex = cueSourceIndex;

        CriAtomSource atomSource = criAtomSources[playChannelIndex];
        if (atomSource == null) return InvalidChannelIndex;

        // Every setting is rewritten because channels are shared between categories. cueName is
        // kept so that StopSE can find the channel later, while playback itself uses the numeric
        // index.
        atomSource.loop = loop;
        atomSource.cueSheet = cueSheetName;
        atomSource.cueName = cueName;
        atomSource.volume = volume;

        atomSource.Play(seIndex);

        // After playing on channel 11, cueSourceIndex becomes 12, which equals the array length,
        // so it wraps to 0; the method returns 11, the channel actually used.
        if ((cueSourceIndex = cueSourceIndex + 1) >= criAtomSources.Length)
        {
            cueSourceIndex = 0;
        }
        return playChannelIndex;
    }
}
