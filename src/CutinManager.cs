/*
 * Plays battle cutins (captain, skill, movie, mind, mana-charge and ship-damage) from one
 * singleton. Each Update it runs m_proc, which waits for UIManager and then creates the panel
 * prefabs inside the "Cutin" UI group. Callers first fill the texture and Live2D dictionaries
 * through the Load methods, then call the static Request methods. These choose a voice, a static
 * panel or a movie from the skill kind, the option settings and the movie part number. Skill
 * cutins pause the battle and set m_isSkillPlaying; OnSkillCutinEnd or OnSkillCutinSkipEnd resumes
 * the battle, runs the stored end callback and clears the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleDownloader;
using Cover;

/// <summary>
/// Singleton host for every cutin panel. Static entry points check Instance first, and when it is
/// missing they usually run the end callback at once so the caller's flow still goes on.
/// </summary>
public class CutinManager : SingletonBase<CutinManager>
{

    // ----------------------------------------------
    // definitions

    public delegate void VoidDelegate();

    /// <summary>
    /// live2d用リソースをパックにして格納
    /// </summary>
    private class Live2DResourcePack
    {
        /// <summary>
        /// A pack is built only when model, texture and motion all load, so none of these fields is
        /// null in a stored pack.
        /// </summary>
        public TextAsset m_model = null;
        /// <summary>
        /// Always a one-element array, built from the single texture that LoadPilotLive2DResorces
        /// loads.
        /// </summary>
        public Texture2D[] m_textures = null;
        public TextAsset m_motion = null;
    }

    // ----------------------------------------------
    // variables

    private const string CutinUIGroupName = "Cutin";                                            // UI用のグループ名

    /// <summary>
    /// Both directory constants end in a slash, so the panel constants below are plain
    /// concatenations giving full asset paths for UIManager and SimpleDownloader.
    /// </summary>
    private const string BattlePrefabDirectory = "Assets/Design/Prefabs/Battle/";               // バトル用のプレファブの格納ディレクトリ
    private const string BattleMoviePrefabDirectory = "Assets/Design/Prefabs/BattleMovie/";     // バトム用ムービープレファブの格納ディレクトリ
    private const string PanelCutinCaptain = BattlePrefabDirectory + "panel_cutin_captain.prefab";            // キャプテンカットインパネルプレファブのAssetBundle名 
    private const string PanelCutinMovie = BattleMoviePrefabDirectory + "panel_cutin_movie.prefab";           // カットインムービーパネルプレファブのAssetBundle名
    private const string PanelCutinMind = BattlePrefabDirectory + "panel_cutin_mind_speechballoon.prefab";     // マインドカットインパネルプレファブのAssetBundle名
    private const string PanelCutinCaptainMana = BattlePrefabDirectory + "panel_cutin_ship_mana.prefab";       // キャプテンマナカットインパネルプレファブ名
    private const string PanelCutinCaptainDamaged = BattlePrefabDirectory + "panel_cutin_ship_damage.prefab";   // キャプテンダメージカットインパネルプレファブ名
    private const string PanelCutinSkill = BattlePrefabDirectory + "panel_cutin_skill.prefab";                  // スキルカットイン
    private const string PanelCutinEnemy = BattlePrefabDirectory + "panel_cutin_skill_pvp_r.prefab";            // 敵AI用カットイン
    private const string PanelCutinMovieLine = BattlePrefabDirectory + "panel_cutin_skill_line.prefab";         // ムービー用ライン
    private const string PanelCutinMovieBroad = BattlePrefabDirectory + "panel_cutin_broad.prefab";             // ムービー用スキルテキスト（パイロット名、スキル名、説明）
    private const string PanelChainInfo = BattlePrefabDirectory + "panel_chain_info.prefab";                    // 演奏ボーナス名（アライアンス攻撃ATTACK）

    private const int SKILL_CUTIN_MOVIEW_NUMBER = 1;                                                            // スキルカットイン起動時のムービー数


    /// <summary>
    /// Per-frame step run from Update. Its Func is first WaitUIManager, then Initialize, then null
    /// when idle. During a movie it holds the not-ready fallback timer.
    /// </summary>
    private Procedure m_proc = null;
    /// <summary>
    /// Shared by StartSkillCutin, StartSkillMovieCutin and StartGekitaiSkillCutin and read by
    /// OnSkillCutinEnd, so a new skill request replaces any callback still pending.
    /// </summary>
    private VoidDelegate m_onCutinEnd = null;       //< カットイン終了コールバック

    // カットイン再生フラグ。カットイン終了で再度戦闘が再開するまで立てておくためのもの
    private bool m_isSkillPlaying = false;

    /// <summary>
    /// Keyed by captain bid. The first texture loaded for a bid stays; later loads for the same bid
    /// are skipped.
    /// </summary>
    private Dictionary<int, Texture2D> m_captainTextureDict = new Dictionary<int, Texture2D>();     //< キャプテンカットから使用するテクスチャ群のディクショナリ
    /// <summary>
    /// Filled together with the captain dictionary under the same bid, but each is checked and
    /// filled on its own, so one can hold a bid the other lacks.
    /// </summary>
    private Dictionary<int, Texture2D> m_battleshipTextureDict = new Dictionary<int, Texture2D>();  //< 戦艦カットインから使用するテクスチャ群のディクショナリ
    /// <summary>
    /// Keyed by the raw texture name. The cutin starts look up the name plus an optional "_awake"
    /// suffix, which must match a key added here.
    /// </summary>
    private Dictionary<string, Texture2D> m_pilotTextureDict = new Dictionary<string, Texture2D>(); //< パイロットカットインから使用するテクスチャ群のディクショナリ
    /// <summary>
    /// Keyed by the Live2D resource name passed to LoadPilotLive2DResorces and looked up by
    /// pilotLive2dName when a skill cutin starts.
    /// </summary>
    private Dictionary<string, Live2DResourcePack> m_pilotLive2dResorceDict = new Dictionary<string, Live2DResourcePack>();

    //< 演奏ボーナス数ごとの表示名
    private readonly Dictionary<int, string> m_chainInfoName = new Dictionary<int, string>()
    {
        { 2, "cross_info_1st" },
        { 3, "cross_info_2nd" },
        { 4, "cross_info_3rd" },
        { 5, "cross_info_omega" },
    };

    /// <summary>
    /// Created inactive in Initialize. OnMoviePlayReady shows it once the movie can play, and both
    /// end handlers hide it.
    /// </summary>
    private GameObject m_moviePanelObject = null;                           //< カットインムービーパネルゲームオブジェクト
    /// <summary>
    /// Render target that CriMovieManager draws movie frames into, both for skill movies and for
    /// the debug movie chain.
    /// </summary>
    private UITexture m_movieTexture = null;

    ///< 各カットインパネルクラスのインスタンス群
    private Battle.UI.PanelCutinCaptain m_captainCutinPanel = null;
    /// <summary>
    /// Opening line effect played at the start of every skill movie, before the movie is ready.
    /// </summary>
    private Battle.UI.PanelCtuinBase m_skillCutinOpenObj = null;
    private Battle.UI.PanelCutinSkill m_skillCutinPanel = null;
    /// <summary>
    /// Only created in Initialize for PVP battles, or lazily by the debug starters, so it is null
    /// in normal battles.
    /// </summary>
    private Battle.UI.PanelCutinSkill m_enemyCutinPanel = null;
    /// <summary>
    /// Text overlay with pilot name, skill name and description, shown over non-omega first-part
    /// movies.
    /// </summary>
    private Battle.UI.PanelCutinSkill m_movieCutinPanel = null;
    private Battle.UI.PanelCutinMind m_mindCutinPanel = null;
    private Battle.UI.PanelCutinCaptain m_captainManaCutIn = null;                 //< カットインマナ用
    /// <summary>
    /// Label inside the mana panel that receives the serif. It is found by its hierarchy path, so
    /// the prefab layout must match.
    /// </summary>
    private UILabel m_captainManaText = null;
    private Battle.UI.PanelCutinCaptain m_captainDamagedCutIn = null;              //< カットインダメージ用
    private UILabel m_captainDamagedText = null;
    private GameObject m_chainInfoObject = null;                                   //< 演奏ボーナス名
    /// <summary>
    /// Component on m_chainInfoObject that shows the chain bonus name and damage rate. It is null
    /// if the panel failed to instantiate.
    /// </summary>
    private CutinChainInfo chainInfo = null;                                       //< 演奏ボーナスコントローラ

    /// <summary>
    /// ロードしているかどうか判定する
    /// </summary>
    public static bool IsInitialized
    {
        // True as soon as the singleton exists, even before Initialize has run, so the panels may
        // still be null.
        get { return Instance != null; }
    }

    /// <summary>
    /// カットインが停止しているかどうかを取得
    /// </summary>
    public static bool IsAllStopping
    {
        // Only reflects skill cutins; mind, captain, mana and damage panels can still be playing
        // while this is true.
        get { return Instance != null && !Instance.m_isSkillPlaying; }
    }

    /// <summary>
    /// テクスチャをロードしておく
    /// </summary>
    public static void LoadCaptainTexture(string captainTextureName, string battleshipTextureName, int bid)
    {
        // Each dictionary is checked on its own. A failed load stores nothing, so the next call
        // for the same bid tries again.
        if (Instance != null && !Instance.m_captainTextureDict.ContainsKey(bid))
        {
            // Captain and ship images come from different texture folders, so the two names
            // resolve to separate paths.
            string captainTexPath = TextureUtil.GetFileFullPath(TextureUtil.Path.CAPTAIN_CUTIN_CAPTAIN, captainTextureName);
            Texture2D captainTexture = ResourceLoader.Load(captainTexPath) as Texture2D;
            if (captainTexture != null)
            {
                Instance.m_captainTextureDict.Add(bid, captainTexture);
            }
        }

        if (Instance != null && !Instance.m_battleshipTextureDict.ContainsKey(bid))
        {
            string shipTexPath = TextureUtil.GetFileFullPath(TextureUtil.Path.CAPTAIN_CUTIN_SHIP, battleshipTextureName);
            Texture2D shipTexture = ResourceLoader.Load(shipTexPath) as Texture2D;
            if (shipTexture != null)
            {
                Instance.m_battleshipTextureDict.Add(bid, shipTexture);
            }
        }
    }

    /// <summary>
    /// テクスチャをロードしておく
    /// </summary>
    public static void LoadPilotTexture(string pilotTextureName)
    {
        // A name that fails to load is not cached, so later calls retry it.
        if (Instance != null && !Instance.m_pilotTextureDict.ContainsKey(pilotTextureName))
        {
            string pilotTexPath = TextureUtil.GetFileFullPath(TextureUtil.Path.PILOT_CUTIN_L, pilotTextureName);
            Texture2D pilotTexture = ResourceLoader.Load(pilotTexPath) as Texture2D;
            if (pilotTexture != null)
            {
                Instance.m_pilotTextureDict.Add(pilotTextureName, pilotTexture);
            }
        }
    }

    /// <summary>
    /// live2dモデル等のアセットをロードする
    /// </summary>
    public static void LoadPilotLive2DResorces(string pilotLive2dResourceName)
    {
        // Loads three assets from paths derived from the same resource name; nothing is stored
        // unless all three load.
        if (Instance != null && !Instance.m_pilotLive2dResorceDict.ContainsKey(pilotLive2dResourceName))
        {
            TextAsset model = ResourceLoader.Load(AssetPathUtil.PilotToLive2dModelPath(pilotLive2dResourceName)) as TextAsset;
            Texture2D texture = ResourceLoader.Load(AssetPathUtil.PilotToLive2dTexturePath(pilotLive2dResourceName)) as Texture2D;
            TextAsset motion = ResourceLoader.Load(AssetPathUtil.PilotToLive2dMotionPath(pilotLive2dResourceName)) as TextAsset;

            // A partial load is dropped, so the next call for this name tries all three loads
            // again.
            if (model != null && texture != null && motion != null)
            {
                Live2DResourcePack pack = new Live2DResourcePack();
                pack.m_model = model;
                pack.m_textures = new Texture2D[] { texture };
                pack.m_motion = motion;
                Instance.m_pilotLive2dResorceDict.Add(pilotLive2dResourceName, pack);
            }
        }
    }

    /// <summary>
    /// キャプテンカットインの開始を要求
    /// </summary>
    public static bool CaptainCutinRequest(SSvCaptain cap, VoidDelegate onCutinEnd = null, string setSerif = "")
    {
        // A null captain returns false without running onCutinEnd, unlike the other early exits in
        // this class.
        if (cap == null)
        {
            return false;
        }
        return CaptainCutinRequest(cap.bid, cap.lv, onCutinEnd, setSerif);
    }

    /// <summary>
    /// キャプテンカットインの開始を要求
    /// </summary>
    public static bool CaptainCutinRequest(int bid, int lv, VoidDelegate onCutinEnd = null, string setSerif = "")
    {
        // Builds captain master data for the bid. Skill and serif ids come from it, with a second
        // set used at higher levels.
        BattleData.GetBaseData GetData = new BattleData.GetBaseData();
        BattleData.CapBaseDataInfo CapInfo = GetData.MakeCapInfo(bid);
        SSvSkillCaptainBaseData capSkill = CapInfo.capSkill;
        int say = CapInfo.cap.skl_serif;
        // Levels 10 and up switch to the second skill and its serif; for example lv 9 uses
        // capSkill, lv 10 uses capSkill2.
        if (lv >= 10)
        {
            capSkill = CapInfo.capSkill2;
            say = CapInfo.cap.skl_serif2;
        }
        string nick_name = CapInfo.cap.nick_name;
        // Skill name is wrapped in 【】 for display.
        string skl_name = "【" + capSkill.name + "】";
        var serif = DataContext.GetSayingBaseData(say);
        string sayText = string.Empty;
        // The saying record for the serif id must exist even when setSerif overrides its text.
        // Without it the comment stays empty and setSerif is ignored.
        if (serif != null)
        {
            if (setSerif != string.Empty)
            {
                sayText = "『" + setSerif + "』";
            }
            else
            {
                sayText = "『" + serif.say + "』";
            }
        }
        return CaptainCutinRequest(nick_name, skl_name, sayText, bid, onCutinEnd);
    }

    /// <summary>
    /// Last overload, which all captain requests reach. It plays the voice, then starts the panel,
    /// or runs the callback at once when the option is off or there is no instance.
    /// </summary>
    public static bool CaptainCutinRequest(string captainName, string captainSkillName, string captainComment, int bid, VoidDelegate onCutinEnd = null)
    {
        if (Instance != null && OptionContext.enableCaptainCutin)
        {
            // The voice plays before the panel is checked, so it still sounds if StartCaptainCutin
            // finds no panel.
            VoiceManager.PlayCaptainVoice(bid, SoundVolume.TYPE.NONE);
            return Instance.StartCaptainCutin(captainName, captainSkillName, captainComment, bid, onCutinEnd);
        }
        else
        {
            if (onCutinEnd != null)
            {
                // With the option off the callback runs synchronously, and false tells the caller
                // no cutin is showing.
                onCutinEnd();
            }
        }

        return false;
    }

    /// <summary>
    /// スキルカットインの開始を要求
    /// </summary>
    /// <param name="isAwake">目覚めしキャラならばtrue</param>
    public static bool SkillCutinRequest(BattleParam param, JOB_TYPE jobType, string pilotName, string skillName, string skillText, string pilotTextureName, string pilotLive2dName,
        bool isAwake = false, VoidDelegate onCutinEnd = null, bool isBattleShipAttack = false, int movie_number = 0,
        VoidDelegate onSkiped = null, bool forceMoviewSkip = false)
    {
        // isAwake is overwritten here, so the "_awake" suffix paths further down never apply on
        // this route.
        isAwake = false;

        if (Instance != null)
        {
            // Battleship attacks skip the chain bonus display and the static panel; they either
            // play a movie or end at once.
            if (isBattleShipAttack)
            {
                // Falls back to the unit voice when the pilot voice does not play.
                if (!VoiceManager.PlayPilotVoice(param.skill.voice_id, param.skill.voice_name))
                {
                    VoiceManager.PlayUnitVoice(param.cid, param.skill.voice_name);
                }

                // Battleship movies show no pilot name or description text.
                pilotName = skillText = string.Empty;
                // 戦艦アタックの場合はムービーカットインを設定から取得する
                bool isOmega = checkPlayBattleShipSkillMovie(param);
                // forceMoviewSkip suppresses the movie even when the check says play. The check
                // has already recorded this skill as seen by then.
                if (isOmega && !forceMoviewSkip)
                {
                    return Instance.StartSkillMovieCutin(jobType, pilotName, skillName, skillText, param.skill.cutinName, isAwake, isOmega, onCutinEnd, movie_number, onSkiped);
                }
                else
                {
                    // The callback runs directly here, not through OnSkillCutinSkipEnd, so the
                    // pause and UI state are left as they were.
                    if (onCutinEnd != null)
                    {
                        onCutinEnd();
                    }
                }
            }
            else if (param.IsStartCombiSkill)
            {
                //コンビスキル音声
                bool isOmega = checkPlayCombiSkillMovie(param, movie_number < 1);
                // The voice is played here only when no movie will carry it, and only for the
                // first part (movie_number 0 or 1).
                if (!isOmega)
                {
                    if (movie_number <= 1)
                    {
                        if (!VoiceManager.PlayPilotVoice(param.skill.voice_id, param.skill.voice_name))
                        {
                            VoiceManager.PlayUnitVoice(param.cid, param.skill.voice_name);
                        }
                    }
                }

                // Only the combo leader shows the chain bonus name, so followers in the same combo
                // do not show it again.
                if (Instance.m_chainInfoObject != null && param.IsCombiSkillLeader)
                {
                    var skillChainList = PlayerManager.Get() != null ? PlayerManager.Get()._skillChainList : null;
                    if (skillChainList != null)
                    {
                        int count = skillChainList.Count;
                        // Only chains of 2 to 5 entries have a display name; other counts show
                        // nothing.
                        if (Instance.m_chainInfoName.ContainsKey(count))
                        {
                            if (movie_number <= 1 && Instance.chainInfo != null)
                            {
                                // The rate shown with the chain name comes from the skill's
                                // cross-combo damage rate.
                                float rate = param.GetCrossComboDamageRate();
                                Instance.chainInfo.Show(Instance.m_chainInfoName[count], rate);
                            }
                        }
                    }
                }
                // Inside this branch isOmega is true, so the inner test always passes and the
                // combo movie never shows names or text.
                if (isOmega && !forceMoviewSkip)
                {
                    if ((isOmega || (movie_number > 1)))
                    {
                        pilotName = skillText = string.Empty;
                    }
                    return Instance.StartSkillMovieCutin(jobType, pilotName, skillName, skillText, param.skill.cutinName, isAwake, isOmega, onCutinEnd, movie_number, onSkiped);
                }
                else
                {
                    // Routed through OnSkillCutinSkipEnd so the chain panel is hidden and the
                    // battle is unpaused, even though no cutin was shown.
                    if (onCutinEnd != null)
                    {
                        Instance.OnSkillCutinSkipEnd(onCutinEnd);
                    }
                }
            }
            else
            {
                // Regular and omega skills. The movie choice below also depends on the current
                // skill chain length.
                bool isOmega = checkPlayOmegaskillMovie(param, movie_number < 1);
                if (!isOmega)
                {
                    if (movie_number <= 1)
                    {
                        if (!VoiceManager.PlayPilotVoice(param.skill.voice_id, param.skill.voice_name))
                        {
                            VoiceManager.PlayUnitVoice(param.cid, param.skill.voice_name);
                        }
                    }
                }

                // Without the chain panel or a chain list, the movie decision below is skipped and
                // the request falls through to the static cutin.
                if (Instance.m_chainInfoObject != null)
                {
                    var skillChainList = PlayerManager.Get() != null ? PlayerManager.Get()._skillChainList : null;
                    if (skillChainList != null)
                    {
                        int count = skillChainList.Count;
                        if (Instance.m_chainInfoName.ContainsKey(count))
                        {
                            if (movie_number <= 1 && Instance.chainInfo != null)
                            {
                                float rate = param.GetCrossComboDamageRate();
                                Instance.chainInfo.Show(Instance.m_chainInfoName[count], rate);
                            }
                        }

                        // Decision table. An omega skill cleared to play uses its own cutinName.
                        // Otherwise a chain of exactly 5 uses crosscombo_cutinName. For example, a
                        // non-omega skill with 5 chain entries plays the cross-combo movie, and
                        // with 4 entries it gets the static panel.
                        bool isMovie = false;
                        string skillCutinName = param.skill.cutinName;
                        if (param.IsOmegaSkill)
                        {
                            if (isOmega)
                            {
                                isMovie = true;
                            }
                            else if (count == 5)
                            {
                                isMovie = true;
                                skillCutinName = param.skill.crosscombo_cutinName;
                            }
                        }
                        else if (count == 5)
                        {
                            isMovie = true;
                            skillCutinName = param.skill.crosscombo_cutinName;
                        }

                        // A forced skip or a missing movie name turns the movie off, sending the
                        // request to the static-panel path below.
                        if (forceMoviewSkip)
                        {
                            isMovie = false;
                        }
                        if (string.IsNullOrEmpty(skillCutinName))
                        {
                            isMovie = false;
                        }
                        if (isMovie)
                        {
                            // Later parts and omega movies carry no text overlay, so the names are
                            // cleared before starting.
                            if ((isOmega || (movie_number > 1)))
                            {
                                pilotName = skillText = string.Empty;
                            }

                            return Instance.StartSkillMovieCutin(jobType, pilotName, skillName, skillText, skillCutinName, isAwake, isOmega, onCutinEnd, movie_number, onSkiped);
                        }
                    }
                }
                // Only the first part gets the static panel; later parts of a multi-part request
                // just complete.
                if (movie_number <= 1)
                {
                    return Instance.StartSkillCutin(jobType, pilotName, skillName, skillText, pilotTextureName, pilotLive2dName, isAwake, onCutinEnd, false);
                }
                else
                {
                    if (onCutinEnd != null)
                    {
                        onCutinEnd.Invoke();
                    }
                }
            }
        }
        else
        {
            if (onCutinEnd != null)
            {
                onCutinEnd.Invoke();
            }
        }

        // Reached when the request was handled without starting a panel or a movie here.
        return false;
    }

    /// <summary>
    /// PVPスキルカットインの開始を要求
    /// </summary>
    /// <param name="isAwake">目覚めしキャラならばtrue</param>
    public static bool PVPSkillCutinRequest(BattleParam param, JOB_TYPE jobType, string pilotName, string skillName, string skillText, string pilotTextureName, string pilotLive2dName,
        bool isAwake, bool movie, VoidDelegate onCutinEnd, bool isEnemy, bool isReinforcement, bool isBattleShipAttack, int movie_number,
        VoidDelegate onSkiped = null, bool forceMoviewSkip = false)
    {
        // Same forced override as in SkillCutinRequest, so awake variants are not used in PVP
        // either.
        isAwake = false;

        if (Instance != null)
        {
            if (isBattleShipAttack)
            {
                if (!VoiceManager.PlayPilotVoice(param.skill.voice_id, param.skill.voice_name))
                {
                    VoiceManager.PlayUnitVoice(param.cid, param.skill.voice_name);
                }

                pilotName = skillText = string.Empty;

                // 戦艦アタックの場合はムービーカットインを設定から取得する
                bool isOmega = checkPlayBattleShipSkillMovie(param);
                if (isOmega && !forceMoviewSkip)
                {
                    return Instance.StartSkillMovieCutin(jobType, pilotName, skillName, skillText, param.skill.cutinName, isAwake, isOmega, onCutinEnd, movie_number, onSkiped);
                }
                else
                {
                    if (onCutinEnd != null)
                    {
                        onCutinEnd();
                    }
                }
            }
            else if (param.IsStartCombiSkill)
            {
                //コンビスキル音声
                bool playCutin = checkPlayCombiSkillMovie(param, movie_number < 1);
                // The voice is played here only when no movie plays, and only for part 0 or 1.
                if (!playCutin)
                {
                    if (movie_number <= 1)
                    {
                        if (!VoiceManager.PlayPilotVoice(param.skill.voice_id, param.skill.voice_name))
                        {
                            VoiceManager.PlayUnitVoice(param.cid, param.skill.voice_name);
                        }
                    }
                }
                // Inside this branch playCutin is true, so the names are always cleared before the
                // movie starts.
                if (playCutin && !forceMoviewSkip)
                {
                    if ((playCutin || (movie_number > 1)))
                    {
                        pilotName = skillText = string.Empty;
                    }

                    // The start result is not returned; this branch ends at the final return
                    // false.
                    Instance.StartSkillMovieCutin(jobType, pilotName, skillName, skillText, param.skill.cutinName, isAwake, playCutin, onCutinEnd, movie_number, onSkiped);
                }
                else
                {
                    if (onCutinEnd != null)
                    {
                        Instance.OnSkillCutinSkipEnd(onCutinEnd);
                    }
                }
                //コンビスキル発動時のみ、敵がデカキャラで再出現演出発生時
                if (isReinforcement && playCutin && !forceMoviewSkip)
                {
                    if (movie_number <= 1)
                    {
                        //画面を暗くする（実際はヌルヌルパネルの表示）
                        GameObject obj = UIManager.InstantiatePanel(BattlePrefabDirectory + "null_reinforcement_movie.prefab");
                        float depth = obj.transform.localPosition.z;
                        //演出時にはUIリストよりも低頻度に
                        depth = -1.2f;
                        // The panel's local z is set to -1.2 so it sits at the depth the effect
                        // needs behind other UI.
                        Vector3 movePos = obj.transform.localPosition;
                        movePos.z = depth;
                        obj.transform.localPosition = movePos;
                        Instance.objReinforcement = obj;
                    }
                }
            }
            else
            {
                bool playCutin = checkPlayOmegaskillMovie(param, movie_number < 1);
                if (!playCutin)
                {
                    if (movie_number <= 1)
                    {
                        if (!VoiceManager.PlayPilotVoice(param.skill.voice_id, param.skill.voice_name))
                        {
                            VoiceManager.PlayUnitVoice(param.cid, param.skill.voice_name);
                        }
                    }
                }

                // A movie is tried when the caller asks for one on a non-omega skill, or when the
                // omega/combo check says play.
                if ((movie && (!param.IsOmegaSkill)) || (playCutin))
                {
                    // With no movie name, or a forced skip, the request falls back to the static
                    // panel for the first part only.
                    if (!StringExtensions.IsNullOrEmpty(param.skill.cutinName) && !forceMoviewSkip)
                    {
                        if ((playCutin || (movie_number > 1)))
                        {
                            pilotName = skillText = string.Empty;
                        }

                        Instance.StartSkillMovieCutin(jobType, pilotName, skillName, skillText, param.skill.cutinName, isAwake, playCutin, onCutinEnd, movie_number, onSkiped);
                    }
                    else
                    {
                        if (movie_number <= 1)
                        {
                            // isEnemy picks the enemy panel in PVP; its color is not changed,
                            // unlike the own-side panel.
                            Instance.StartSkillCutin(jobType, pilotName, skillName, skillText, pilotTextureName, pilotLive2dName, isAwake, onCutinEnd, isEnemy);
                        }
                        else
                        {
                            if (onCutinEnd != null)
                            {
                                onCutinEnd.Invoke();
                            }
                        }
                    }
                }
                else
                {
                    if (movie_number <= 1)
                    {
                        Instance.StartSkillCutin(jobType, pilotName, skillName, skillText, pilotTextureName, pilotLive2dName, isAwake, onCutinEnd, isEnemy);
                    }
                    else
                    {
                        if (onCutinEnd != null)
                        {
                            onCutinEnd.Invoke();
                        }
                    }
                }

                // Unlike the combo branch, this overlay is added whether or not a movie plays, as
                // long as the part is the first.
                if (isReinforcement && (!forceMoviewSkip) && movie_number<=1)
                {
                    //画面を暗くする（実際はヌルヌルパネルの表示）
                    GameObject obj = UIManager.InstantiatePanel(BattlePrefabDirectory + "null_reinforcement_movie.prefab");
                    float depth = obj.transform.localPosition.z;
                    //演出時にはUIリストよりも低頻度に
                    depth = -1.2f;
                    Vector3 movePos = obj.transform.localPosition;
                    movePos.z = depth;
                    obj.transform.localPosition = movePos;
                    Instance.objReinforcement = obj;
                }
            }
        }
        else
        {
            if (onCutinEnd != null)
            {
                onCutinEnd.Invoke();
            }
        }

        return false;
    }

    /// <summary>
    /// ムービーカットインの再生判定
    /// </summary>
    public static bool checkPlayOmegaskillMovie(BattleParam bp,bool save = true)
    {
        bool playCutin = false;
        // Any other skill kind returns false without touching the record.
        if (bp.IsOmegaSkill || bp.IsCombiSkill)
        {
            //1回はムービー再生する
            if (!OptionContext.GetOmegaSkillMovieCutinById(bp.skill_id))
            {
                playCutin = true;
                if (save)
                {
                    OptionContext.SetOmegaSkillMovieCutinById(bp.skill_id);
                }
            }
            else
            {
                // After the first view the global option decides for every skill.
                playCutin = OptionContext.enableOmegaSkillMovieCutin;   // 神撃の設定を取得
            }
        }

        return playCutin;
    }

    /// <summary>
    /// アライアンス演奏ボーナスムービーの再生判定
    /// </summary>
    public static bool checkPlayCombiSkillMovie(BattleParam bp, bool save = true)
    {
        //コンビスキル発動で先頭キャラならば条件付きで再生
        if (bp.IsCombiSkill && bp.IsCombiSkillLeader)
        {
            //演奏ボーナスムービーファイル名前があるか//ない場合あり
            if (bp.skill.cutinName == null)
            {
                return false;
            }

            //通常スキルでないか
            if (bp.skill == bp.skill_normal)
            {
                return false;
            }

            //神撃・悲劇絡みの時は再生しない
            foreach (var am in Battle.CharaManager.CombiSkillCharaList)
            {
                if (am._battleParamInfo.IsCrossOmegaBase())
                {
                    return false;
                }
            }

            //1回はムービー再生する
            if (!OptionContext.GetOmegaSkillMovieCutinById(bp.skill_id))
            {
                if (save)
                {
                    OptionContext.SetOmegaSkillMovieCutinById(bp.skill_id);
                }
                return true;
            }
            else
            {
                return OptionContext.enableOmegaSkillMovieCutin;   // 神撃の設定を取得
            }
        }

        return false;
    }

    /// <summary>
    /// 戦艦アタックムービーカットインの再生判定
    /// </summary>
    private static bool checkPlayBattleShipSkillMovie(BattleParam bp)
    {
        bool playCutin = false;
        if (!OptionContext.GetBattleShipSkillMovieCutinById(bp.skill_id))
        {
            OptionContext.SetBattleShipSkillMovieCutinById(bp.skill_id);
            playCutin = true;
        }
        else
        {
            playCutin = OptionContext.enableBattleShipSkillMovieCutin;   // 設定を取得
        }
        return playCutin;
    }

    /// <summary>
    /// マインドカットインの開始を要求
    /// </summary>
    public static bool MindCutinRequest(string pilotName, string mindName, string mindText, string pilotTextureName,
        bool isAwake = false, VoidDelegate onCutinEnd = null)
    {
        // The mind path also forces isAwake to false, so StartMindCutin only looks up the plain
        // texture name.
        isAwake = false;

        if (Instance != null)
        {
            return Instance.StartMindCutin(pilotName, mindName, mindText, pilotTextureName, isAwake, onCutinEnd);
        }
        else
        {
            if (onCutinEnd != null)
            {
                onCutinEnd();
            }
        }

        return false;
    }
    /// <summary>
    /// Takes no end callback. Returns false when there is no instance or no mana panel.
    /// </summary>
    public static bool CaptainManaCutinRequest(string serif, int bid)
    {
        if (Instance != null)
        {
            return Instance.StartCaptainManaCutin(serif, bid);
        }

        return false;
    }
    /// <summary>
    /// Same as the mana request but uses the damage panel and label.
    /// </summary>
    public static bool CaptainDamagedCutinRequest(string serif, int bid)
    {
        if (Instance != null)
        {
            return Instance.StartCaptainDamagedCutin(serif, bid);
        }

        return false;
    }

    /// <summary>
    /// Cancels only the mana panel; other cutins keep playing.
    /// </summary>
    public static void CaptainManaCutinCancel()
    {
        if (Instance != null)
        {
            Instance.CancelCaptainManaCutin();
        }
    }

    public static void CaptainDamagedCutinCancel()
    {
        if (Instance != null)
        {
            Instance.CancelCaptainDamagedCutin();
        }
    }

    /// <summary>
    /// 指定のカットインが再生中か？
    /// </summary>
    public static bool IsPlaying(Battle.UI.CutinType cutinType)
    {
        // Skill cutins are tracked by the manager flag because movies have no panel state; the
        // other kinds ask their panel, and a null panel counts as not playing.
        if (Instance == null)
        {
            return false;
        }
        switch (cutinType)
        {
            case Battle.UI.CutinType.Skill:
                if (Instance.m_isSkillPlaying)
                    return true;
                break;

            case Battle.UI.CutinType.Mind:
                if (Instance.m_mindCutinPanel != null && Instance.m_mindCutinPanel.IsPlaying)
                    return true;
                break;

            case Battle.UI.CutinType.Captain:
                if (Instance.m_captainCutinPanel != null && Instance.m_captainCutinPanel.IsPlaying)
                    return true;
                break;

            case Battle.UI.CutinType.ManaCharge:
                if (Instance.m_captainManaCutIn != null && Instance.m_captainManaCutIn.IsPlaying)
                    return true;
                break;

            case Battle.UI.CutinType.ShipDamage:
                if (Instance.m_captainDamagedCutIn != null && Instance.m_captainDamagedCutIn.IsPlaying)
                    return true;
                break;
        }

        // Cutin types not listed in the switch always report not playing.
        return false;
    }

    /// <summary>
    /// Calls straight through to the instance, so it must only be used after the singleton exists
    /// and Initialize has created the panels.
    /// </summary>
    public static void RedrawUI()
    {
        Instance.RedeawUI();
    }

    /// <summary>
    /// 指定のカットインが停止中か？
    /// </summary>
    public static bool IsStopping(Battle.UI.CutinType cutinType)
    {
        // Plain negation, so a missing instance counts as stopping.
        return !IsPlaying(cutinType);
    }

    /// <summary>
    /// Awake処理
    /// </summary>
    protected override void OnSingletonAwake()
    {

        // Initialization is deferred: Update runs WaitUIManager until UIManager is available.
        m_proc = new Procedure(WaitUIManager);
    }

    /// <summary>
    /// 返却される前の後始末処理
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        // Undoes Initialize: the UI group, the event subscription and Live2D.
        Termination();
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    private void Termination()
    {
        // Removes every panel created between BeginGroup and EndGroup in Initialize.
        UIManager.ClearGroup(CutinUIGroupName);

        Battle.CharaManager.OnCharaSelectionChange -= OnCharaSelectionChange;

        // 後処理
        live2d.Live2D.dispose();

    }

    /// <summary>
    /// 毎フレーム処理
    /// </summary>
    private void Update()
    {
        // m_proc may hold WaitUIManager, Initialize, the movie fallback timer or nothing.
        if (m_proc != null) m_proc.Execute();
    }

    /// <summary>
    /// マネージャーの準備を待たせる
    /// </summary>
    private void WaitUIManager()
    {
        // Polled every frame; once UIManager exists the next frame runs Initialize.
        if (UIManager.Instance != null)
        {
            m_proc.Func = Initialize;
        }
    }

    /// <summary>
    /// デバッグ用アセットロード
    /// </summary>
    public static void DebugCutinAssetLoad(System.Action onLoadEnd)
    {
        // Reserves every panel prefab plus the Live2D skill prefab, then downloads them in one
        // batch.
        SimpleDownloader.Manager.ReserveFile(PanelCutinMovieLine);
        SimpleDownloader.Manager.ReserveFile(PanelCutinCaptain);
        SimpleDownloader.Manager.ReserveFile(PanelCutinMovie);
        SimpleDownloader.Manager.ReserveFile(PanelCutinCaptainMana);
        SimpleDownloader.Manager.ReserveFile(PanelCutinCaptainDamaged);
        SimpleDownloader.Manager.ReserveFile(PanelCutinSkill);
        SimpleDownloader.Manager.ReserveFile(PanelCutinSkill);
        SimpleDownloader.Manager.ReserveFile(PanelCutinEnemy);
        SimpleDownloader.Manager.ReserveFile(PanelCutinMovieBroad);
        SimpleDownloader.Manager.ReserveFile(PanelChainInfo);
        SimpleDownloader.Manager.ReserveFile(PanelCutinMind);
        SimpleDownloader.Manager.ReserveFile("Assets/Design/Live2D/Prefabs/live2d_cutin_skill.prefab");
        // onLoadEnd runs whatever the download state is, so the caller is not told about failures.
        SimpleDownloader.Manager.ReserveDownload((state) =>
        {
            onLoadEnd();
        }, true);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Initialize()
    {
        // Cleared first so Initialize runs exactly once even though Update keeps executing m_proc.
        m_proc.Func = null;

        // グループを作って管理しやすいようにするよ～
        UIManager.BeginGroup(CutinUIGroupName);

        // カットインパネルのロード
        GameObject cutinPanel = UIManager.InstantiatePanel(PanelCutinCaptain);
        // Later code uses this panel directly without a null check, so the prefab must carry the
        // component.
        m_captainCutinPanel = cutinPanel.GetComponent<Battle.UI.PanelCutinCaptain>();

        // カットインムービーのロード
        m_moviePanelObject = UIManager.InstantiatePanel(PanelCutinMovie);              // パネルのインスタンス化

        // Looked up by hierarchy path, so renaming nodes in the movie prefab breaks this lookup.
        m_movieTexture = UIManager.GetUIObject("panel_cutin_movie/anc_center/null_movie/tex_movie").GetComponent<UITexture>();
        // Stays hidden until OnMoviePlayReady so no blank frame shows while the movie loads.
        m_moviePanelObject.SetActive(false);                            // 非アクティブに

        // カットイン・オープニングのロード
        GameObject skillCutinOpenPanel = UIManager.InstantiatePanel(PanelCutinMovieLine);
        m_skillCutinOpenObj = skillCutinOpenPanel.GetComponent<Battle.UI.PanelCtuinBase>();
        // The opening line panel starts hidden; StartSkillMovieCutin plays it.
        m_skillCutinOpenObj.gameObject.SetActive(false);

        // カットインマインドのロード
        GameObject mindCutinPanel = UIManager.InstantiatePanel(PanelCutinMind);
        m_mindCutinPanel = mindCutinPanel.GetComponent<Battle.UI.PanelCutinMind>();

        // キャプテンマナカットインのロード
        GameObject manaCutin = UIManager.InstantiatePanel(PanelCutinCaptainMana);
        m_captainManaCutIn = manaCutin.GetComponent<Battle.UI.PanelCutinCaptain>();
        // Path-based lookup of the mana label; if the layout changes, this lookup breaks.
        m_captainManaText =  UIManager.GetUIObject("panel_cutin_ship_mana/anc_bottom_left/null_cutin_ship_mana_layout/null_commentbroad_01/txt_mana").GetComponent<UILabel>();

        // キャプテンダメージカットインのロード
        GameObject damagedCutin = UIManager.InstantiatePanel(PanelCutinCaptainDamaged);
        m_captainDamagedCutIn = damagedCutin.GetComponent<Battle.UI.PanelCutinCaptain>();
        // Shares the mana layout node name but ends at txt_damage.
        m_captainDamagedText = UIManager.GetUIObject("panel_cutin_ship_damage/anc_bottom_left/null_cutin_ship_mana_layout/null_commentbroad_01/txt_damage").GetComponent<UILabel>();

        // スキルカットインのロード
        m_movieCutinPanel = UIManager.InstantiatePanel(PanelCutinMovieBroad).GetComponent<Battle.UI.PanelCutinSkill>();
        GameObject skillCutinPanel = UIManager.InstantiatePanel(PanelCutinSkill);
        m_skillCutinPanel = skillCutinPanel.GetComponent<Battle.UI.PanelCutinSkill>();

        // 対戦カットイン
        if (BattleDataManager.battle != null && BattleDataManager.battle.rule != null && BattleDataManager.battle.rule.isPVP)
        {
            GameObject skillEnemyCutinPanel = UIManager.InstantiatePanel(PanelCutinEnemy);
            m_enemyCutinPanel = skillEnemyCutinPanel.GetComponent<Battle.UI.PanelCutinSkill>();
        }

        // 演奏ボーナスのロード
        m_chainInfoObject = UIManager.InstantiatePanel(PanelChainInfo);
        // The chain panel is optional; every user checks m_chainInfoObject or chainInfo for null.
        if (m_chainInfoObject != null)
        {
            chainInfo = m_chainInfoObject.GetComponent<CutinChainInfo>();
            m_chainInfoObject.SetActive(false);
        }

        // Closes the "Cutin" group so Termination can clear all these panels together.
        UIManager.EndGroup();

        // キャラ選択変更時の後処理登録
        Battle.CharaManager.OnCharaSelectionChange += OnCharaSelectionChange;

        //キャプテンカットインのタッチリスナー登録
        m_captainCutinPanel.touchEvent.onClick = delegate (GameObject obj) 
        {
            // プロシージャ解除
            OnScreenTouched();
        };

        //Live2Dの初期化
        live2d.Live2D.init();


    }

    /// <summary>
    /// Turns each active widget off and back on, which leaves its state unchanged but forces it to
    /// refresh. GetComponentsInChildren without includeInactive skips inactive objects, so hidden
    /// panels are not touched.
    /// </summary>
    public void RedeawUI()
    {
        UIWidget[] uis = m_captainCutinPanel.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ui in uis)
        {
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
        }

        // While the movie panel itself is inactive this returns nothing, so only a visible movie
        // panel is refreshed.
        uis = m_moviePanelObject.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ui in uis)
        {
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
        }

        uis = m_skillCutinOpenObj.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ui in uis)
        {
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
        }

        uis = m_mindCutinPanel.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ui in uis)
        {
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
        }

        uis = m_captainManaCutIn.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ui in uis)
        {
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
        }

        uis = m_captainDamagedCutIn.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ui in uis)
        {
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
        }

        uis = m_skillCutinPanel.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ui in uis)
        {
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
            ui.gameObject.SetActive(!ui.gameObject.activeSelf);
        }

        // Mirrors the creation condition in Initialize, so the enemy panel exists whenever this
        // runs.
        if (BattleDataManager.battle != null && BattleDataManager.battle.rule != null && BattleDataManager.battle.rule.isPVP)
        {
            uis = m_enemyCutinPanel.gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget ui in uis)
            {
                ui.gameObject.SetActive(!ui.gameObject.activeSelf);
                ui.gameObject.SetActive(!ui.gameObject.activeSelf);
            }
        }

    }

    /// <summary>
    /// キャプテンマナカットインの開始
    /// </summary>
    private bool StartCaptainManaCutin(string serif, int bid)
    {
        // The serif is set before the panel check, so the label may change even when nothing
        // plays.
        if (m_captainManaText != null)
        {
            m_captainManaText.text = serif;
        }

        if (m_captainManaCutIn != null)
        {
            // The texture comes from the LoadCaptainTexture cache, so that must run for this bid
            // beforehand.
            Texture2D texture = m_captainTextureDict.GetSafely(bid);
            m_captainManaCutIn.Play(texture, null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// キャプテンダメージカットインの開始
    /// </summary>
    private bool StartCaptainDamagedCutin(string serif, int bid)
    {
        if (m_captainDamagedText != null)
        {
            m_captainDamagedText.text = serif;
        }

        if (m_captainDamagedCutIn != null)
        {
            Texture2D texture = m_captainTextureDict.GetSafely(bid);
            m_captainDamagedCutIn.Play(texture, null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stops the mana panel at once without waiting for its animation.
    /// </summary>
    private void CancelCaptainManaCutin()
    {
        if (m_captainManaCutIn != null)
        {
            m_captainManaCutIn.StopForced();
        }
    }

    private void CancelCaptainDamagedCutin()
    {
        if (m_captainDamagedCutIn != null)
        {
            m_captainDamagedCutIn.StopForced();
        }
    }

    /// <summary>
    /// キャプテンカットインの開始
    /// </summary>
    private bool StartCaptainCutin(string captainName, string captainSkillName, string captainComment, int bid, VoidDelegate onCutinEnd = null)
    {
        // The end callback is always honoured: it runs from the panel's finish, or immediately
        // when there is no panel.
        if (m_captainCutinPanel != null)
        {
            // カットイン開始
            Texture2D captainTexture = m_captainTextureDict.GetSafely(bid);
            Texture2D battleshipTexture = m_battleshipTextureDict.GetSafely(bid);
            // Both textures come from the bid caches; the panel also gets the skill name, captain
            // name and comment.
            m_captainCutinPanel.Play(captainTexture, battleshipTexture, captainSkillName, captainName, captainComment, () =>
            {
                if (onCutinEnd != null)
                {
                    onCutinEnd();
                }
            });
            // SE 再生
            SeManager.PlaySE(Battle.Sound.SEBattleDef.CAPTAIN_CUTIN);
            return true;
        }
        else
        {
            if (onCutinEnd != null)
            {
                onCutinEnd();
            }
        }

        return false;
    }

    /// <summary>
    /// マインドカットインの開始
    /// </summary>
    private bool StartMindCutin(string pilotName, string mindName, string mindText, string pilotTextureName,
        bool isAwake = false, VoidDelegate onCutinEnd = null)
    {
        isAwake = false;

        if (m_mindCutinPanel != null)
        {
            // パイロットテクスチャ名の後ろに"_awake"をつける（"_awake"つけるのはデマニアルサガのキャラだけです）
            string key = pilotTextureName + (isAwake ? "_awake" : string.Empty);

            // スキルカットイン開始
            Texture2D panelTexture = m_pilotTextureDict.GetSafely(key);
            m_mindCutinPanel.Play(panelTexture, pilotName, mindName, mindText, () =>
            {
                if (onCutinEnd != null)
                {
                    onCutinEnd();
                }
            });

            return true;
        }
        else
        {
            if (onCutinEnd != null)
            {
                onCutinEnd();
            }
        }

        return false;
    }

    /// <summary>
    /// スキルカットインの開始
    /// </summary>
    public bool StartSkillCutin(JOB_TYPE jobType, string pilotName, string skillName, string skillText, string pilotTextureName, string pilotLive2dName,
        bool isAwake = false, VoidDelegate onCutinEnd = null, bool isEnemy = false)
    {
        // Forced like the other entries, so the awake key is never built.
        isAwake = false;
        // Stored before the panel check, so a later end handler can still find this callback even
        // if no panel is used.
        m_onCutinEnd = onCutinEnd;

        //対象（自分、敵のAIだったら、敵）カットイン取得
        Battle.UI.PanelCutinSkill cutinPanel = null;

        // Reads BattleDataManager.battle.rule directly, so a battle must be loaded. Outside PVP
        // the own-side panel is always used.
        if (BattleDataManager.battle.rule.isPVP && isEnemy)
        {
            cutinPanel = m_enemyCutinPanel;

        }else
        {
            cutinPanel = m_skillCutinPanel;

            // 色変更
            cutinPanel.ChangeColorSprite(jobType);

        }

        if (cutinPanel != null)
        {

            //  live2dを描画するのは自分側のカットインだけなので、Panel_cutin_skill内でlive2dがセットされた場合のみ
            //  初期化処理を行うようになっている
            Live2DResourcePack l2dResorcePack = m_pilotLive2dResorceDict.GetSafely(pilotLive2dName);
            if (l2dResorcePack != null)
            {
                cutinPanel.InitLive2D(l2dResorcePack.m_model, l2dResorcePack.m_textures, l2dResorcePack.m_motion);
            }

            // パイロットテクスチャ名の後ろに"_awake"をつける（"_awake"つけるのはデマニアルサガのキャラだけです）
            string key = pilotTextureName + (isAwake ? "_awake" : string.Empty);

            // スキルカットイン開始
            cutinPanel.Play(
                m_pilotTextureDict.GetSafely(key),
                pilotName, skillName, skillText,
                jobType, OnSkillCutinEnd);

            // Sets m_isSkillPlaying and pauses the battle; OnSkillCutinEnd, passed to Play, undoes
            // both when the panel finishes.
            SkillCutinPostprocess();

            return true;
        }
        else
        {
            // With no panel the callback runs directly and the battle is never paused.
            if (onCutinEnd != null)
            {
                onCutinEnd();
            }
        }

        return false;
    }

    //撃砕カットイン

    public float StartGekitaiSkillCutin(DefeatBattleMain.CutInData cd, int count, VoidDelegate onCutinEnd = null)
    {
        // Returns the voice length so the caller can time the event; every path returns the same
        // value.
        m_onCutinEnd = onCutinEnd;

        float voiceTime = DefeatEventData.Instance.PlayVoice(cd.voice_id, cd.voice_name);//自分ボイス
        // Chains of 2 to 5 show their name, with -1 as the rate. A count of 5 with a movie name
        // plays that movie instead of the panel.
        if (Instance.m_chainInfoObject != null)
        {
            if (Instance.m_chainInfoName.ContainsKey(count))
            {
                if (chainInfo != null)
                {
                    // -1 is passed as the rate for this event chain display.
                    chainInfo.Show(m_chainInfoName[count], -1);
                }
                // For example, count 5 with a non-empty movieName starts the movie and returns
                // right away; count 4 goes on to the static panel.
                if (count == 5 && !StringExtensions.IsNullOrEmpty(cd.movieName))
                {
                    Instance.StartSkillMovieCutin(cd.jobType, cd.pilotName, cd.skillName, cd.skillText, cd.movieName, false, cd.omega, onCutinEnd);
                    return voiceTime;
                }
            }
        }

        // This event always uses the own-side panel, never the enemy one.
        Battle.UI.PanelCutinSkill cutinPanel = null;
        cutinPanel = m_skillCutinPanel;

        // 色変更
        cutinPanel.ChangeColorSprite(cd.jobType);
        if (cutinPanel != null)
        {
            //  live2dを描画するのは自分側のカットインだけなので、Panel_cutin_skill内でlive2dがセットされた場合のみ
            //  初期化処理を行うようになっている
            Live2DResourcePack l2dResorcePack = m_pilotLive2dResorceDict.GetSafely(cd.pilotLive2dName);
            if (l2dResorcePack != null)
            {
                cutinPanel.InitLive2D(l2dResorcePack.m_model, l2dResorcePack.m_textures, l2dResorcePack.m_motion);
            }

            // No awake suffix here; the texture name is used as given.
            string key = cd.pilotTextureName;

            // スキルカットイン開始
            cutinPanel.Play(
                m_pilotTextureDict.GetSafely(key),
                cd.pilotName, cd.skillName, cd.skillText,
                cd.jobType, OnSkillCutinEnd);

            // SkillCutinPostprocess skips the battle pause while DefeatEventData exists, so here
            // it only sets the playing flag.
            SkillCutinPostprocess();
            return voiceTime;
        }
        else
        {
            if (onCutinEnd != null)
            {
                onCutinEnd();
            }
        }

        return voiceTime;
    }

    /// <summary>
    /// One-shot flag: both end handlers read it, then reset it to false.
    /// </summary>
    public void SetSkillCutinEndUIHide()
    {
        skill_cutin_onend_systemui_hide = true;
    }

    public void ResetSkillCutinEndUIHide()
    {
        skill_cutin_onend_systemui_hide = false;
    }

    /// <summary>
    /// スキルカットイン(ムービー版)の開始
    /// </summary>
    private bool StartSkillMovieCutin(JOB_TYPE jobType, string pilotName, string skillName, string skillText, string movieName,
        bool isAwake, bool isOmega, VoidDelegate onCutinEnd, int movie_number = 0, VoidDelegate onSkiped = null)
    {
        // Forced false like the other entries, so the "_awake" pieces of the paths below are
        // always empty.
        isAwake = false;
        m_onCutinEnd = onCutinEnd;
        // Called at most once by SkipMovie when the player taps a playing movie.
        m_onSkiped = onSkiped;

        string moviePath;
        // Omega movies may be split into numbered parts. For example movieName "X" with
        // movie_number 2 gives "X_02.bcm", and movie_number 0 gives "X.bcm".
        if (isOmega)
        {
            string skm = movieName + ((isAwake ? "_awake" : string.Empty) + ".bcm");
            if (movie_number > 0)
            {
                skm = movieName + ((isAwake ? "_awake" : string.Empty) + "_" + movie_number.ToString("D2")) + ".bcm";
            }
            moviePath = "Assets/Design/Movies/Cutin/" + skm;
        }
        else
        {
            // Non-omega movies have one part, so later parts complete at once. They return true
            // without pausing or showing anything.
            if (movie_number > 1)
            {
                if (m_onCutinEnd != null)
                {
                    m_onCutinEnd();
                }
                return true;
            }
            moviePath = "Assets/Design/Movies/Cutin/" + movieName + ((isAwake ? "_awake" : string.Empty) + ".bcm");
        }

        // OnMoviePlayReady shows the panel when ready; OnSkillCutinEnd runs when playback ends.
        CriMovieManager.LoadMovieRequest(moviePath, m_movieTexture, true, false, OnMoviePlayReady, OnSkillCutinEnd);

        // Voice volume as a 0..1 fraction, 0 when voice is disabled. The float cast keeps the
        // division fractional: volumeVoice 5 over VOLUME_MAX 10 gives 0.5.
        float volume = (OptionContext.enableVoice ? OptionContext.volumeVoice : 0) / (float)OptionContext.VOLUME_MAX;
        CriMovieManager.SetVolume(volume);

        // 演出開始
        m_skillCutinOpenObj.Play(null);

        // The text overlay shows only for non-omega first parts; omega movies have no overlay.
        if (!isOmega)
        {
            if (movie_number <= 1)
            {
                if (m_movieCutinPanel != null)
                {
                    m_movieCutinPanel.Play(null, pilotName, skillName, skillText, jobType, null);
                }
            }
        }
        // Pauses the battle unless a defeat event is active, and marks a skill as playing until an
        // end handler runs.
        SkillCutinPostprocess();
        // The movie cover blocks UI-list input during the movie; the end handlers turn it off
        // again.
        if (SafeArea.CheckUseSafeArea())
        {
            //ムービー中のUIリストの発動防止
            Cover.Manager.SetActiveMovieCover(true);
        }
        // Fallback end while the movie is not ready; OnMoviePlayReady stops it. Each Update adds
        // fixedDeltaTime, not real time, and the movie is ended once the total passes 50. At 0.02
        // this takes 2501 frames.
        movieSkipTime = 0;
        // Replaces whatever m_proc held; OnMoviePlayReady and the end handlers set it back to
        // null.
        m_proc.Func = () =>
        {

            if ((movieSkipTime += Time.fixedDeltaTime) > 50)
            {
                OnSkillCutinEnd();
                // The timer is reset so a leftover count does not carry into the next movie.
                movieSkipTime = 0;
                if (SafeArea.CheckUseSafeArea())
                {
                    Cover.Manager.SetActiveMovieCover(false);
                }
            }
        };
        return true;
    }

    /// <summary>
    /// Hides only the skill, enemy and movie-text panels; the movie panel and the captain and mind
    /// panels are left as they are.
    /// </summary>
    public void HideCutinPanel()
    {
        if (m_skillCutinPanel != null)
        {
            m_skillCutinPanel.gameObject.SetActive(false);
        }

        if (m_enemyCutinPanel != null)
        {
            m_enemyCutinPanel.gameObject.SetActive(false);
        }

        if (m_movieCutinPanel != null)
        {
            m_movieCutinPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// スキルカットイン共通後処理
    /// </summary>
    /// <param name="isStop">戦闘を一時停止するならばtrue</param>
    private void SkillCutinPostprocess(bool isStop = true)
    {
        // 演出中なのでUIMangerに止めてもらうとおかしくなる
        m_isSkillPlaying = true;

        // 戦闘を止める
        if (isStop)
        {
            // A defeat event handles its own pausing, so the battle is not paused here.
            if (DefeatEventData.Instance != null) {
                // 撃砕イベント中はスルー
            }
            else if (BattleDataManager.battle.rule.isPVP)
            {
                // PVP and normal battles have separate managers, and the end handlers resume the
                // same one.
                PVPBattleManager.Inst.PauseGame(true);
            }
            else
            {
                BattleManager.Get().PauseGame(true);
            }
        }
    }

    /// <summary>
    /// Subscribed in OnMoviePlayReady and removed by the end handlers. onSkiped is cleared after
    /// one call so repeated taps do not fire it again.
    /// </summary>
    private void SkipMovie(Vector2 fingerPos)
    {
        if (CriMovieManager.IsPlaying)
        {
            if (m_onSkiped != null)
            {
                m_onSkiped.Invoke();
            }
            m_onSkiped = null;
            // Asks the movie manager to stop playback early.
            CriMovieManager.StopRequest();
        }
    }

    /// <summary>
    /// ムービー再生準備完了
    /// </summary>
    private void OnMoviePlayReady()
    {
        // 準備完了したら表示
        m_moviePanelObject.SetActive(true);
        // Clearing Func stops the not-ready fallback timer once the movie is ready.
        m_proc.Func = null;
        // Tap-to-skip is enabled only while a movie is visible.
        FingerGestures.OnTap += SkipMovie;
    }

    /// <summary>
    /// Same cleanup as OnSkillCutinEnd, but takes the callback as a parameter for paths that never
    /// started a cutin and so never stored m_onCutinEnd.
    /// </summary>
    private void OnSkillCutinSkipEnd(VoidDelegate onCutinEnd = null)
    {
        if (m_moviePanelObject != null)
        {
            FingerGestures.OnTap -= SkipMovie;
            m_moviePanelObject.SetActive(false);
        }
        if (m_chainInfoObject != null)
        {
            m_chainInfoObject.SetActive(false);
        }

        // The cover and the reinforcement overlay are only cleared when a callback is passed.
        if (onCutinEnd != null)
        {
            onCutinEnd();
            if (SafeArea.CheckUseSafeArea())
            {
                Cover.Manager.SetActiveMovieCover(false);
            }
            if (objReinforcement != null)
            {
                UIManager.RemoveUIObject(objReinforcement);
            }
        }

        // During a defeat event the battle was never paused, so it is not resumed here.
        if (DefeatEventData.Instance == null)
        {
            // 戦闘を再開
            if (BattleDataManager.battle.rule.isPVP)
            {
                PVPBattleManager.Inst.PauseGame(false);

                // SetSkillCutinEndUIHide makes this one end keep the PVP system buttons hidden.
                if (!skill_cutin_onend_systemui_hide)
                {
                    PVPInterfaceManager.Inst.DispSystemButton(true);
                }
            }
            else
            {
                InterfaceManager.Get()._panelBattleGUI.ChangeButtonVisible(true);
                BattleManager.Get().PauseGame(false);
            }
        }
        // フラグを解除
        m_proc.Func = null;
        // Resets the one-shot UI-hide flag and the playing flag, so IsAllStopping becomes true
        // again.
        skill_cutin_onend_systemui_hide = false;
        m_isSkillPlaying = false;
    }

    /// <summary>
    /// スキルカットイン演出終了
    /// </summary>
    private void OnSkillCutinEnd()
    {
        // Runs as the end callback of the panel or the movie, or from the fallback timer. It
        // undoes what StartSkillMovieCutin and SkillCutinPostprocess set up.
        if (m_moviePanelObject != null)
        {
            FingerGestures.OnTap -= SkipMovie;
            m_moviePanelObject.SetActive(false);
        }
        if (m_chainInfoObject != null)
        {
            m_chainInfoObject.SetActive(false);
        }

        // The cover and the overlay are only cleared when an end callback was stored.
        if (m_onCutinEnd != null)
        {
            m_onCutinEnd();
            if (SafeArea.CheckUseSafeArea())
            {
                Cover.Manager.SetActiveMovieCover(false);
            }

            if (objReinforcement != null)
            {
                UIManager.RemoveUIObject(objReinforcement);
            }
        }
        
        // Resumes whichever battle manager SkillCutinPostprocess paused, unless a defeat event is
        // active.
        if (DefeatEventData.Instance == null)
        {
            if (BattleDataManager.battle.rule.isPVP)
            {
                // 戦闘を再開
                PVPBattleManager.Inst.PauseGame(false);

                if (!skill_cutin_onend_systemui_hide)
                {
                    PVPInterfaceManager.Inst.DispSystemButton(true);
                }
            }
            else
            {
                InterfaceManager.Get()._panelBattleGUI.ChangeButtonVisible(true);
                BattleManager.Get().PauseGame(false);
            }
        }

        // フラグを解除
        m_proc.Func = null;
        skill_cutin_onend_systemui_hide = false;
        m_isSkillPlaying = false;

    }

    /// <summary>
    /// キャラ選択変更時の処理
    /// </summary>
    private void OnCharaSelectionChange(CharaBehavior previous, CharaBehavior current)
    {
        // A mind cutin is cancelled only when control moves away from a controllable character
        // that actually changed.
        if (previous != current
            && m_mindCutinPanel != null
            && previous != null
            && !previous._charaStatus.unControl)
        {
            // マインドカットイン中は強制キャンセル
            m_mindCutinPanel.StopForced();
        }
    }

    /// <summary>
    /// 画面がタッチされた時
    /// </summary>
    private void OnScreenTouched()
    {
        // Taps are ignored during the first second (CurrentTime 1.0) so an early tap cannot skip
        // the captain cutin at once.
        if (m_captainCutinPanel != null && m_captainCutinPanel.IsPlaying && m_captainCutinPanel.CurrentTime > 1.0f)
        {
            m_captainCutinPanel.StopForced();
        }
    }

    /// <summary>
    /// model検証用のスキルキックの起動リクエスト
    /// </summary>
    public static bool DebugSkillCutinRequest(string pilotLive2dName, bool isEnmey, Battle.UI.PanelCtuinBase.PlayEndCallback onPlayEnd)
    {
        if (Instance != null)
        {
            return Instance.StartSkillCutinDebug(pilotLive2dName, isEnmey, onPlayEnd);
        }

        return false;
    }

    /// <summary>
    /// モデル検証用フルスキルキック開始
    /// </summary>
    public bool StartSkillCutinDebug(string pilotLive2dName, bool isEnemy, Battle.UI.PanelCtuinBase.PlayEndCallback onPlayEnd)
    {
        // Loads the Live2D pack on demand. The enemy panel is created lazily because it only
        // exists in PVP otherwise.
        LoadPilotLive2DResorces(pilotLive2dName);

        if (m_enemyCutinPanel == null)
        {
            GameObject skillEnemyCutinPanel = UIManager.InstantiatePanel(PanelCutinEnemy);
            m_enemyCutinPanel = skillEnemyCutinPanel.GetComponent<Battle.UI.PanelCutinSkill>();
        }
        Battle.UI.PanelCutinSkill panel = null;

        if (isEnemy)
        {
            panel = m_enemyCutinPanel;
        }
        else
        {
            panel = m_skillCutinPanel;
        }

        Live2DResourcePack l2dResorcePack = m_pilotLive2dResorceDict.GetSafely(pilotLive2dName);

        // Without a pack nothing plays and false is returned; onPlayEnd is not called.
        if (l2dResorcePack != null)
        {
            panel.InitLive2D(l2dResorcePack.m_model, l2dResorcePack.m_textures, l2dResorcePack.m_motion);

            // Plays with no texture and fixed test strings, and passes onPlayEnd straight to the
            // panel instead of the manager's end handlers.
            panel.Play(null,
                "PILOT NAME(TEST)", "SKILL NAME(TEST)", "SKILL TEXT(TEST)",
                JOB_TYPE.FIGHTER, onPlayEnd);
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 立ち絵のテクスチャ名を渡す方式
    /// model検証用のスキルキックの起動リクエスト
    /// </summary>
    public static bool DebugSkillCutinRequestNormal(string pilotTexName, bool isEnemy, Battle.UI.PanelCtuinBase.PlayEndCallback onPlayEnd)
    {
        // Same as DebugSkillCutinRequest but uses a standing texture instead of Live2D.
        if (Instance != null)
        {
            return Instance.StartSkillCutinDebugNormal(pilotTexName, isEnemy, onPlayEnd);
        }

        return false;
    }

    /// <summary>
    /// カットインムービー、デバッグコマンド
    /// </summary>
    public static bool DebugCutinMovie(int baseId, System.Action end_function)
    {
        // Plays the unit's single cutin movie through the sequential debug player.
        if (Instance != null)
        {
            return Instance.StartDebugCutinMovie(baseId, end_function);
        }

        return false;
    }

    /// <summary>
    /// オメガスキル、デバッグコマンド
    /// </summary>
    public static bool DebugOmegaCutinMovie(int baseId, bool isVs = false, System.Action end_function = null)
    {
        // Collects the omega movies of all finisher skills, using the arena data when isVs is set.
        if (Instance != null)
        {
            return Instance.StartDebugOmegaCutinMovie(baseId, isVs, end_function);
        }

        return false;
    }

    private bool StartDebugCutinMovie(int baseId, System.Action end_function)
    {
        SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(baseId);
        // Null and empty movie names both mean the unit has no cutin movie.
        if (unitBase == null || unitBase.movie == null || unitBase.movie == string.Empty)
        {
            return false;
        }
        var list = new List<string>();
        list.Add(AssetPathUtil.CutinMovieNameToFullPath(unitBase.movie));
        StartDebugCutinMovie(list, end_function);
        return true;
    }

    private bool StartDebugOmegaCutinMovie(int baseId, bool isVs=false, System.Action end_function = null)
    {
        SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(baseId);
        // A unit without an omega flag plays nothing.
        if (unitBase == null || unitBase.skl_f_omega == 0)
        {
            return false;
        }

        var list = new List<string>();

        // Each of the three finisher slots is checked; ids below 1 are empty slots.
        foreach (int skill in new int[] { unitBase.skl_f1, unitBase.skl_f2, unitBase.skl_f3 })
        {
            if (skill < 1)
            {
                continue;
            }
            if (isVs)
            {
                SSvSkillFinisherArenaBaseData arena = DataContext.GetSkillFinisherOmegaArenaBaseData(skill, true, true);
                if (arena != null)
                {
                    list.AddRange(CreateOmegaMoviePathList(StructDefExtentions.ToMovieIndex(arena), arena.omega_movie));
                }

            }else
            {
                SSvSkillFinisherBaseData finisher = DataContext.GetSkillFinisherOmegaBaseData(skill, true);
                if (finisher!=null)
                {
                    list.AddRange(CreateOmegaMoviePathList(StructDefExtentions.ToMovieIndex(finisher), finisher.omega_movie));
                }
            }
        }

        // May be called with an empty list, which ends immediately.
        StartDebugCutinMovie(list, end_function);

        return true;
    }

    private void StartDebugCutinMovie(List<string> target, System.Action end_function)
    {
        // Refuses to start while any movie plays, and ends at once via end_function.
        if (CriMovieManager.IsPlaying)
        {
            if (end_function != null)
            {
                end_function();
            }
            return;
        }

        if (target.Count < 1)
        {
            if (end_function != null)
            {
                end_function();
            }
            return;
        }

        // The movie panel is found by name, not through m_moviePanelObject.
        PlayDebugCutinMovie(UIManager.GetUIObject("panel_cutin_movie"), target, end_function);
    }

    private void PlayDebugCutinMovie(GameObject moviePanel, List<string> target, System.Action end_function)
    {
        // Also the stop point of the chain: when the list is empty, end_function runs once.
        if (target.Count < 1)
        {
            if (end_function != null)
            {
                end_function();
            }
            return;
        }

        StartCoroutine(WaitDebugCutinMovie(moviePanel, target, end_function));
    }

    /// <summary>
    /// Plays the list one movie at a time. Each run removes the first path, downloads it, plays it,
    /// and on end calls PlayDebugCutinMovie again with the rest.
    /// </summary>
    private IEnumerator WaitDebugCutinMovie(GameObject moviePanel, List<string> target, System.Action end_function)
    {
        // Waits for any running movie to finish so two movies never play at once.
        yield return new WaitWhile(() => { return CriMovieManager.IsPlaying; });

        string movie = target[0];
        target.RemoveAt(0);

        SimpleDownloader.Manager.DownloadFile(movie, (state) => 
        {
            CriMovieManager.LoadMovieRequest(movie, m_movieTexture, true, false, () =>
            {
                moviePanel.SetActive(true);
                Cover.Manager.SetActiveMovieCover(true);
            }, () =>
            {
                CriMovieManager.StopRequest();
                moviePanel.SetActive(false);
                Cover.Manager.SetActiveMovieCover(false);

                // Recursion on the shortened list moves on to the next movie, or finishes when it
                // is empty.
                PlayDebugCutinMovie(moviePanel, target, end_function);
            });

            CriMovieManager.PlayRequest();
        }, false);
    }     

    /// <summary>
    /// オメガスキルムービーのパス一覧を作成
    /// </summary>
    public static List<string> CreateOmegaMoviePathList(int[] movieIndex, string omegaMovie)
    {
        // Builds one path per part index; for example indexes [1, 2] give two part paths of
        // omegaMovie. A null or empty array gives the single whole-movie path.
        var list = new List<string>();
        if (movieIndex != null && movieIndex.Length > 0)
        {
            for (int i = 0; i < movieIndex.Length; i++)
            {
                int id = movieIndex[i];
                list.Add(AssetPathUtil.CutinMovieContinueNameToFullPath(omegaMovie, id));
            }
        }
        else
        {
            // 連続なし
            list.Add(AssetPathUtil.CutinMovieNameToFullPath(omegaMovie));
        }

        return list;
    }
    

    /// <summary>
    /// 立ち絵のテクスチャ名を渡す方式
    /// model検証用のスキルキックの起動リクエスト
    /// </summary>
    public bool StartSkillCutinDebugNormal(string pilotTexName, bool isEnemy, Battle.UI.PanelCtuinBase.PlayEndCallback onPlayEnd)
    {
        // Creates the enemy panel on demand, as in StartSkillCutinDebug.
        if (m_enemyCutinPanel == null)
        {
            GameObject skillEnemyCutinPanel = UIManager.InstantiatePanel(PanelCutinEnemy);
            m_enemyCutinPanel = skillEnemyCutinPanel.GetComponent<Battle.UI.PanelCutinSkill>();
        }
        Battle.UI.PanelCutinSkill panel = null;

        if (isEnemy)
        {
            panel = m_enemyCutinPanel;
        }
        else
        {
            panel = m_skillCutinPanel;
        }

        // A panel that is already playing rejects the test, and false is returned.
        if(panel.IsPlaying)
        {
            return false;
        }

        string texPath = TextureUtil.GetFileFullPath(TextureUtil.Path.PILOT_CUTIN_L, pilotTexName);
        // Returns true before the texture arrives. If it fails to load, nothing plays and
        // onPlayEnd is never called.
        SimpleDownloader.Manager.DownloadFile(texPath, (state) => 
        {
            Texture2D texture = ResourceLoader.Load(texPath) as Texture2D;
            if (texture != null)
            {
                panel.Play(texture,
                    "PILOT NAME(TEST)", "SKILL NAME(TEST)", "SKILL TEXT(TEST)",
                    JOB_TYPE.FIGHTER, onPlayEnd);
            }
        }, true);

        return true;
    }

    /// <summary>
    /// Seconds counted by the movie fallback timer, reset at each movie start and after a timeout.
    /// </summary>
    private float movieSkipTime;
    /// <summary>
    /// Reinforcement overlay created by PVP requests and removed by the end handlers.
    /// </summary>
    private UnityEngine.GameObject objReinforcement;
    /// <summary>
    /// Skip callback of the current movie, set in StartSkillMovieCutin and used once by SkipMovie.
    /// </summary>
    private VoidDelegate m_onSkiped = null;
    /// <summary>
    /// When set, the next skill cutin end keeps the PVP system buttons hidden; both end handlers
    /// clear it.
    /// </summary>
    private bool skill_cutin_onend_systemui_hide;
}
