using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EpisodePlayer : MonoBehaviour {
  
  /// <summary>
  /// Sentinel passed to ToInt as the fallback, so a BG command whose text is not a number disables
  /// the background instead of loading one.
  /// </summary>
  public const int BgIDError = -999;
  /// <summary>
  /// SetBgTexture hides the background and drops its texture for this ID, loads nothing, and
  /// reports the background as ready.
  /// </summary>
  public const int BgIDClear = -1;
  /// <summary>
  /// Makes SetBgTexture load the fixed black texture at bgBlackTexPath instead of a numbered story
  /// background.
  /// </summary>
  public const int BgIDBlack = -2;
  public const int BgIDDefault = 0;
  
  [SerializeField] public GameObject _planeBG;
  [SerializeField] public Transform _baseTrans;
  
  // effect
  [SerializeField] public GameObject _nullEffect;
  [SerializeField] public Animation _effVaneine;
  [SerializeField] public Animation _effNewtype;
  [SerializeField] public Animation _effAnimTaw;
  
  // Log
  [SerializeField] public GameObject _btnLog;
  [SerializeField] public GameObject _nullBackLog;
  [SerializeField] public UIScrollView _dragPanel;
  [SerializeField] public UILabel _txtBkLog;
  [SerializeField] public BoxCollider _scrollCollider;
  [SerializeField] public UIScrollBar _scrollBar;

  // Bg
  [SerializeField] public UITexture _bgTex;
  [SerializeField] public Animation _bgChangeEffect;
  [SerializeField] public GameObject _bgFireEffect;

  // Item
  [SerializeField] public UITexture _itemTex;
  [SerializeField] public UILabel _itemLabel;
  
  // Character
  [SerializeField] public GameObject[] _nullCharacter;
  /// <summary>
  /// Per-slot arrays indexed by (int)EpisodeParser.CharaPosType. Awake sizes every derived array
  /// from _nullCharacter.Length, so _charaSprite and _charaTexHolder need at least that many
  /// entries; FaceClearAll and the ShakeChara coroutines also address slots 0 to 4 directly.
  /// </summary>
  [SerializeField] public GameObject[] _charaSprite;
  [SerializeField] public EpisodeCharaTextureHolder[] _charaTexHolder;
  [SerializeField] public EpisodeCharaTransformer _charaTexManager;
  
  // Select-Button
  [SerializeField] public GameObject _nullSelectButton;
  /// <summary>
  /// SetSelectCommand resizes every _selectBtn entry together with the _btnCollider entry of the
  /// same index, so both arrays need matching lengths; _buttonLabel gets one line of the select
  /// text each, and Select reads labels 0 and 1 for the backlog.
  /// </summary>
  [SerializeField] public Transform[] _selectBtn;
  [SerializeField] public BoxCollider[] _btnCollider;
  [SerializeField] public UILabel[] _buttonLabel;

  // Episode-Message
  [SerializeField] public GameObject _nullNameLabel;
  [SerializeField] public UILabel _charaName;
  [SerializeField] public UILabel _dialogTxt;
  [SerializeField] public Transform _bgTrans;
  [SerializeField] public Transform _dialogTrans;
  [SerializeField] public GameObject _nextIcon;
  
  // White-Effect
  [SerializeField] public TweenColor _effectTweener;
  [SerializeField] public TweenColor _alertTweener;

  // skip
  [SerializeField] public GameObject _btnSkip;
  
  // callback
  Action _onEpisodeFinish;
  /// <summary>
  /// Invoked from the download callback in LoadDramaAndDownload right after Initialize;
  /// _onEpisodeFinish, set by both load methods, is invoked only from EndEpisode.
  /// </summary>
  Action _onDownloadFinish;

  [HideInInspector] [SerializeField] public UISprite _sprBtnAuto;
  /// <summary>
  /// Player-toggled auto advance from Auto(); unlike the script's SP_CommandType.Auto it does not
  /// block Next, so taps still work while it is on.
  /// </summary>
  bool _isPressedAutoButton = false;
  /// <summary>
  /// Seconds Update waits after a line is fully shown before auto mode moves to the next item.
  /// </summary>
  readonly float _auto_mode_page_wait = 1.2f;	// ページ送り待機時間
  /// <summary>
  /// Default base wait per revealed character; GetWaitTime multiplies the current base by 1.5, so
  /// 0.04 gives 0.06 seconds per ordinary character.
  /// </summary>
  readonly float _msgWaitTime = 0.04f;
  /// <summary>
  /// The three faster base waits are chosen only by SetWindowEffect, and only while the script's
  /// auto mode is active.
  /// </summary>
  readonly float _msgWaitTimeFastest = 0.01f;
  readonly float _msgWaitTimeFaster = 0.02f;
  readonly float _msgWaitTimeFast = 0.03f;
  /// <summary>
  /// SetEpisode loads this into _tapCounter; Update counts it down, and Next swallows a tap that
  /// arrives before it runs out on a line that is already complete.
  /// </summary>
  readonly float _tapWaitTime = 0.2f;
  /// <summary>
  /// Characters appended per reveal step in Update; the last character of a line also takes the
  /// line break with it.
  /// </summary>
  readonly int _msgAddNum = 1;
  readonly float _fontScaleNormal = 1.0f;
  readonly float _fontScaleBig = 1.5f;

  readonly Color _effectColorRed = new Color(0.8f, 0.17f, 0.17f);
  readonly Color _effectColorBlue = new Color(0.17f, 0.17f, 0.8f);
  readonly Color _effectColorYellow = new Color(0.8f, 0.8f, 0.17f);
  readonly Color _effectColorGreen = new Color(0.17f, 0.8f, 0.17f);
  readonly Color _effectColorPink = new Color(1f, 0.4f, 0.71f);
  readonly Color _effectColorPurple = new Color(0.8f, 0.17f, 0.8f);

  readonly Color _effectColorSepiaBG = new Color(1f, 0.71f, 0.4f);
  readonly Color _effectColorSepiaChara = new Color(1f, 0.85f, 0.56f);
  readonly Color _effectColorSepiaGrayChara = new Color(0.5f, 0.38f, 0.19f);
  /// <summary>
  /// Scan-line overlay tints with partial alpha: the Com color is for the speaking slot, the
  /// ComGray color for a dimmed slot whose overlay still uses the scan-line shader.
  /// </summary>
  readonly Color _effectColorComChara = new Color(0.0f, 0.8f, 0.47f, 0.54f);
  readonly Color _effectColorComGrayChara = new Color(0.0f, 1f, 0.5f, 0.25f);
  
  /// <summary>
  /// Transparent white, used as the start color for fade-ins and the end color for fade-outs of
  /// characters and items.
  /// </summary>
  readonly Color _colorClear = new Color(1f, 1f, 1f, 0f);

  /// <summary>
  /// Lowest depth for character slots: after ArrangeCharaDepth slot positions occupy
  /// _charaDepthBase + 2 * rank, each effect overlay sits one above its slot, and items use +20
  /// (Item) or -2 (ItemBG).
  /// </summary>
  readonly int _charaDepthBase = 9;

  // name label color for backlog
  string _LogSelectColor = "00bfff";
  
  // Animation
  readonly string[] _charaAnimName = new string[] { string.Empty, string.Empty, string.Empty, "episode_shake_00", "episode_shake_side_00", string.Empty, string.Empty, string.Empty};

  private const string logPrefix = "[EpisodePlayer]";

  /// <summary>
  /// Loaded by SetBgTexture for BgIDBlack; its file name "system_black" is also what selects the
  /// larger widget size there.
  /// </summary>
  private const string bgBlackTexPath = "Assets/Resources/MenuUI/system/Texture/system_black.png";

  /// <summary>
  /// Set only by StorySkip, so callers can tell a skipped episode from one that ran to its end.
  /// </summary>
  public bool isSkipped { get; private set; }
  public string dramaName { get { return _currentDramaName; } }

  /// <summary>
  /// Kept in a field so the download-finished lambda in LoadDramaAndDownload can pass it to
  /// Initialize later.
  /// </summary>
  int _startBg;
  
  EpisodeParser _episodeParser = null;
  EpisodeAssetInfo _assetInfo = null;
  CommonAssetManager _assetManager = null;
  
  // Loaded Textures
  List<Texture2D> _loadedTex = null;
  List<Texture2D> _loadedBgTex = null;

  TweenColor _itemTweener;
  UITexture[] _charaTex;
  UITexture[] _charaTexEffect;
  /// <summary>
  /// Logical depth of each slot and the source of truth for which character is on top
  /// (IsCurrentCharaTopChara); SetCharaDepthAsTop copies it to the UITexture depths.
  /// </summary>
  int[] _charaDepth;
  TweenColor[] _charaTweenCol;
  TweenColor[] _charaTweenColEffect;
  TweenPosition[] _charaTweenPos;
  
  /// <summary>
  /// One fade-mask material per slot, created in Awake, so each slot can carry its own _FadeStart
  /// and _FadeEnd; SetEpisode writes them from the nickname tokens and the slide commands copy them
  /// to the new slot.
  /// </summary>
  public List<Material> _materialFade = new List<Material>();
  public List<Material> _materialFadeFace = new List<Material>();
  
  Animation[] _charaAnim;
  
  // resource for this episode
  List<string> _charaList = null;
  /// <summary>
  /// Chapter 0 of the parsed episode; its _episodeList is the script that _currentDramaIdx walks,
  /// and AddDialog appends to it.
  /// </summary>
  EpisodeParser.StoryChapterData _storychapterData = null;
  /// <summary>
  /// Character ID currently shown in each slot, or -1 when the slot is empty; SetEpisode compares
  /// it with the next speaker to decide between loading a new texture and recoloring the existing
  /// one.
  /// </summary>
  int[] _episodeChara = null;
  
  // status
  bool _isCharaTexReady = false;
  /// <summary>
  /// Cleared only by the BG cut coroutines while a texture swap is under way; the BG command
  /// advances only when this is true after SetBgTexture.
  /// </summary>
  bool _isBGTexReady = false;
  /// <summary>
  /// While true, Update, Next and SetEpisode do nothing; it starts true and only StartEpisode sets
  /// it to false.
  /// </summary>
  bool _isEpisodeDone = true;

  /// <summary>
  /// Set while the tutorial skip dialog is open, which freezes Update's text reveal; the dialog's
  /// third callback clears it.
  /// </summary>
  bool _isTextPause = false;

  // Episode params
  string _playerName = null;
  /// <summary>
  /// Index into _storychapterData._episodeList of the item being played; every advance increments
  /// it and calls SetEpisode, which ends the episode once it passes the list end.
  /// </summary>
  int _currentDramaIdx = 0;
  string _currentDramaName = null;
  string _currentTxt = null;
  int _currentOffset = 0;
  /// <summary>
  /// Index of the last Select item, recorded by SetSelectCommand; a SelectLoop item jumps back here
  /// to offer the same choice again.
  /// </summary>
  int _selectCommandIdx = 0;
  /// <summary>
  /// Accumulated backlog text with NGUI color tags; entries are separated by a blank line and
  /// OnSelectLog counts its lines to size the scroll area.
  /// </summary>
  string _backLogTxt = null;
  /// <summary>
  /// True after a SelectLoop re-presents a choice; while true, names, lines and the chosen option
  /// are not appended to the backlog again.
  /// </summary>
  bool _isSelectLoop = false;
  /// <summary>
  /// Last chosen button index; picking a different button during a loop clears _isSelectLoop so the
  /// new branch is logged.
  /// </summary>
  int _selIdx = -1;
  
  // Text Counter
  float _counter = 0.5f;
  // Text Wait Time
  float _curMsgWaitTime = 0.0f;
  /// <summary>
  /// Counts down in real time from _tapWaitTime; Next treats a positive value as a tap too soon
  /// after a line started.
  /// </summary>
  float _tapCounter = 0f;
  /// <summary>
  /// Real-time seconds spent on a fully shown line, compared with _auto_mode_page_wait by the
  /// auto-advance logic in Update.
  /// </summary>
  float _next_page_timer = 0.0f;
  
  // Character Move
  int _mulOutNum = 0;
  
  // Character Shake
  int _mulShakeNum = 0;
  
  // Base Effect
  public Shader _shaderDefault;
  public Shader _shaderSepia;
  public Shader _shaderScanLine;
  public Shader _shaderFade;
	public Material _materialScanLine;
  
  /* Window Effect */
  // white effect code
  bool _isEffectIn = false;
  // dialog effect code
  bool _shakeBG = false;
  // bg_filter code
  bool _isGrayScaleMode = false;
  /// <summary>
  /// Colour modes set by the BG_COLOR command; SetEpisode checks sepia before grayscale when
  /// coloring speaking and dimmed characters, and EndEpisode and ResetEffect clear both.
  /// </summary>
  bool _isSepiaMode = false;

  // alert
  bool _isAlertMode = false;

  // skip / backlog state
  bool m_isNowSkipWork = false;
  /// <summary>
  /// True before StartEpisode, which makes HideBackLog return without closing the backlog panel.
  /// </summary>
  bool m_is_disable_touch_backlog = false;
  /// <summary>
  /// Tutorial sub-step captured just before an area skip is requested; CoroutineWaitSkipRequest
  /// decides on a scene change from it after the request succeeds.
  /// </summary>
  Tutorial.TutorialSubStep m_prevStep;
  
  // control command
  EpisodeParser.SP_CommandType _spCommand = EpisodeParser.SP_CommandType.Max;
  /// <summary>
  /// Max means no character command is running; any other value makes Next ignore taps until
  /// NextCharaEvent or the immediate-advance path of ExecCharaCommand resets it.
  /// </summary>
  EpisodeParser.Chara_CommandType _charaCommand = EpisodeParser.Chara_CommandType.Max;
  /// <summary>
  /// Same as _charaCommand for normal commands, except that Next still accepts taps while it holds
  /// QuakeStart.
  /// </summary>
  EpisodeParser.Normal_CommandType _normalCommand = EpisodeParser.Normal_CommandType.Max;

  /// <summary>
  /// Builds the per-slot component caches from the inspector arrays and leaves the player hidden
  /// and idle. Each slot needs an Animation and a TweenPosition on its _nullCharacter object, a
  /// UITexture and a TweenColor on its _charaSprite object, and a child named CharaEffect carrying
  /// a UITexture and a TweenColor; a missing one leaves a null that the following lines
  /// dereference.
  /// </summary>
  void Awake() {
    // The shaders are looked up by name; later code compares shader names with
    // "Heaven/UI/Unlit-Fade-Mask" and "Heaven/UI/Unlit-Scan-Line", so those strings must match the
    // names used here.
    _shaderDefault = Shader.Find("Unlit/Transparent Colored");
    _shaderSepia = Shader.Find("Heaven/UI/Unlit-Sepia");
    _shaderScanLine = Shader.Find("Heaven/UI/Unlit-Scan-Line");
    _shaderFade = Shader.Find("Heaven/UI/Unlit-Fade-Mask");

    // The slot count for every derived array comes from _nullCharacter, not from _charaSprite.
    int charaSpriteNum = _nullCharacter.Length;
    _charaAnim = new Animation[charaSpriteNum];
    _charaTex = new UITexture[charaSpriteNum];
    _charaTexEffect = new UITexture[charaSpriteNum];
    _charaDepth = new int[charaSpriteNum];
    _charaTweenCol = new TweenColor[charaSpriteNum];
    _charaTweenColEffect = new TweenColor[charaSpriteNum];
    _charaTweenPos = new TweenPosition[charaSpriteNum];
    
    _materialFade = new List<Material>();
    _materialFadeFace = new List<Material>();
    // One fade material per slot, so the fade parameters of one character do not leak into another
    // slot.
    for (int idx = 0; idx < charaSpriteNum; idx++)
    {
      _materialFade.Add(new Material(_shaderFade));
      _materialFadeFace.Add(new Material(_shaderFade));
    }

    // Every tweener starts disabled so nothing animates until a Tween method sets from, to and
    // duration and enables it.
    _itemTweener = _itemTex.GetComponent<TweenColor>();
    _itemTweener.enabled = false;
    for (int i = 0; i < charaSpriteNum; i++)
    {
      _charaAnim[i] = _nullCharacter[i].GetComponent<Animation>();
      _charaTex[i] = _charaSprite[i].GetComponent<UITexture>();
      _charaTexEffect[i] = _charaSprite[i].transform.Find("CharaEffect").GetComponent<UITexture>();
      _charaDepth[i] = _charaDepthBase;
      
      _charaTweenCol[i] = _charaSprite[i].GetComponent<TweenColor>();
      _charaTweenCol[i].enabled = false;

      _charaTweenColEffect[i] = _charaTexEffect[i].gameObject.GetComponent<TweenColor>();
      _charaTweenColEffect[i].enabled = false;

      _charaTweenPos[i] = _nullCharacter[i].GetComponent<TweenPosition>();
      _charaTweenPos[i].enabled = false;
    }

    // The whole stage stays hidden until StartEpisode activates _baseTrans.
    _baseTrans.gameObject.SetActive(false);
    _nullEffect.SetActive(false);
    HideSkipButton(true);
    // The backlog panel is left active but touch-locked; Update treats an active backlog like a
    // pending choice and will not auto-advance, and StartEpisode later closes it and unlocks it.
    _nullBackLog.SetActive(true);
    m_is_disable_touch_backlog = true;
    _txtBkLog.text = string.Empty;
    _backLogTxt = string.Empty;

    _isSelectLoop = false;
    _selIdx = -1;
    _counter = 0.5f;
    
    _charaName.text = string.Empty;
    _dialogTxt.text = string.Empty;

    _curMsgWaitTime = _msgWaitTime;

    // Filled with -1 by StartEpisode; the array is only created here.
    _episodeChara = new int[charaSpriteNum];
    _isCharaTexReady = false;
    _isBGTexReady = false;
    _isEffectIn = false;
    _shakeBG = false;
    _isEpisodeDone = true;
    
    // Loaded Textures
    _loadedTex = new List<Texture2D>();
    _loadedBgTex = new List<Texture2D>();

    // resource for this episode
    _charaList = new List<string>();
    _storychapterData = null;

    _mulOutNum = 0;

    isSkipped = false;
  }
  
  // Use this for initialization
  void Start () {
  }
  
  /// <summary>
  /// Stops every coroutine and all common sound effects, then drops the texture, material and
  /// shader references held by the UI widgets. The textures themselves are only unreferenced here,
  /// not destroyed; asset release is left to Unload.
  /// </summary>
  void OnDestroy()
  {
    StopAllCoroutines();
    
		SeManager.StopAllSE("se_Common_cue_sheet");
		
    // Nulling these lists also makes later IsTextureExist calls return false instead of searching
    // stale entries.
    if(_loadedTex != null) {
      _loadedTex.Clear();
      _loadedTex = null;
    }
    
    if(_charaList != null) {
      _charaList.Clear();
      _charaList = null;
    }
    
    if(_bgTex != null) {
      _bgTex.mainTexture = null;
    }
    
    if(_charaTex != null) {
      for(int i = 0; i < _charaTex.Length; i++) {
        if(_charaTex[i] != null) {
          _charaTex[i].mainTexture = null;
          _charaTex[i].material = null;
          _charaTex[i].shader = null;
        }
      }
    }
    
    if(_charaTexEffect != null) {
      for(int i = 0; i < _charaTexEffect.Length; i++) {
        if(_charaTexEffect[i] != null) {
          _charaTexEffect[i].mainTexture = null;
          _charaTexEffect[i].material = null;
          _charaTexEffect[i].shader = null;
        }
      }
    }

    if(_charaAnim != null) {
      for(int i = 0; i < _charaAnim.Length; i++) {
        if(_charaAnim[i] != null) {
          _charaAnim[i].Stop();
        }
      }
    }

    _episodeParser = null;
  }
  
  /// <summary>
  /// Parses the episode text twice: EpisodeParser yields the playable item list and
  /// EpisodeAssetInfo yields the start background, asset list and voice characters. Initialize then
  /// runs synchronously with that start background; its return value is discarded.
  /// </summary>
  public void LoadDramaData(string episodeData, Action endStory) {
    _episodeParser = new EpisodeParser(episodeData);
    
    _assetInfo = new EpisodeAssetInfo();
    _assetInfo.IncrimentalParse(episodeData);
    
    _onEpisodeFinish = endStory;
    
    // Everything Initialize needs is already parsed here, so playback can start as soon as this
    // call returns.
    Initialize(_assetInfo.StartBgID);
  }
  
  /// <summary>
  /// Same parsing as LoadDramaData, but Initialize is deferred until CommonAssetManager has
  /// finished downloading _assetInfo.AssetList. Until the download callback runs, _storychapterData
  /// is not built, so StartEpisode should wait for endDownload.
  /// </summary>
  public void LoadDramaAndDownload(string episodeData, Action endDownload, Action endStory) {
    _episodeParser = new EpisodeParser(episodeData);
    
    _assetInfo = new EpisodeAssetInfo();
    _assetInfo.IncrimentalParse(episodeData);
    
    _startBg = _assetInfo.StartBgID;
    _onEpisodeFinish = endStory;
    _onDownloadFinish = endDownload;

    _assetManager = new CommonAssetManager(_assetInfo.AssetList, true);
    _assetManager.DownloadStart(() => {
      // Initialize runs before endDownload is invoked, so a caller reacting to endDownload finds
      // the textures already loaded.
      Initialize(_startBg);

      if (_onDownloadFinish != null)
      {
        _onDownloadFinish();
      }
    });
  }

  /// <summary>
  /// Releases the story voices that Initialize loaded and the downloaded asset set; both steps are
  /// skipped when the corresponding object was never created, so calling this before any load does
  /// nothing.
  /// </summary>
  public void Unload() {
    if (_assetInfo != null)
    {
      var list = _assetInfo.VoiceCharaList;
      foreach(var chara in list)
      {
        VoiceManager.UnloadStoryVoice(chara);
      }
    }

    if(_assetManager != null)
    {
      _assetManager.Unload();
    }
  }

  /// <summary>
  /// Prepares one playback: resets the cursor, hides the stage, scans every item to collect the
  /// character, face and item textures it needs, loads them, loads the start background and loads
  /// the story voices. Returns false only when no parser exists.
  /// </summary>
  public bool Initialize(int startBgID)
  {
    // Both ready flags are raised first, so an early return leaves them true; the character flag
    // is lowered again only when there are textures to load.
    _isCharaTexReady = true;
    _isBGTexReady = true;

    if(_episodeParser == null)
    {
      return false;
    }
    // Only chapter 0 of the parsed data is ever played.
    _storychapterData = _episodeParser.GetStoryChapterData(0);
    _currentDramaName = "Episode";

    InitEpisode();
    
    _planeBG.SetActive(true);
    _bgTex.enabled = false;
    _bgTex.mainTexture = null;
    for(int i = 0; i < _charaTex.Length; i++) {
      _charaTex[i].enabled = false;
    }
    for(int i = 0; i < _charaTexEffect.Length; i++) {
      _charaTexEffect[i].enabled = false;
    }
    for(int j = 0; j < _charaDepth.Length; j++) {
      // Initial depth layout, the same one ArrangeCharaDepth produces: with base 9, slot 0 gets 9
      // (overlay 10), slot 1 gets 11 (overlay 12), slot 2 gets 13 (overlay 14).
      _charaDepth[j] = _charaTex[j].depth = (_charaDepthBase + j * 2);
      _charaTexEffect[j].depth = (_charaDepthBase + j * 2 + 1);
    }
    
    // Only character IDs in this list get textures queued; other IDs are still played but have
    // nothing loaded for them.
    ArrayList charaPoslist = _episodeParser.GetCharaList();

    string charaTex = string.Empty;
    string faceTex = string.Empty;
    string[] itemTex;
    foreach(EpisodeParser.EpisodeItem e_data in _storychapterData._episodeList)
    {
      // Item and ItemBG items carry "name:scaleX:scaleY:label" in the dialog field; only the name
      // before the first colon is needed to load the texture.
      EpisodeParser.Normal_CommandType nCmd = _episodeParser.IsNormalCommand(e_data._charaNickName);
      charaTex = string.Empty;
      faceTex = string.Empty;
      if(nCmd == EpisodeParser.Normal_CommandType.Item || nCmd == EpisodeParser.Normal_CommandType.ItemBG)
      {
        // The item texture is loaded at once through WarmupItemTexture; the Contains test is
        // against _charaList, which holds only character names, so each occurrence of an item
        // loads it again.
        itemTex = e_data._dialog.Split(':');
        charaTex = itemTex[0];
        if(charaTex.Length > 0 && !_charaList.Contains(charaTex))
        {
          WarmupItemTexture(charaTex);
        }
      }
      else if(e_data._charaID > -1)
      {
        // Nickname format is "name:reverse:effect:face"; token 3 is a face name except when the
        // effect is fade or com_fade, where tokens 3 and 4 are fade values, matching the parsing
        // in SetEpisode.
        string[] nickTokens = e_data._charaNickName.Split(':');
        if(nickTokens.Length > 3
           && nickTokens[2] != "fade"
           && nickTokens[2] != "com_fade"
           && nickTokens[3] != string.Empty)
        {
          faceTex = nickTokens[3];
        }
        if(e_data._charaID > 0 && charaPoslist.Contains(e_data._charaID))
        {
          // IDs become five-digit texture names: ID 12 gives "00012", and with face token "f1" a
          // second entry "00012_f1" is queued as well.
          charaTex = string.Format("{0:D5}", e_data._charaID);
          if(!IsTextureExist(charaTex))
          {
            if(!_charaList.Contains(charaTex)) {
              _charaList.Add(charaTex);
            }
            if(faceTex != string.Empty && !_charaList.Contains(charaTex + "_" + faceTex))
            {
              _charaList.Add(charaTex + "_" + faceTex);
            }
          }
        }
      }
    }
    
    // load Charactor Texture
    if(_charaList.Count > 0) {
      // Loading is synchronous; WarmupCharaTexture raises _isCharaTexReady again before returning.
      _isCharaTexReady = false;
      WarmupCharaTexture();
    }
    
    // load background
    SetBgTexture(startBgID);

    // A voice set is loaded for every character the asset info lists, whether or not that
    // character has a dialog line.
    var list = _assetInfo.VoiceCharaList;
    foreach(var chara in list)
    {
      VoiceManager.LoadStoryVoice(chara);
    }

    return true;
  }

  /// <summary>
  /// Linear search of _loadedTex by texture name; Initialize uses it so a character whose texture
  /// is already loaded is not queued again.
  /// </summary>
  public bool IsTextureExist(string name)
  {
    if(_loadedTex != null && _loadedTex.Count > 0)
    {
      foreach(Texture2D endtex in _loadedTex)
      {
        if(endtex != null && endtex.name == name) {
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Shows background bgID on _bgTex. BgIDClear hides the widget and returns at once; BgIDBlack and
  /// regular IDs resolve to a file path, a texture of the same name already shown is kept, and
  /// otherwise the file is loaded. When the load returns null the method returns with the old
  /// texture and _isBGTexReady untouched, and the BG command reads that flag to decide whether to
  /// advance.
  /// </summary>
  public void SetBgTexture(int bgID)
  {
    string bgFilePath = string.Empty;
    switch(bgID) {
    case BgIDClear:
      _bgTex.enabled = false;
      _isBGTexReady = true;
      _bgTex.mainTexture = null;
      
      return;
    case BgIDBlack:
      bgFilePath = bgBlackTexPath;
      break;
    default:
      bgFilePath = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_BG, bgID);
      break;
    }

    // Compares by file name without extension, so "…/system_black.png" matches a texture named
    // "system_black".
    string texName = System.IO.Path.GetFileNameWithoutExtension(bgFilePath);
    if(_bgTex.mainTexture != null
       && _bgTex.mainTexture.name == texName) {
      _isBGTexReady = true;
      return;
    }

    Texture2D bgTexture = ResourceLoader.Load(bgFilePath) as Texture2D;
    if( bgTexture == null )
    {
      return;
    }
    _bgTex.mainTexture = bgTexture;
    _bgTex.MarkAsChanged();
    _bgTex.enabled = true;
    _isBGTexReady = true;

    // The widget size is fixed per texture: the black texture gets 4096 by 4096, every other
    // background 1156 by 703.
    if( _bgTex.mainTexture.name == "system_black")
    {
      _bgTex.width = 4096;
      _bgTex.height = 4096;
      
    }
    else {
      
      _bgTex.width = 1156;
      _bgTex.height = 703;
    }
  }
  /// <summary>
  /// Returns the entry of _loadedBgTex with the given name, or null when none matches.
  /// </summary>
  private Texture2D IsBgTexExist(string name) {
    foreach(Texture2D bgTex in _loadedBgTex){
      if(bgTex.name == name) {
        return bgTex;
      }
    }
    
    return null;
  }


  /// <summary>
  /// Resets the stage for a run and plays the item at _currentDramaIdx, which Initialize has set to
  /// 0; this method does not rewind the cursor itself. logButtonEnable controls only whether the
  /// backlog button is shown.
  /// </summary>
  public void StartEpisode(bool logButtonEnable=true) {
    if (_baseTrans == null) {
      return;
    }
    _baseTrans.gameObject.SetActive(true);
    _nullEffect.SetActive(true);
    HideSkipButton(false);
    _dragPanel.DisableSpring();
    _scrollBar.value = 0f;
    _scrollBar.alpha = 0f;
    _txtBkLog.text = string.Empty;
    _backLogTxt = string.Empty;
    _isSelectLoop = false;
    _selIdx = -1;
    _mulOutNum = 0;
    _nullBackLog.SetActive(false);
    // From here on HideBackLog can close the backlog panel.
    m_is_disable_touch_backlog = false;
    _btnLog.SetActive(logButtonEnable);

    ClearEffects();
    ClearCommandColor();
    
    _shakeBG = false;
    _isEffectIn = false;
    
    // Every slot is emptied; -1 in _episodeChara makes SetEpisode load the texture anew the first
    // time a character speaks.
    for(int i = 0; i < _charaTex.Length; i++) {
      _charaSprite[i].SetActive(false);
      _episodeChara[i] = -1;
    }

    for(int i = 0; i < _charaTexEffect.Length; i++) {
      // Overlays are pre-tinted with the scan-line color but stay disabled until a com effect
      // switches them on.
      _charaTexEffect[i].color = _effectColorComChara;
      _charaTexEffect[i].enabled = false;
    }
    _itemTex.gameObject.SetActive(false);
    _nullSelectButton.SetActive(false);
    _nullNameLabel.SetActive(false);
    _nextIcon.SetActive(false);
    
    // Must come before SetEpisode, which returns at once while _isEpisodeDone is true.
    _isEpisodeDone = false;
    
    SetEpisode();
  }

  public void HideSkipButton(bool hide)
  {
    _btnSkip.SetActive(!hide);
  }
  
  public bool IsDone() {
    return _isEpisodeDone;
  }
  
  public bool IsCharaTexReady() {
    return _isCharaTexReady;
  }
  
  public bool IsBgTexReady() {
    return _isBGTexReady;
  }

  /// <summary>
  /// Appends an item to the chapter being played; _storychapterData exists only after Initialize.
  /// </summary>
  public void AddDialog(EpisodeParser.EpisodeItem item)
  {
    _storychapterData.AddEpisode(item);
  }
  
  /// <summary>
  /// Resets the effect layer. Known children are hidden or have their animation stopped and their
  /// first child hidden; "bg_cut_anim" is left alone; any other child of _nullEffect is destroyed.
  /// Afterwards every slot animation is stopped and reset to its first frame, and both overlay
  /// tweeners are disabled and hidden.
  /// </summary>
  private void ClearEffects() {
    int childNum = _nullEffect.transform.childCount;
    Transform childTrans = null;
    // Walks the children backwards because DestroyImmediate removes a child at once, and going
    // from the end keeps the lower indices valid.
    for(int j = childNum - 1; j >= 0 ; j--) {
      childTrans = _nullEffect.transform.GetChild(j);
      
      if(childTrans.name == "FadeEffect") {
        childTrans.gameObject.SetActive(false);
      }
      else if(childTrans.name == "FireEffect") {
        childTrans.gameObject.SetActive(false);
      }
      else if(childTrans.name == "AlertEffect") {
        childTrans.gameObject.SetActive(false);
      }
      else if(childTrans.name == "bg_cut_anim") {
        continue;
      }
      else if(childTrans.name == "anim_newtype") {
        _effNewtype.Stop();
        Transform child = null;
        if (_effNewtype.transform.childCount > 0)
        {
          child = _effNewtype.transform.GetChild(0);
          if (child != null)
          {
            child.gameObject.SetActive(false);
          }
        }
      }
      else if(childTrans.name == "anim_vaneine") {
        _effVaneine.Stop();
        Transform child = null;
        if (_effVaneine.transform.childCount > 0)
        {
          child = _effVaneine.transform.GetChild(0);
          if (child != null)
          {
            child.gameObject.SetActive(false);
          }
        }
      }
      else {
        DestroyImmediate(childTrans.gameObject);
      }
    }
    _effAnimTaw.Stop();
    for(int j = 0; j < _charaAnim.Length; j++) {
      if(_charaAnim[j] == null) {
        continue;
      }
      
      // Sampling the clip at time 0 after Stop puts the character back into the clip's first-frame
      // pose instead of leaving it wherever the animation stopped.
      _charaAnim[j].Stop();
      _charaAnim[j].clip.SampleAnimation(_charaAnim[j].gameObject, 0.0f);
    }

    _effectTweener.enabled = false;
    _effectTweener.gameObject.SetActive(false);
    _alertTweener.enabled = false;
    _alertTweener.gameObject.SetActive(false);
  }
  
  /// <summary>
  /// Puts the background and every slot and overlay back to white with the default shader. The
  /// tweeners' from and to are also set to white so a tweener enabled later does not reapply an old
  /// tint.
  /// </summary>
  private void ClearCommandColor() {
    if(_bgTex != null) {
      _bgTex.color = Color.white;
      _bgTex.shader = _shaderDefault;
    }
    for(int j = 0; j < _charaTex.Length; j++) {
      if(_charaTex[j] != null) {
        _charaTex[j].color = Color.white;
        _charaTex[j].shader = _shaderDefault;
      }

      if(_charaTweenCol[j] != null) {
        _charaTweenCol[j].to = Color.white;
        _charaTweenCol[j].from = Color.white;
      }
    }
    for(int j = 0; j < _charaTexEffect.Length; j++) {
      if(_charaTexEffect[j] != null) {
        _charaTexEffect[j].color = Color.white;
        _charaTexEffect[j].shader = _shaderDefault;
      }

      if(_charaTweenColEffect[j] != null) {
        _charaTweenColEffect[j].to = Color.white;
        _charaTweenColEffect[j].from = Color.white;
      }
    }
  }
  
  /* Effect Methods */
  public void FadeIn(Color col, float duration, int depth) {
    _effectTweener.gameObject.SetActive(true);
    
    Vector3 v = _effectTweener.transform.localPosition;
    if(depth < 0) {
      v.z = -7.0f;
    }
    else {
      v.z = 2.0f;
    }
    _effectTweener.transform.localPosition = v;

    // With col black (0,0,0,1) the tween runs from (0,0,0,0) to (0,0,0,1).
    Color color_to = col;
    Color color_from = color_to;
    color_from.a = 0f;
    _effectTweener.value = color_from;
    _effectTweener.from = color_from;
    _effectTweener.to = color_to;
    _effectTweener.duration = duration;
    _effectTweener.delay = 0f;
    _effectTweener.steeperCurves = false;
    _effectTweener.enabled = true;
    
    _effectTweener.ResetToBeginning();
    StartCoroutine("ExecFadeIn", duration);
  }
  
  public void FadeOut(float duration) {
    FadeOut(duration, 0f);
  }
  
  /// <summary>
  /// Reverses the overlay tween: it starts at the tweener's current to color made opaque and ends
  /// at its current from color made transparent. The script's FadeIn command sets the to color just
  /// before calling this, so the screen clears from that color; ExecFadeOut then advances the
  /// script after duration.
  /// </summary>
  public void FadeOut(float duration, float delay) {
    _effectTweener.gameObject.SetActive(true);
    _effectTweener.duration = duration;
    _effectTweener.delay = delay;
    _effectTweener.steeperCurves = false;
    Color color_from = _effectTweener.from;
    color_from.a = 0f;
    Color color_to = _effectTweener.to;
    color_to.a = 1f;
    _effectTweener.value = color_to;
    _effectTweener.from = color_to;
    _effectTweener.to = color_from;
    _effectTweener.enabled = true;
    
    _effectTweener.ResetToBeginning();
    StartCoroutine("ExecFadeOut", duration);
  }
  
  /// <summary>
  /// Flashes the overlay count times in col at z -7, using a 0.1 second rise with steeper curves;
  /// ExecMultipleFlash runs the cycles and advances the script when they are done.
  /// </summary>
  public void Flash(Color col, int count) {
    _effectTweener.gameObject.SetActive(true);
    
    Vector3 v = _effectTweener.transform.localPosition;
    v.z = -7.0f;
    _effectTweener.transform.localPosition = v;
    
    Color color_to = col;
    Color color_from = color_to;
    color_from.a = 0f;
    _effectTweener.from = color_from;
    _effectTweener.to = color_to;
    _effectTweener.duration = 0.1f;
    _effectTweener.steeperCurves = true;
    _effectTweener.enabled = true;
    
    _isEffectIn = true;
    StartCoroutine("ExecMultipleFlash", count);
  }
  
  /// <summary>
  /// Each cycle replays the rise, waits for it, starts FlashOut for 0.5 seconds and waits again.
  /// The waits count 0.1 second steps up to duration × Time.timeScale; at timeScale 1 that is one
  /// step for the rise and about five for the fall, so roughly 0.6 seconds per flash.
  /// </summary>
  IEnumerator ExecMultipleFlash(int count)
  {
    float time = 0;
    
    for(int i = 0; i < count; i++)
    {
      _effectTweener.ResetToBeginning();
      _effectTweener.Play(true);
      
      time = 0;
      while(time < (0.1f * Time.timeScale))
      {
        time += 0.1f;
        yield return new WaitForSeconds(0.1f);
      }
      
      FlashOut(0.5f);
      
      time = 0;
      while(time < (0.5f * Time.timeScale))
      {
        time += 0.1f;
        yield return new WaitForSeconds(0.1f);
      }
      
    }
    // Only this coroutine advances the script after a flash, because ExecFlashOut does not.
    NextNormalEvent();
    yield return 0;
  }
  
  /// <summary>
  /// Same reversal as FadeOut, without a delay and without advancing the script; ExecMultipleFlash
  /// controls when the next item starts.
  /// </summary>
  public void FlashOut(float duration) {
    _effectTweener.gameObject.SetActive(true);
    _effectTweener.duration = duration;
    _effectTweener.delay = 0f;
    _effectTweener.steeperCurves = false;
    Color color_from = _effectTweener.from;
    color_from.a = 0f;
    Color color_to = _effectTweener.to;
    color_to.a = 1f;
    _effectTweener.value = color_to;
    _effectTweener.from = color_to;
    _effectTweener.to = color_from;
    _effectTweener.enabled = true;
    
    _effectTweener.ResetToBeginning();
    StartCoroutine("ExecFlashOut", duration);
  }

  /// <summary>
  /// Starts the looping red alert overlay at z -7; ExecAlert keeps it pulsing until _isAlertMode is
  /// cleared, which only ResetEffect does. The Alert command advances the script at once, so the
  /// pulse runs behind the following items.
  /// </summary>
  public void Alert() {
    _alertTweener.gameObject.SetActive(true);
    
    Vector3 v = _alertTweener.transform.localPosition;
    v.z = -7.0f;
    _alertTweener.transform.localPosition = v;
    
    _isAlertMode = true;
    StartCoroutine("ExecAlert");
  }

  /// <summary>
  /// Sets up one red alert pulse: with is_reverse false the tween runs from alpha 0.5 down to 0
  /// with steeper curves, with true it runs from 0 up to 0.5. AlertOut passes false, so both calls
  /// in ExecAlert run the 0.5-to-0 direction.
  /// </summary>
  void AlertIn(float duration, float delay = 0f, bool is_reverse = false)
  {
    _alertTweener.ResetToBeginning();
    _alertTweener.duration = duration;
    _alertTweener.delay = delay;
    _alertTweener.steeperCurves = !is_reverse;
    Color color_from = _effectColorRed;
    color_from.a = is_reverse ? 0f : 0.5f;
    _alertTweener.from = color_from;
    color_from.a = is_reverse ? 0.5f : 0f;
    _alertTweener.to = color_from;
    _alertTweener.Play(true);
  }

  void AlertOut(float duration, float delay = 0f)
  {
    AlertIn(duration, delay, false);
  }

  /// <summary>
  /// Alert loop: each cycle starts a 0.8 second pulse, waits for it, starts a 1.2 second pulse and
  /// waits again, about two seconds per cycle. When _isAlertMode turns false the loop ends, stops
  /// all common sound effects and hides the overlay. EndEpisode stops this coroutine by name, so
  /// that cleanup does not run there; ClearEffects hides the overlay instead.
  /// </summary>
  IEnumerator ExecAlert()
  {
    float time = 0;
    int count = 0;

    while(_isAlertMode)
    {
      // count cycles 0, 1, 2, 0, …, so the alert sound plays on the first cycle and every third
      // one after it.
      count = count % 3;
      if (count == 0)
      {
        SeManager.PlayStorySE("VOICE_PILICA_01", false);
      }
      count++;
      AlertIn(0.8f, 0f);

      time = 0;
      while(time < (0.8f * Time.timeScale))
      {
        if (_isAlertMode)
        {
          time += 0.1f;
          yield return new WaitForSeconds(0.1f);
        }
      }

      AlertOut(1.2f);

      time = 0;
      while(time < (1.2f * Time.timeScale))
      {
        time += 0.1f;
        yield return new WaitForSeconds(0.1f);
      }
    }

    // This stops every sound on the common cue sheet, not only the alert sound.
    SeManager.StopAllSE("se_Common_cue_sheet");

    _alertTweener.gameObject.SetActive(false);
    _alertTweener.ResetToBeginning();
    yield return 0;
  }

  public void TweenCharaColor(EpisodeParser.CharaPosType posType, Color to, float duration)
  {
    Color charaFrom = _charaTex[(int)posType].color;
    TweenCharaColor(posType, charaFrom, to, duration);
  }
  /// <summary>
  /// Activates the slot and tweens its UITexture color from from to to over duration. Out and
  /// ExecCharaClear pass _colorClear as the end color to fade a character away; SetEpisode and In
  /// pass it as the start color to fade one in.
  /// </summary>
  public void TweenCharaColor(EpisodeParser.CharaPosType posType, Color from, Color to, float duration)
  {
    int typeID = (int)posType;
    
    _charaSprite[typeID].SetActive(true);
    
    _charaTex[typeID].enabled = true;
    _charaTex[typeID].color = from;
    _charaTweenCol[typeID].value = from;
    _charaTweenCol[typeID].from = from;
    _charaTweenCol[typeID].to = to;
    _charaTweenCol[typeID].duration = duration;
    _charaTweenCol[typeID].enabled = true;
    
    _charaTweenCol[typeID].ResetToBeginning();
    _charaTweenCol[typeID].Play(true);
  }
  
  /// <summary>
  /// Same pattern as TweenCharaColor for the single item texture; SetItemTexture fades it in and
  /// ItemOut fades it out.
  /// </summary>
  public void TweenItemColor(Color from, Color to, float duration)
  {
    _itemTex.gameObject.SetActive(true);
    
    _itemTex.enabled = true;
    _itemTex.color = from;
    _itemTweener.value = from;
    _itemTweener.from = from;
    _itemTweener.to = to;
    _itemTweener.duration = duration;
    _itemTweener.enabled = true;
    
    _itemTweener.ResetToBeginning();
    _itemTweener.Play(true);
  }
  
  /// <summary>
  /// Tweens a slot's root object from its local origin to toPosX on the x axis, with y and z at 0.
  /// </summary>
  public void TweenCharaPosition(EpisodeParser.CharaPosType target, float toPosX,
                                 float duration)
  {
    Vector3 to = Vector3.zero;
		to.x = toPosX;
    
    int typeID = (int)target;
    _charaTweenPos[typeID].from = Vector3.zero;
    _charaTweenPos[typeID].to = to;
    _charaTweenPos[typeID].duration = duration;
    _charaTweenPos[typeID].enabled = true;
    
    _charaTweenPos[typeID].ResetToBeginning();
    _charaTweenPos[typeID].Play(true);
  }

  /// <summary>
  /// Rewinds the cursor to the first item and clears text, timers and command states. _playerName
  /// is set to a fixed string here; it replaces every "※※※※※※" marker in dialog, names and select
  /// labels.
  /// </summary>
  private void InitEpisode() {
    _currentDramaIdx = 0;
    _selectCommandIdx = 0;
    _dialogTxt.text = string.Empty;
    _currentTxt = string.Empty;
    _currentOffset = 0;
    
    _curMsgWaitTime = _msgWaitTime;
    
    _counter = 0.5f;
    _playerName = "プレーヤー名";
    _spCommand = EpisodeParser.SP_CommandType.Max;
    _charaCommand = EpisodeParser.Chara_CommandType.Max;
    _normalCommand = EpisodeParser.Normal_CommandType.Max;
  }
  
  /// <summary>
  /// Per-frame text engine. While a line is still being revealed it appends characters at the pace
  /// set by GetWaitTime; once the line is complete it shows the next icon or, in either auto mode,
  /// advances after _auto_mode_page_wait.
  /// </summary>
  private void Update() {
    if(_isEpisodeDone) {
      return;
    }
    
    // An empty _currentTxt means a command is running (ClearDialog emptied it), so there is
    // nothing to type or advance.
    if(_currentDramaIdx < 0 || !_isCharaTexReady || _currentTxt.Length == 0) {
      return;
    }

    if (_isTextPause)
    {
      return;
    }

    // NGUI's RealTime.deltaTime is not scaled by Time.timeScale, so typing speed and auto timing
    // ignore the time scale.
    _tapCounter -= RealTime.deltaTime;
    
    // Line fully shown: the auto timer accumulates only until it reaches the threshold.
    if(_currentTxt.Length > 0 && _currentOffset >= _currentTxt.Length) {
// オート送り待機 (min - _auto_mode_page_wait)
      bool isTimeOut = _next_page_timer >= _auto_mode_page_wait;
      if(!isTimeOut) {
	  	_next_page_timer += RealTime.deltaTime;
      }

      // A pending choice or an open backlog waits for input; the timer is reset so auto mode waits
      // the full delay again after the backlog closes.
      if(_spCommand == EpisodeParser.SP_CommandType.Select || _nullBackLog.activeSelf) {
        _nextIcon.SetActive(true);
		_next_page_timer = 0.0f;
      } 
// auto mode
      else if(_spCommand == EpisodeParser.SP_CommandType.Auto || _isPressedAutoButton) {
        // Auto mode advances once the line has been complete for _auto_mode_page_wait seconds, 1.2
        // seconds.
        if(isTimeOut) {
		_next_page_timer = 0.0f;
		    _currentDramaIdx++;
          if(_currentDramaIdx >= _storychapterData._episodeList.Count) {
            EndEpisode();
          }else {
            SetEpisode();
          }
        }
      } else {
        // Manual mode: the next icon invites a tap, handled by Next.
        _nextIcon.SetActive(true);
      }
      return;
    }
    
    // A reveal step runs when the countdown reaches zero; SetEpisode sets it to 0 so the first
    // character appears on the first frame.
    if(_counter <= 0f) {
      string txt = _dialogTxt.text;
      // At offset 0 the widget still holds the previous line, so the new text starts from empty.
      if(_currentOffset == 0)txt = "";
      string sub = _currentTxt.Substring(_currentOffset);
      
      // Splitting the remainder on line breaks and dropping empty entries makes subTokens[0] the
      // rest of the current line: remaining "ab\ncd" gives ["ab","cd"].
      string[] seps = {"\r", "\n"};
      string[] subTokens = sub.Split(seps, StringSplitOptions.RemoveEmptyEntries);
      
      string addStr = string.Empty;
      // NGUI color tags are appended whole so no partial markup shows: "[-]" takes 3 characters,
      // plus a line break if the line is only that tag, and any other tag is taken as 8
      // characters, the length of "[rrggbb]". The countdown is zeroed so the next character
      // follows without delay.
      if(subTokens[0].Length > 0 && subTokens[0].Substring(0, 1) == "[") {
        if(subTokens[0].Substring(1,1) == "-") {
          addStr = subTokens[0].Substring(0,3);
          if(subTokens[0].Length == 3) {
            addStr += "\n";
          }
        } else {
          addStr = subTokens[0].Substring (0, 8);
        }
        _counter = 0;
      } else {
        // One character is appended; when it is the last one on the line the break is appended
        // too, so _currentOffset skips it. Remaining line "b" gives "b\n" and the offset moves by
        // 2.
        int addNum = _msgAddNum;
        string nextLine = string.Empty;
        if(subTokens[0].Length <= addNum) {
          addNum = subTokens[0].Length;
          nextLine = "\n";
        }
        addStr = subTokens[0].Substring(0, addNum) + nextLine;
        
        // The wait is added to the countdown, which is already at or below zero, so any overshoot
        // from a long frame is carried into the next wait.
        _counter += GetWaitTime(addStr, subTokens[0], (nextLine.Length > 0));
      }
      txt += addStr;
      
      _currentOffset += addStr.Length;
      _dialogTxt.text = txt;
    }
    
    _counter -= RealTime.deltaTime;
  }
  
  /// <summary>
  /// Pause after an appended fragment. Outside the script's auto mode, "。" pauses 0.3 seconds at a
  /// line end and 0.2 otherwise, "、" pauses 0.15, and "？", "！", "…" and "―" pause 0.3 at a line
  /// end, or 0.2 when the next character is not another of those marks or "）". Spaces and brackets
  /// added by SetEpisode return 0; everything else gets _curMsgWaitTime × 1.5.
  /// </summary>
  private float GetWaitTime(string addStr, string lineStr, bool nextLine) {
    // The punctuation pauses apply only outside the script's auto mode; there every fragment uses
    // the flat rate below.
    if(_spCommand != EpisodeParser.SP_CommandType.Auto) {
      if(addStr.Contains("。")) {
        if(nextLine) {
          return 0.3f;
        }else {
          return 0.2f;
        }
      }else if(addStr.Contains("、")) {
        return 0.15f;
      }else if(addStr.Contains("？") || addStr.Contains("！") || addStr.Contains("…") || addStr.Contains("―")) {
        if(nextLine) {
          return 0.3f;
        }else {
          string nextStr = string.Empty;
          if(lineStr.Length > addStr.Length)
          {
            nextStr = lineStr.Substring(addStr.Length, 1);
          }
          // For "！！" the first mark is followed by another, so it falls through to the flat rate;
          // only the last mark of a run gets the 0.2 second pause.
          if(nextStr.Length > 0 && !nextStr.Contains("？") && !nextStr.Contains("！") && !nextStr.Contains("…") && !nextStr.Contains("―") && !nextStr.Contains("）")) {
            return 0.2f;
          }
        }
      }
    }
    
    // 通常の１文字の待機時間 * 1.5倍の処理が統一されたため、ここで終了
    if(addStr.Contains("　") || addStr.Contains("「") || addStr.Contains("」")) {
      // The full-width indent and the quote brackets appear without delay.
      return 0f;
    }
    
    // With the default base of 0.04 this is 0.06 seconds per character.
    return _curMsgWaitTime * 1.5f;
  }
    
  /// <summary>
  /// Tap handler. It is ignored while the episode is done or textures are not ready, during a
  /// choice or the script's auto mode, and while a character command or a normal command other than
  /// QuakeStart is running. A tap during typing completes the line; a tap on a complete line
  /// advances to the next item.
  /// </summary>
  public void Next() {
    if(_isEpisodeDone)return;
    
    if(_currentDramaIdx < 0 || !_isCharaTexReady) {
      return;
    }
    
    if(_spCommand == EpisodeParser.SP_CommandType.Select || _spCommand == EpisodeParser.SP_CommandType.Auto) {
      return;
    }
    
    if(_charaCommand != EpisodeParser.Chara_CommandType.Max)return;
    if(_normalCommand != EpisodeParser.Normal_CommandType.Max && _normalCommand != EpisodeParser.Normal_CommandType.QuakeStart)return;
    
    if(_currentOffset < _currentTxt.Length) {
      _dialogTxt.text = _currentTxt;
      _currentOffset = _currentTxt.Length;
      // Clearing the tap guard makes the next tap advance instead of being swallowed.
      _tapCounter = -1f;

      if(_spCommand != EpisodeParser.SP_CommandType.Auto && !_isPressedAutoButton) {
        _nextIcon.SetActive(true);
      }
    }else {
      // A tap within _tapWaitTime of a line starting, when that line is already complete, is
      // consumed without advancing, so one tap cannot both show and skip a short line.
      if(_tapCounter > 0f) {
        _tapCounter = -1f;
        return;
      }
      _currentDramaIdx++;
      
      if(_currentDramaIdx >= _storychapterData._episodeList.Count) {
        EndEpisode();
      }else {
        SetEpisode();
      }
      _nextIcon.SetActive(false);
      SeManager.PlaySE(SECommonDef.BUTTON_TAP);
    }
  }
  
  /// <summary>
  /// Skip button. Outside the tutorial's area-skip state the episode ends at once. Otherwise a
  /// yes/no dialog is shown and text is paused: the first callback skips only this story, the
  /// second requests a tutorial area skip and waits for it in CoroutineWaitSkipRequest, and the
  /// third resumes text. m_isNowSkipWork makes the first two act at most once.
  /// </summary>
  public void Skip() 
  {
		SeManager.PlaySE(SECommonDef.SELECT);
    if(!Tutorial.TutorialManager.IsTutorial || !Tutorial.TutorialManager.IsAreaSkip)
    {
      StorySkip();
    }
    else
    {
	  string title = Localization.Get("TUTORIAL_SKIP_STORY_TITLE");
	  string message = Localization.Get("TUTORIAL_SKIP_STORY_MESSAGE");
	  string right = Localization.Get("TUTORIAL_SKIP_STORY_RIGHT");
      var peek = CommonDialog.ShowYesNoDialog(
          title,
          message,
          Localization.Get("TUTORIAL_SKIP_STORY_LEFT"),
          right,
          () => {
            if (m_isNowSkipWork) return;
            StorySkip();
            CommonDialog.ClosePeekDialog();
            m_isNowSkipWork = true;
          },
          () => {
            if (m_isNowSkipWork) return;
            m_prevStep = Tutorial.TutorialManager.SubStep;
            Tutorial.TutorialManager.RequestNextAreaSkip();
            StartCoroutine(CoroutineWaitSkipRequest());
            m_isNowSkipWork = true;
          },
          () => {
            _isTextPause = false;
            m_isNowSkipWork = false;
          });

      peek.GetComponent<UIPanel>().depth = 8031;

      // Freezes Update's typing while the dialog is open; the third dialog callback clears it.
      _isTextPause = true;
    }
  }
  /// <summary>
  /// Polls once per frame until the tutorial reports that the skip request succeeded, then ends the
  /// story, runs SkipAreaOrder, changes scene for some sub-steps and closes the dialog.
  /// </summary>
  private IEnumerator CoroutineWaitSkipRequest() {
    while(true) {
      if(Tutorial.TutorialManager.RequestSkipSuccess)
        break;

      yield return null;
    }

    StorySkip();
    Tutorial.TutorialManager.SkipAreaOrder();
    
    // Only SkipConfirm, QuestSelect1 and QuestSelect2 lead to ChangeScene, passing the SubStep as
    // it stands after SkipAreaOrder; every other listed step does nothing.
    switch (m_prevStep)
    {
    case Tutorial.TutorialSubStep.PracticeBattle1:
    case Tutorial.TutorialSubStep.PracticeArena:
    case Tutorial.TutorialSubStep.Battle1:
    case Tutorial.TutorialSubStep.Battle2:
    case Tutorial.TutorialSubStep.Battle3:
      break;

    case Tutorial.TutorialSubStep.SkipConfirm:    //スキップ確認
    case Tutorial.TutorialSubStep.QuestSelect1:    //クエスト選択その1
    case Tutorial.TutorialSubStep.QuestSelect2:    //クエスト選択その2
      Tutorial.TutorialManager.ChangeScene(Tutorial.TutorialManager.SubStep, false);
      break;

    case Tutorial.TutorialSubStep.Intermission:    // 合間
      break;

    case Tutorial.TutorialSubStep.Epilogue:    // 戦闘後
      break;

    case Tutorial.TutorialSubStep.QuestSelect3:    //クエスト選択その3
      break;
    case Tutorial.TutorialSubStep.MyPage:    //マイページ
      break;
    case Tutorial.TutorialSubStep.Mission:    //ミッション 
      break;
    case Tutorial.TutorialSubStep.NameInput:    // プレイヤー名
      break;
    }
    
    CommonDialog.ClosePeekDialog();
  }

  /// <summary>
  /// EndEpisode runs before the flag is raised, so the finish callback it fires still sees
  /// isSkipped as false.
  /// </summary>
  private void StorySkip() {
    EndEpisode();
    isSkipped = (true);
  }
  
  /// <summary>
  /// Toggles the player's auto mode and swaps the button sprite; it is ignored while choice buttons
  /// are visible or while the script's own auto mode is active.
  /// </summary>
  private void Auto() {
    if(_nullSelectButton.activeSelf || _spCommand == EpisodeParser.SP_CommandType.Auto) {
      return;
    }

    if(!_isPressedAutoButton) {
			SeManager.PlaySE(SECommonDef.SELECT);
      _isPressedAutoButton = true;
      _nextIcon.SetActive(false);
      _sprBtnAuto.spriteName = "btn_auto_on";
    }else {
			SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
      _isPressedAutoButton = false;
      _sprBtnAuto.spriteName = "btn_auto_off";
    }
  }

  /// <summary>
  /// Opens the backlog, first completing the current line so the log and the screen agree. The
  /// scroll collider gets 42 units of height per backlog line and is moved so it extends downward
  /// from the top: 20 lines give height 840 and center y -420. With more than 14 lines the scroll
  /// bar jumps to the end.
  /// </summary>
  private void OnSelectLog() {
    if(_spCommand == EpisodeParser.SP_CommandType.Auto) {
      return;
    }
		SeManager.PlaySE(SECommonDef.BUTTON_TAP);

    if(_currentOffset < _currentTxt.Length) {
      _dialogTxt.text = _currentTxt;
      _currentOffset = _currentTxt.Length;
      
      _tapCounter = -1f;
      
      _nextIcon.SetActive(true);
    }
    
    _nullBackLog.SetActive(true);
    _txtBkLog.text = _backLogTxt;
    
    string[] seps = {"\r", "\n"};
    // Split with StringSplitOptions.None keeps the empty lines from the "\n\n" separators, so
    // blank lines count toward the height: "A\nx\n\nB" gives 4 lines.
    string[] backLogTokens = _backLogTxt.Split(seps, StringSplitOptions.None);
    int backLogNum = backLogTokens.Length;
    
    Vector3 scrollSize = _scrollCollider.size;
    scrollSize.y = 42 * backLogNum;
    _scrollCollider.size = scrollSize;
    Vector3 scrCol = _scrollCollider.center;
    scrCol.y = scrollSize.y * -0.5f;
    _scrollCollider.center = scrCol;
    
    _dragPanel.ResetPosition();
    
    if(backLogNum > 14)
      _scrollBar.value = 1f;
    else
      _scrollBar.value = 0f;
  }
  
  public void OnSelectBack() 
  {
    this.HideBackLog();
  }

  /// <summary>
  /// Closes the backlog unless it is touch-locked (before StartEpisode). In either auto mode the
  /// next icon is hidden again, since Update only shows it there while the backlog is open.
  /// </summary>
  public void HideBackLog()
  {
    if (m_is_disable_touch_backlog)
    {
      return;
    }

    _dragPanel.DisableSpring();
    _scrollBar.value = 0;
    _scrollBar.alpha = 0;

	// In auto mode the icon set while the backlog was open would otherwise stay visible.
	if(_isPressedAutoButton || _spCommand == EpisodeParser.SP_CommandType.Auto)
	{
      _nextIcon.SetActive(false);
	}
    _nullBackLog.SetActive(false);
  }

  /// <summary>
  /// Finishes playback: marks the episode done, clears color modes and command states, stops the
  /// effect coroutines, sounds and overlays, recentres the stage and fires _onEpisodeFinish.
  /// </summary>
  private void EndEpisode() {
    _isEpisodeDone = true;
    _isSepiaMode = false;
    _isGrayScaleMode = false;

    _normalCommand = EpisodeParser.Normal_CommandType.Max;
    _charaCommand = EpisodeParser.Chara_CommandType.Max;
    _spCommand = EpisodeParser.SP_CommandType.Max;
    _shakeBG = false;
    // StopCoroutine with a string stops only coroutines started with that string name, which is
    // how this class starts its effect coroutines.
    this.StopCoroutine("ShakeCamera");
    this.StopCoroutine("ShakeBG");
    this.StopCoroutine("ResizeCharaTexture");
    this.StopCoroutine("ShakeCharaLeft");
    this.StopCoroutine("ShakeCharaRight");
    this.StopCoroutine("ShakeCharaCenter");
    this.StopCoroutine("ShakeCharaMidLeft");
    this.StopCoroutine("ShakeCharaMidRight");
    this.StopCoroutine("ShakeDialogWindow");
    this.StopCoroutine("ExecMultipleFlash");
    this.StopCoroutine("ExecAlert");
    this.StopCoroutine("ShakeCharacter");
    this.StopCoroutine("AnimateBgCutOutRight");
    this.StopCoroutine("AnimateBgCutOutLeft");

		SeManager.StopAllSE("se_Common_cue_sheet");
    ClearEffects();
    ClearCommandColor();
    
    _charaName.text = string.Empty;
    _dialogTxt.text = string.Empty;
    
    _nullNameLabel.SetActive(false);
    
    // A shake coroutine stopped mid-jitter would leave the stage and background offset, so their x
    // and y are put back to 0.
    Vector3 v = _baseTrans.localPosition;
    v.x = v.y = 0f;
    _baseTrans.localPosition = v;
    
    v = _bgTrans.localPosition;
    v.x = v.y = 0f;
    _bgTrans.localPosition = v;

    // The callback runs last, after all visual state has been reset.
    if(_onEpisodeFinish != null) {
        _onEpisodeFinish();
    }
    
  }

  /// <summary>
  /// Plays the item at _currentDramaIdx. The nickname is parsed for mirroring, overlay, fade and
  /// face options; then special, character and normal commands are tried in that order, and when
  /// none matches the item is shown as a dialog line and the speaker's slot is updated. Commands
  /// that finish at once call back into this method, so a run of commands is handled by recursion
  /// before control returns.
  /// </summary>
  private void SetEpisode() {
    if(_isEpisodeDone || !_isCharaTexReady) {
      return;
    }
    
    if(_currentDramaIdx >= _storychapterData._episodeList.Count) {
      EndEpisode();
      return;
    }

    EpisodeParser.EpisodeItem eItem = _storychapterData._episodeList[_currentDramaIdx];
    
    // check name : reverse
    string[] nickTokens = eItem._charaNickName.Split(':');
    // Token 0 of "name:reverse:effect:param3:param4" is the speaker or command name.
    string charaName  = nickTokens[0];
    
    bool reverseName = false;
    bool comEffect = false;
    bool fadeEffect = false;
    string faceName = string.Empty;
    float fadeStart = 0.3f;
    float fadeEnd = 0.7f;
    if(nickTokens.Length > 1) {
      reverseName = (nickTokens[1] == "reverse");
      if(nickTokens.Length > 2) {
        if(nickTokens[2] == "com") {
          comEffect = true;
        } else if(nickTokens[2] == "fade") {
          fadeEffect = true;
          if(nickTokens.Length > 4) {
            // "X:reverse:fade:0.2:0.8" gives a mirrored speaker with fade start 0.2 and end 0.8;
            // float.TryParse sets a value it cannot parse to 0, not to the 0.3/0.7 defaults.
            float.TryParse(nickTokens[3], out fadeStart);
            float.TryParse(nickTokens[4], out fadeEnd);
          }
        } else if(nickTokens[2] == "com_fade") {
          comEffect = true;
          fadeEffect = true;
          if(nickTokens.Length > 4) {
            float.TryParse(nickTokens[3], out fadeStart);
            float.TryParse(nickTokens[4], out fadeEnd);
          }
        }
        if(nickTokens.Length > 3
           && nickTokens[2] != "fade"
           && nickTokens[2] != "com_fade"
           && nickTokens[3] != string.Empty)
        {
          faceName = nickTokens[3];
        }
      }
    }

    bool isEpisodeEnd = false;
    
    // Order of precedence: a special command in the name; if none or Null, a character command in
    // the dialog text; if none, a normal command in the name. The Null special command is not
    // executed here, so its line still falls through and shows without a name label.
    EpisodeParser.SP_CommandType spCmd = _episodeParser.IsSpCommand(charaName);
    EpisodeParser.Chara_CommandType charaCmd = _charaCommand;
    EpisodeParser.Normal_CommandType normalCmd = _normalCommand;
    
    // When a special command runs, charaCmd keeps the current _charaCommand, normally Max, so the
    // character check is effectively skipped.
    if((spCmd != EpisodeParser.SP_CommandType.Max) && (spCmd != EpisodeParser.SP_CommandType.Null)) {
      ExecSpCommand(eItem, spCmd);
      isEpisodeEnd = true;
    }else {
      charaCmd = _episodeParser.IsCharaCommand(eItem._dialog);
    }
    
    if(charaCmd != EpisodeParser.Chara_CommandType.Max) {
      ExecCharaCommand(eItem, charaCmd);
      isEpisodeEnd = true;
    }else {
      normalCmd = _episodeParser.IsNormalCommand(charaName);
    }
    
    if(normalCmd != EpisodeParser.Normal_CommandType.Max) {
      ExecNormalCommand(eItem, normalCmd);
      isEpisodeEnd = true;
    }

    if (!isEpisodeEnd)
    {
      // No face token on a real character clears the face layer for the speaker's slot.
      if(faceName == string.Empty && eItem._charaID > 0) {
        _charaTexHolder[(int)eItem._charaPosType].SetFace(string.Empty, _loadedTex);
      }
      // A "touch_next" line shows without a name label and is not written to the backlog.
      bool textCountStop = (eItem._charaNickName == "touch_next");
      // check Dialog : kakko
      string[] chkKakkoTokens = eItem._dialog.Split(':');
      // A ":kakko" suffix on the dialog switches the wrapping brackets from 「」 to （）.
      bool kakkoColumn = false;
      if(chkKakkoTokens.Length > 1 && chkKakkoTokens[1] == "kakko") {
        kakkoColumn = true;
      }
      string episodeText = chkKakkoTokens[0];

      // The player-name marker is replaced in the text before formatting.
      episodeText = episodeText.Replace("※※※※※※", _playerName);
      _dialogTxt.text = string.Empty;
      string resultTxt = string.Empty;
      
      bool isText = true;
      // CheckBackLogQuote is false only when the whole text is one 『…』 block; such text gets an
      // indent but no extra brackets.
      isText = CheckBackLogQuote(episodeText);
      if(isText) {
        if(kakkoColumn) {
          resultTxt += "　（";
        } else {
          resultTxt += "　「";
        }
      } else {
        resultTxt += "　";
      }
      
      string[] seps = {"\r", "\n"};
      string[] txtTokens = episodeText.Split(seps, StringSplitOptions.RemoveEmptyEntries);
      for(int i = 0; i < txtTokens.Length; i++) {
        if(i > 0) {
          if(isText) {
            resultTxt += "\n　　";
          }else {
            resultTxt += "\n　";
          }
        }
        
        resultTxt += txtTokens[i];
      }
      if(isText) {
        if(kakkoColumn) {
          resultTxt += "）";
        } else {
          resultTxt += "」";
        }
      }
      
      // CharaName
      if(textCountStop && eItem._dialog == string.Empty) {
        // An empty touch_next line becomes a single space so _currentTxt is not empty; Update then
        // completes it at once and waits for a tap.
        resultTxt = " ";
      }

      if(charaName.Length > 0) {
        // Consecutive backlog entries are separated by a blank line, except during a select loop
        // or for touch_next lines.
        if(!_isSelectLoop && _backLogTxt.Length > 0 && !textCountStop) {
          _backLogTxt += "\n\n";
        }
        // The literal name "null", the Null special command and touch_next all hide the name label
        // and omit the name from the backlog.
        if(charaName == "null" || spCmd == EpisodeParser.SP_CommandType.Null || textCountStop) {
          _nullNameLabel.SetActive(false);
          isText = false;
        }else {
          _nullNameLabel.SetActive(true);
          if(charaName == "※※※※※※") {
            charaName = _playerName;
          }
          _charaName.text = charaName;

          if(!_isSelectLoop) {
            _backLogTxt += charaName + "\n";
          }
        }
        _currentTxt = resultTxt;
      }else {
        // Without a speaker name the raw text is typed with no indent or brackets, while the
        // formatted resultTxt still goes to the backlog.
        _currentTxt = episodeText;
      }
      
      if(!_isSelectLoop && !textCountStop) {
        _backLogTxt += resultTxt;
      }

      // top depth chara
      int nextCara = eItem._charaID;
      EpisodeParser.CharaPosType nextCaraType = eItem._charaPosType;
      // If the speaker's slot animation has finished, the slot is snapped back to the clip's first
      // frame before being shown.
      if(!_charaAnim[(int)nextCaraType].isPlaying) {
        _charaAnim[(int)nextCaraType].Stop();
        _charaAnim[(int)nextCaraType].clip.SampleAnimation(_charaAnim[(int)nextCaraType].gameObject, 0.0f);
      }
      // Three cases per slot: the speaker's slot is loaded or refreshed, raised to the top and
      // colored for the current mode; another slot showing the same character is hidden, since the
      // speaker moved; any other occupied slot is dimmed.
      for(int i = 0; i < _nullCharacter.Length; i++) {
        if(i == (int)nextCaraType && charaName != "null") {
          // Fade values are written to this slot's own material before it may be assigned below.
          if(_materialFade.Count > i)
          {
            if(_materialFade[i].HasProperty("_FadeStart"))
            {
              _materialFade[i].SetFloat("_FadeStart", fadeStart);
            }
            if(_materialFade[i].HasProperty("_FadeEnd"))
            {
              _materialFade[i].SetFloat("_FadeEnd", fadeEnd);
            }
          }
          if(reverseName) {
            _charaTex[i].transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
          }else {
            _charaTex[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
          }
          _charaTexEffect[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
          // Chara Set
          if(_charaTex[i].mainTexture == null || _episodeChara[i] != nextCara) {
            // A new character or an empty slot is loaded and faded in from clear over 0.2 seconds;
            // when SetCharaTexture fails, depth and color are left alone but the overlay is still
            // updated.
            if(SetCharaTexture(i, nextCara, faceName)) {
              SetCharaDepthAsTop(i);
              if(fadeEffect) {
                // The fade shader keeps the sepia tint when sepia mode is on, but grayscale mode
                // is not applied to faded characters.
                TweenCharaColor(nextCaraType, _colorClear, _isSepiaMode ? _effectColorSepiaChara : Color.white, 0.2f);
                _charaTex[i].shader = _shaderFade;
                _charaTex[i].material = _materialFade[i];
              } else {
                if(_isSepiaMode) {
                  TweenCharaColor(nextCaraType, _colorClear, _effectColorSepiaChara, 0.2f);
                  _charaTex[i].shader = _shaderDefault;
                  _charaTex[i].material = null;
                } else if(_isGrayScaleMode) {
                  TweenCharaColor(nextCaraType, _colorClear, Color.white, 0.2f);
                  // Grayscale mode uses the shader held in _shaderSepia with a white tint, while
                  // sepia mode uses the default shader with a sepia tint.
                  _charaTex[i].shader = _shaderSepia;
                  _charaTex[i].material = null;
                } else {
                  TweenCharaColor(nextCaraType, _colorClear, Color.white, 0.2f);
                  _charaTex[i].shader = _shaderDefault;
                  _charaTex[i].material = null;
                }
              }
            }
            // com_effect
            if(comEffect) {
              // The com effect turns on the scan-line overlay over the speaker; otherwise the
              // overlay is disabled and its texture dropped.
              _charaTexEffect[i].enabled = true;
              _charaTexEffect[i].color = _effectColorComChara;
              _charaTexEffect[i].shader = _shaderScanLine;
              _charaTexEffect[i].material = _materialScanLine;
            }else {
              _charaTexEffect[i].enabled = false;
              _charaTexEffect[i].shader = _shaderDefault;
              _charaTexEffect[i].material = null;
              _charaTexEffect[i].mainTexture = null;
            }
          }else {// Same Chara
            // Same character as before: the face may still change, and the color is set at once
            // without a fade.
            SetCharaTexture(i, nextCara, faceName);
            SetCharaDepthAsTop(i);
            if(fadeEffect) {
              _charaTex[i].color = _isSepiaMode ? _effectColorSepiaChara : Color.white;
              _charaTex[i].shader = _shaderFade;
              _charaTex[i].material = _materialFade[i];
            } else if(_isSepiaMode) {
              _charaTex[i].color = _effectColorSepiaChara;
              _charaTex[i].shader = _shaderDefault;
              _charaTex[i].material = null;
            } else if(_isGrayScaleMode) {
              _charaTex[i].color = Color.white;
              _charaTex[i].shader = _shaderSepia;
              _charaTex[i].material = null;
            } else {
              _charaTex[i].color = Color.white;
              _charaTex[i].shader = _shaderDefault;
              _charaTex[i].material = null;
            }
            // com effect
            if(comEffect) {
              _charaTexEffect[i].enabled = true;
              _charaTexEffect[i].color = _effectColorComChara;
              _charaTexEffect[i].shader = _shaderScanLine;
              _charaTexEffect[i].material = _materialScanLine;
            }else {
              _charaTexEffect[i].enabled = false;
              _charaTexEffect[i].color = Color.white;
              _charaTexEffect[i].shader = _shaderDefault;
              _charaTexEffect[i].material = null;
            }
          }
          _charaSprite[i].SetActive(true);
          
        }else if(i != (int)nextCaraType
                 && _episodeChara[i] == nextCara) {
          // The same character in another slot is hidden so it is not shown twice.
          _charaSprite[i].SetActive(false);
          _episodeChara[i] = -1;
        }else if(_episodeChara[i] >= 0) {
          // other (gray)
          if(_charaTex[i].shader.name == "Heaven/UI/Unlit-Fade-Mask") {
            // A slot drawn with the fade shader keeps it and only turns gray; other dimmed slots
            // follow the sepia or grayscale mode.
            _charaTex[i].color = Color.gray;
            _charaTex[i].shader = _shaderFade;
            _charaTex[i].material = _materialFade[i];
          } else if(_isSepiaMode) {
            _charaTex[i].color = _effectColorSepiaGrayChara;
            _charaTex[i].shader = _shaderDefault;
            _charaTex[i].material = null;
          } else if(_isGrayScaleMode) {
            _charaTex[i].color = Color.gray;
            _charaTex[i].shader = _shaderSepia;
            _charaTex[i].material = null;
          } else {
            _charaTex[i].color = Color.gray;
            _charaTex[i].shader = _shaderDefault;
            _charaTex[i].material = null;
          }
          _charaSprite[i].SetActive(true);
          
          // com effect
          if(_charaTexEffect[i].enabled) {
            // A dimmed slot keeps its scan-line overlay at the gray com tint; any other enabled
            // overlay is just grayed.
            if(IsCharaEffectEnabled((EpisodeParser.CharaPosType)i)) {
              _charaTexEffect[i].color = _effectColorComGrayChara;
              _charaTexEffect[i].shader = _shaderScanLine;
              _charaTexEffect[i].material = _materialScanLine;
            } else {
              _charaTexEffect[i].color = Color.gray;
              _charaTexEffect[i].shader = _shaderDefault;
              _charaTexEffect[i].material = null;
            }
          }
          _charaTex[i].SetDirty();
          _charaTexEffect[i].SetDirty();
        }
      }

      // Restarts the reveal: offset 0 and countdown 0 show the first character on the next frame,
      // and the tap guard is armed.
      _currentOffset = 0;
      _counter = 0f;
      _tapCounter = _tapWaitTime;
    }
  }

  /// <summary>
  /// Returns false only when the dialog starts with 『 and its first 』 is the last character:
  /// "『abc』" gives false, "『abc』def" and "abc" give true.
  /// </summary>
  bool CheckBackLogQuote(string dialog) {
    if(dialog.IndexOf("『")==0) {
      int closkIdx = dialog.IndexOf("』");
      if((closkIdx+1) == dialog.Length) {
        return false;
      }
    }
    
    return true;
  }
  
  /// <summary>
  /// Asks the slot's texture holder to show charaID with the given face from _loadedTex and records
  /// the ID on success or -1 on failure; an out-of-range index returns false without changing
  /// anything.
  /// </summary>
  private bool SetCharaTexture(int index, int charaID, string chara_face) {
    if(index > -1 && index < _charaTex.Length) {
      if(_charaTexHolder[index].SetTexture(charaID, chara_face, _loadedTex)) {
        _episodeChara[index] = charaID;

        return true;
      }else {
        _episodeChara[index] = -1;
      }
    }
    
    return false;
  }
  
  /// <summary>
  /// Shows an item described by "name:scaleX:scaleY:label" next to slot pos and fades it in over
  /// 0.3 seconds. Returns whether the texture loaded; on failure the item widget stays active but
  /// disabled.
  /// </summary>
  private bool SetItemTexture(string itemTexInfo, EpisodeParser.CharaPosType pos) {
    string[] itemInfoToken = itemTexInfo.Split(':');
    string texName = itemInfoToken[0];
    int itemScaleX = 1;
    int itemScaleY = 1;
    // Scales are read only when both are present; int.TryParse gives 0 for bad input, and the > 0
    // test below then keeps the current scale.
    if(itemInfoToken.Length > 2) {
      int.TryParse(itemInfoToken[1], out itemScaleX);
      int.TryParse(itemInfoToken[2], out itemScaleY);
    }
    _itemTex.gameObject.SetActive(true);
    _itemTex.enabled = false;
    
    string fileName = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_ITEM, texName);
    _itemTex.mainTexture = ResourceLoader.Load(fileName) as Texture2D;
    
    if(_itemTex.mainTexture != null) {
      // The rectangle is centred on the slot parent's x: a 200-wide texture by a parent at x 300
      // gets its left edge at 200, with y kept.
      _itemTex.SetRect(-_itemTex.mainTexture.width / 2 + _nullCharacter[(int)pos].transform.parent.localPosition.x,
                       _itemTex.transform.localPosition.y,
                       _itemTex.mainTexture.width,
                       _itemTex.mainTexture.height);
    }
    
    if(_itemTex.mainTexture != null) {
      if(itemScaleX > 0 && itemScaleY > 0) {
        _itemTex.transform.localScale = new Vector3(itemScaleX, itemScaleY, 1.0f);
      }
      TweenItemColor(_colorClear, Color.white, 0.3f);
      
      int labelWidth = 0;
      if(itemInfoToken.Length > 3) {
        _itemLabel.text = itemInfoToken[3];
        // The label background is sized from the character count: a 4-character label gives width
        // 4 × 30 + 20 = 140, and without a label token the width is 0 while the label text keeps
        // its previous value.
        labelWidth = (itemInfoToken[3].Length * 30) + 20;
      }

      Transform labelBgTrans = _itemLabel.transform.Find("spr_item_bg");
      if(labelBgTrans != null) {
        UISprite spr = labelBgTrans.GetComponent<UISprite>();
        if(spr != null) {
          spr.width = labelWidth;
        }
      }
      
      return true;
    }else {
      _itemTex.enabled = false;
    }
    return false;
  }
  
  
  /// <summary>
  /// Handles special commands. The branch layout, as walked by Select and this method, is Select,
  /// the A marker, branch A, SelectB, branch B, SelectEnd. Select and SelectLoop show the choice;
  /// reaching SelectB while playing branch A jumps past SelectEnd; reaching SelectEnd while playing
  /// branch B just continues; Auto with "start" turns on script auto mode and any other text turns
  /// it off.
  /// </summary>
  private void ExecSpCommand(EpisodeParser.EpisodeItem episodeItem, EpisodeParser.SP_CommandType command) {
    if(command == EpisodeParser.SP_CommandType.Select) {
      SetSelectCommand(episodeItem);
    }else if(command == EpisodeParser.SP_CommandType.SelectLoop) {
      // SelectLoop jumps back to the recorded Select item and offers the same choice again, with
      // backlog logging suppressed.
      _currentDramaIdx = _selectCommandIdx;
      EpisodeParser.EpisodeItem newItem = _storychapterData._episodeList[_currentDramaIdx];
      _isSelectLoop = true;
      SetSelectCommand(newItem);
    }else if(command == EpisodeParser.SP_CommandType.Null) {
      _nullNameLabel.SetActive(false);
    }else if(command == EpisodeParser.SP_CommandType.Auto) {
      if(episodeItem._dialog == "start") {
        _spCommand = EpisodeParser.SP_CommandType.Auto;
        _sprBtnAuto.spriteName = "btn_auto_on";
        
        _currentDramaIdx++;
        SetEpisode();
      }else {
        _spCommand = EpisodeParser.SP_CommandType.Max;
        _curMsgWaitTime = _msgWaitTime;
        
        _currentDramaIdx++;
        SetEpisode();
      }
    }else if(_spCommand == EpisodeParser.SP_CommandType.SelectA && command == EpisodeParser.SP_CommandType.SelectB) {
      // Branch A has ended; the scan below runs forward to SelectEnd, and reaching the end of the
      // list ends the episode.
      _spCommand = EpisodeParser.SP_CommandType.Max;
      _isSelectLoop = false;
      while(command != EpisodeParser.SP_CommandType.SelectEnd)
      {
        _currentDramaIdx++;
        if(_currentDramaIdx >= _storychapterData._episodeList.Count) {
          EndEpisode();
          return;
        }
        
        episodeItem = _storychapterData._episodeList[_currentDramaIdx];
        command = _episodeParser.IsSpCommand(episodeItem._charaNickName);
      }
      _currentDramaIdx++;
      SetEpisode();
    }else if(_spCommand == EpisodeParser.SP_CommandType.SelectB && command == EpisodeParser.SP_CommandType.SelectEnd) {
      // Branch B reached its SelectEnd, so the branch state is cleared and play continues with the
      // next item.
      _spCommand = EpisodeParser.SP_CommandType.Max;
      _isSelectLoop = false;
      _currentDramaIdx++;
      SetEpisode();
    }
    
    // Restores the auto button sprite unless one of the two auto modes is active.
    if(!_isPressedAutoButton && _spCommand != EpisodeParser.SP_CommandType.Auto) {
      _sprBtnAuto.spriteName = "btn_auto_off";
    }
  }

  /// <summary>
  /// Shows the choice buttons: one line of the dialog per label, up to the number of labels. Every
  /// button gets the width of the first label plus 70: a label 330 wide on a 200-wide sprite gives
  /// width 400 and scale.x 2. The item index is recorded for SelectLoop, and Select mode blocks
  /// Next and auto-advance until Select() runs.
  /// </summary>
  private void SetSelectCommand(EpisodeParser.EpisodeItem item)
  {
    _nullSelectButton.SetActive(true);
    
    string[] seps = {"\r", "\n"};
    // Each non-empty line of the dialog field becomes one choice.
    string[] selectTokens = item._dialog.Split(seps, StringSplitOptions.RemoveEmptyEntries);
    int labelLenMax = 10;

    for(int idx = 0 ; idx < selectTokens.Length ; idx++)
    {
      if(idx >= _buttonLabel.Length) break;

      string str = selectTokens[idx];
      str = str.Replace("※※※※※※", _playerName);

      _buttonLabel[idx].text = str;
      if(selectTokens[idx].Length > labelLenMax)
      {
        labelLenMax = selectTokens[idx].Length;
      }
    }

    Vector3 scale;
    float btn_width = _buttonLabel[0].width + 70.0f;
    for(int i = 0; i < _selectBtn.Length; i++)
    {
      scale = _selectBtn[i].localScale;
      scale.x = btn_width / _selectBtn[i].GetComponent<UISprite>().width;
      _selectBtn[i].localScale = scale;
      _btnCollider[i].size = new Vector3(btn_width, _selectBtn[i].GetComponent<UISprite>().height, 1.0f);
    }
    
    _selectCommandIdx = _currentDramaIdx;
    _spCommand = EpisodeParser.SP_CommandType.Select;
    _sprBtnAuto.spriteName = "btn_auto_off";
  }

  /// <summary>
  /// Runs one character command on the item's slot. Commands that finish at once set isNext and
  /// advance; slides and successful entrances leave _charaCommand set and clear the dialog, so the
  /// script waits for NextCharaEvent.
  /// </summary>
  private void ExecCharaCommand(EpisodeParser.EpisodeItem episodeItem, EpisodeParser.Chara_CommandType command) {
    EpisodeParser.CharaPosType posType = episodeItem._charaPosType;
    _charaCommand = command;
    
    bool isNext = false;
    // On an empty slot, every command except In, Hide and Show is skipped, and the story moves
    // on.
    if(_charaTex[(int)posType].mainTexture == null) {
        // On an empty slot, every command except In, Hide and Show is skipped and the story moves
        // on.
        if( (command != EpisodeParser.Chara_CommandType.In)
          && (command != EpisodeParser.Chara_CommandType.Hide)
          && (command != EpisodeParser.Chara_CommandType.Show) )
        {
            _charaCommand = EpisodeParser.Chara_CommandType.Max;
            _currentDramaIdx++;
            SetEpisode();
            return;
        }
    }
    switch(command) {
    // Enter: the slot is raised and loaded if another character was in it, and faded in over 0.2
    // seconds only when it is not already opaque; when no texture can be set the script advances
    // at once.
    case EpisodeParser.Chara_CommandType.In:
      {
        int nextCara = episodeItem._charaID;
        SetCharaDepthAsTop((int)posType);
        _charaSprite[(int)posType].SetActive(true);
        for(int i = 0; i < _nullCharacter.Length; i++) {
          UITexture tmpTex = _charaSprite[i].GetComponent<UITexture>();
          if(i == (int)posType) {
            SetCharaDepthAsTop(i);
          }
        }
        
        bool setCara = false;
        if(_episodeChara[(int)posType] != nextCara) {
          setCara = SetCharaTexture((int)posType, nextCara, string.Empty);
        }else {
          setCara = (_charaTex[(int)posType].mainTexture != null);
        }
        if(setCara) {
          if(_charaTex[(int)posType].color.a < 1.0f) {
            TweenCharaColor(posType, _colorClear, Color.white, 0.2f);
          }
        }else {
          isNext = true;
        }
        break;
      }
    case EpisodeParser.Chara_CommandType.Out:
      // Fades the slot from its current color to clear over 0.4 seconds; isNext stays false, so
      // the script waits for NextCharaEvent.
      TweenCharaColor(posType, _colorClear, 0.4f);
      break;
      
    // Red hit flash in 0.05 seconds plus a short shake; the script advances immediately while both
    // run.
    case EpisodeParser.Chara_CommandType.Damage:
      SetCharaDepthAsTop((int)posType);
      TweenCharaColor(posType, Color.white, _effectColorRed, 0.05f);
      StartCoroutine("ShakeCharacter", posType);
      isNext = true;
      break;
      
    case EpisodeParser.Chara_CommandType.Shake_Random:
      StartCoroutine("ShakeCharacter", episodeItem._charaPosType);
      isNext = true;
      break;
      
    // Loads the character into the slot if needed, then hides its texture, so a later Show can
    // reveal it without a fade.
    case EpisodeParser.Chara_CommandType.Hide:
      int nextOutCara = episodeItem._charaID;
      if(_episodeChara[(int)posType] != nextOutCara) {
        SetCharaTexture((int)posType, episodeItem._charaID, string.Empty);
      }
      _charaTex[(int)posType].enabled = false;
      isNext = true;
      break;
      
    // Reveals the slot at full white at once, without a fade, and advances.
    case EpisodeParser.Chara_CommandType.Show:
      bool setOutCara = false;
      int nextLeftCara = episodeItem._charaID;
      SetCharaDepthAsTop((int)posType);
      if(_episodeChara[(int)posType] != nextLeftCara) {
        setOutCara = SetCharaTexture((int)posType, episodeItem._charaID, string.Empty);
      }else {
        setOutCara = (_charaTex[(int)posType].mainTexture != null);
      }
      if(setOutCara) {
        _charaSprite[(int)posType].SetActive(true);
        _charaTex[(int)posType].enabled = true;
        _charaTex[(int)posType].color = Color.white;
        SetCharaDepthAsTop((int)posType);
      }
      isNext = true;
      break;

    case EpisodeParser.Chara_CommandType.Shake_V:
    case EpisodeParser.Chara_CommandType.Shake_H:
      // The clip name comes from _charaAnimName indexed by the command's enum value, so the order
      // of that array must follow Chara_CommandType.
      AnimationClip aclip = _charaAnim[(int)posType].GetClip(_charaAnimName[(int)command]);
      if(aclip != null) {
        _charaAnim[(int)posType].clip = aclip;
        _charaAnim[(int)posType].Rewind();
        _charaAnim[(int)posType].Play();
      }
      isNext = true;
      break;

    // Places the effect at the normal x position of the item's slot and restarts it; out-of-range
    // slots just advance.
    case EpisodeParser.Chara_CommandType.EmissionOfTaw:
      {
        int idx = (int)episodeItem._charaPosType;
        if(idx > -1
           && idx < _charaTexManager.m_PosNormal.Count
           && _charaTex[idx] != null) {
          
          _effAnimTaw.gameObject.transform.localPosition
            = new Vector3(_charaTexManager.m_PosNormal[idx].localPosition.x, 0f, 0f);
          _effAnimTaw.Rewind();
          _effAnimTaw.Play();
        }
      }
      isNext = true;
      break;
    case EpisodeParser.Chara_CommandType.SlideTo_L:
    case EpisodeParser.Chara_CommandType.SlideTo_C:
    case EpisodeParser.Chara_CommandType.SlideTo_R:
    case EpisodeParser.Chara_CommandType.SlideTo_ML:
    case EpisodeParser.Chara_CommandType.SlideTo_MR:
      {
        // The target slot is found by offset: SlideTo_R is SlideTo_L + 2, giving CharaPosType.Left
        // + 2, which relies on both enums listing these five in the same order.
        EpisodeParser.CharaPosType toPos = EpisodeParser.CharaPosType.Left + (command - EpisodeParser.Chara_CommandType.SlideTo_L);
        if(posType == toPos || _charaTex[(int)posType].mainTexture == null) {
          isNext = true;
        }else {
          // Runs when the slide finishes: texture, face, shader, material, color, mirroring,
          // character ID, fade values and overlay are moved to the target slot, and the source
          // slot is cleared and hidden.
          Action<EpisodeParser.CharaPosType, EpisodeParser.CharaPosType> fin = delegate(EpisodeParser.CharaPosType from_pos, EpisodeParser.CharaPosType to_pos) {
            _charaTexHolder[(int)to_pos].SetTexture(_charaTexHolder[(int)from_pos].CharaID, _charaTexHolder[(int)from_pos].CharaFace, _loadedTex);
            
            _charaTex[(int)to_pos].shader = _charaTex[(int)from_pos].shader;
            _charaTex[(int)to_pos].material = _charaTex[(int)from_pos].material;
            _charaTex[(int)to_pos].color = _charaTex[(int)from_pos].color;
            _charaTex[(int)to_pos].transform.localScale = _charaTex[(int)from_pos].transform.localScale;
            _charaTex[(int)to_pos].gameObject.SetActive(true);
            _charaTex[(int)to_pos].enabled = true;
            
            _episodeChara[(int)to_pos] = _episodeChara[(int)from_pos];
            
            SetCharaDepthAsTop((int)toPos);
            
            // Fade values are read from the source slot's material and written to the target
            // slot's own fade material.
            if(_charaTex[(int)from_pos].material != null && _charaTex[(int)from_pos].material.HasProperty("_FadeStart"))
            {
              float fadeStart = _charaTex[(int)from_pos].material.GetFloat("_FadeStart");
              if(_materialFade[(int)to_pos] != null && _materialFade[(int)to_pos].HasProperty("_FadeStart"))
              {
                _materialFade[(int)to_pos].SetFloat("_FadeStart", fadeStart);
              }
            }
            if(_charaTex[(int)from_pos].material != null && _charaTex[(int)from_pos].material.HasProperty("_FadeEnd"))
            {
              float fadeEnd = _charaTex[(int)from_pos].material.GetFloat("_FadeEnd");
              if(_materialFade[(int)to_pos] != null && _materialFade[(int)to_pos].HasProperty("_FadeEnd"))
              {
                _materialFade[(int)to_pos].SetFloat("_FadeEnd", fadeEnd);
              }
            }
            
            _charaTexHolder[(int)from_pos].ClearChara();
            _charaTex[(int)from_pos].shader = null;
            _charaTex[(int)from_pos].material = null;
            _charaTex[(int)from_pos].color = Color.white;
            _charaTex[(int)from_pos].enabled = false;
            _charaTex[(int)from_pos].gameObject.SetActive(false);
            _charaTex[(int)from_pos].transform.localScale = new Vector3(1,1,1);
            
            _episodeChara[(int)from_pos] = -1;
            
            // An enabled source overlay moves with the character; otherwise the target's overlay
            // is cleared so it does not keep a previous occupant's effect.
            if(_charaTexEffect[(int)from_pos].enabled) {
              _charaTexEffect[(int)to_pos].mainTexture = _charaTexEffect[(int)from_pos].mainTexture;
              if(_charaTexEffect[(int)to_pos].mainTexture != null) {
                _charaTexEffect[(int)to_pos].MakePixelPerfect();
              }
              _charaTexEffect[(int)to_pos].shader = _charaTexEffect[(int)from_pos].shader;
              _charaTexEffect[(int)to_pos].material = _charaTexEffect[(int)from_pos].material;
              _charaTexEffect[(int)to_pos].color = _charaTexEffect[(int)from_pos].color;
              _charaTexEffect[(int)to_pos].enabled = true;
            }else {
              _charaTexEffect[(int)to_pos].mainTexture = null;
              _charaTexEffect[(int)to_pos].shader = null;
              _charaTexEffect[(int)to_pos].material = null;
              _charaTexEffect[(int)to_pos].color = Color.white;
              _charaTexEffect[(int)to_pos].enabled = false;
            }
            
            _charaTexEffect[(int)from_pos].mainTexture = null;
            _charaTexEffect[(int)from_pos].shader = null;
            _charaTexEffect[(int)from_pos].material = null;
            _charaTexEffect[(int)from_pos].color = Color.white;
            _charaTexEffect[(int)from_pos].enabled = false;
          };
          SetCharaDepthAsTop((int)posType);
          // The mover calls fin when the character arrives and NextCharaEvent to advance; until
          // then _charaCommand stays set and taps are ignored.
          _charaTexManager.MoveCharaToPosHorizontal(posType, toPos, fin, NextCharaEvent, 8f);
          isNext = false;
        }
      }
      break;

    // Vertical slides work on the same slot and advance through NextCharaEvent; an empty slot
    // advances at once.
    case EpisodeParser.Chara_CommandType.SlideTo_UP:
      if (_charaTex[(int)posType].mainTexture == null) {
          isNext = true;
      }
      else {
          _charaTexManager.MoveCharaToPosVertical(posType, true, NextCharaEvent, 8f);
          isNext = false;
      }
      break;
    case EpisodeParser.Chara_CommandType.SlideTo_DOWN:
      if (_charaTex[(int)posType].mainTexture == null) {
          isNext = true;
      }
      else {
          _charaTexManager.MoveCharaToPosVertical(posType, false, NextCharaEvent, 8f);
          isNext = false;
      }
      break;

    default:
      isNext = true;
      break;
    }
    // Commands that advance at once release _charaCommand, so taps work again.
    if(isNext) {
      // Commands that advance at once release _charaCommand, so taps work again.
      _charaCommand = EpisodeParser.Chara_CommandType.Max;
      _currentDramaIdx++;
      SetEpisode();
    }else {
      ClearDialog();
    }
    
  }
  
  /// <summary>
  /// Runs one normal command. isNext starts true, so sounds, items, quakes and most effects advance
  /// at once; fades, flashes, waits, BG cuts and character clears leave _normalCommand set and
  /// clear the dialog, and a coroutine later calls NextNormalEvent.
  /// </summary>
  private void ExecNormalCommand(EpisodeParser.EpisodeItem episodeItem, EpisodeParser.Normal_CommandType command) {
    _normalCommand = command;
    
    bool isNext = true;
    switch (command) {
    // An empty BGM name or "STOP" ends the current track; any other text is started by name.
    case EpisodeParser.Normal_CommandType.BGM:
        string bgm = episodeItem._dialog;
        if (bgm.Length == 0 || bgm == "STOP") {
            BgmManager.EndCurrentBGM();
        }else {
            BgmManager.StartByName(bgm);
        }
        break;
    case EpisodeParser.Normal_CommandType.SE:
        string se = episodeItem._dialog;
        if (se.Length > 0) {
            int seHandle = SeManager.PlayStorySE(se, false);
        }
        break;
    case EpisodeParser.Normal_CommandType.BG:
        // The dialog must be a number; anything else leaves BgIDError and hides the background.
        int bgID = episodeItem._dialog.ToInt(BgIDError);
        if (bgID != BgIDError) {
            SetBgTexture(bgID);
            // The script advances only when the background reports ready after SetBgTexture.
            isNext = _isBGTexReady;
        }else {
            _bgTex.enabled = false;
        }
        break;
      
    case EpisodeParser.Normal_CommandType.BG_CUT:
      int bgCutId = 0;
      // A numeric ID starts the wipe coroutine for the item's side, which advances the script
      // itself; a non-number hides the background and advances at once.
      bool isCutParsed = int.TryParse(episodeItem._dialog, out bgCutId);

      if (isCutParsed)
      {
        bool isRight = (episodeItem._charaPosType == EpisodeParser.CharaPosType.Right);

        isNext = false;
        if(isRight) {
          StartCoroutine("AnimateBgCutOutRight", bgCutId);
        } else {
          StartCoroutine("AnimateBgCutOutLeft", bgCutId);
        }
      } else
      {
        _bgTex.enabled = false;
      }
      break;

    case EpisodeParser.Normal_CommandType.BG_COLOR:
    case EpisodeParser.Normal_CommandType.BG_FIRE:
        // BG_FIRE only activates the fire effect. BG_COLOR accepts white (or empty), black, red,
        // gray, sepia, or "r:g:b[:a]" in 0–255.
        string bgColor = episodeItem._dialog;
        if (command == EpisodeParser.Normal_CommandType.BG_FIRE) {
            _bgFireEffect.SetActive(true);
        } else {
            Color valColor;
            if (bgColor == "white" || bgColor == string.Empty) {
                valColor = Color.white;
            } else if (bgColor == "black") {
                valColor = Color.black;
            } else if (bgColor == "red") {
                valColor = _effectColorRed;
            } else if (bgColor == "gray") {
                // Gray mode: the background and every slot not using the fade shader switch to the
                // shader held in _shaderSepia, the top character stays white and the others turn
                // gray.
                _bgTex.color = Color.white;
                _bgTex.shader = _shaderSepia;
                for (int i = 0; i < _charaTex.Length; i++) {
                    if (_charaTex[i].shader.name != "Heaven/UI/Unlit-Fade-Mask") {
                        if (_charaTex[i].mainTexture != null) {
                            _charaTex[i].shader = _shaderSepia;
                        }
                        _charaTex[i].material = null;
                    }
                    if (IsCurrentCharaTopChara(i)) {
                        _charaTex[i].color = Color.white;
                    } else {
                        _charaTex[i].color = Color.gray;
                    }
                }

                _isGrayScaleMode = true;
                isNext = true;
                break;
            } else if (bgColor == "sepia") {
                // Sepia mode tints the background and characters, with the top character in the
                // lighter sepia; slots not using the fade shader get the default shader.
                _bgTex.color = _effectColorSepiaBG;
                _bgTex.shader = _shaderSepia;
                for (int i = 0; i < _charaTex.Length; i++) {
                    if (IsCurrentCharaTopChara(i)) {
                        _charaTex[i].color = _effectColorSepiaChara;
                    } else {
                        _charaTex[i].color = _effectColorSepiaGrayChara;
                    }
                    if (_charaTex[i].shader.name != "Heaven/UI/Unlit-Fade-Mask") {
                        if (_charaTex[i].mainTexture != null) {
                            _charaTex[i].shader = _shaderDefault;
                        }
                        _charaTex[i].material = null;
                    }
                }

                _isSepiaMode = true;
                isNext = true;
                break;
            } else {
                // "255:128:0" gives (1, 0.502, 0, 1); fewer than three tokens leave every channel
                // at 255, so the result is white, and out-of-range values are clamped, 300
                // becoming 1.
                string[] colorTokens = bgColor.Split(':');
                float r = 255.0f;
                float g = 255.0f;
                float b = 255.0f;
                float a = 255.0f;

                if (colorTokens.Length > 2) {
                    float.TryParse(colorTokens[0], out r);
                    float.TryParse(colorTokens[1], out g);
                    float.TryParse(colorTokens[2], out b);
                    if (colorTokens.Length > 3) {
                        float.TryParse(colorTokens[3], out a);
                    }
                }

                // Dividing by 255 turns each byte value into the 0–1 range Unity colors use.
                r = Mathf.Clamp(r / 255.0f, 0f, 1.0f);
                g = Mathf.Clamp(g / 255.0f, 0f, 1.0f);
                b = Mathf.Clamp(b / 255.0f, 0f, 1.0f);
                a = Mathf.Clamp(a / 255.0f, 0f, 1.0f);

                valColor = new Color(r, g, b, a);
            }

            _bgTex.shader = _shaderDefault;
            _bgTex.color = valColor;
            for (int i = 0; i < _charaTex.Length; i++) {
                if (IsCurrentCharaTopChara(i)) {
                    _charaTex[i].color = Color.white;
                } else {
                    _charaTex[i].color = Color.gray;
                }
                if (_charaTex[i].shader.name != "Heaven/UI/Unlit-Fade-Mask") {
                    _charaTex[i].shader = _shaderDefault;
                    _charaTex[i].material = null;
                }
            }

            _isGrayScaleMode = false;
            _isSepiaMode = false;

            isNext = true;
            break;
        }
        break;
    // Script fade-in with "color:seconds": the screen clears from the named color over the given
    // time, 0.5 seconds by default and black for unknown names. ExecFadeOut advances the script
    // when done.
    case EpisodeParser.Normal_CommandType.FadeIn: {
            string[] fade_params = episodeItem._dialog.Split(':');
            string color = string.Empty;

            float fadeTime = 0.5f;
            if (fade_params != null && fade_params.Length > 0) {
                color = fade_params[0];

                if (fade_params.Length > 1) {
                    bool result = float.TryParse(fade_params[1], out fadeTime);
                    if (result == false) {
                        int secTmp = 0;
                        result = int.TryParse(fade_params[1], out secTmp);

                        if (result) {
                            fadeTime = secTmp;
                        } else {
                            fadeTime = 0.5f;
                        }
                    }
                }
            }

            // color
            Color valColor;
            if (color == "white") {
                valColor = Color.white;
            } else if (color == "black") {
                valColor = Color.black;
            } else if (color == "red") {
                valColor = _effectColorRed;
            } else if (color == "blue") {
                valColor = _effectColorBlue;
            } else if (color == "yellow") {
                valColor = _effectColorYellow;
            } else if (color == "green") {
                valColor = _effectColorGreen;
            } else if (color == "pink") {
                valColor = _effectColorPink;
            } else if (color == "purple") {
                valColor = _effectColorPurple;
            } else {
                valColor = Color.black;
            }
			
            // Sets only the to color; FadeOut then turns it into the opaque start color of the
            // reveal.
            _effectTweener.to = valColor;
            
            _effectTweener.gameObject.SetActive(true);
            _effectTweener.enabled = true; 
            _effectTweener.ResetToBeginning();
            
            FadeOut(fadeTime);

            isNext = false;
            break;
        }
    // Script fade-out with the same "color:seconds" parameters: the overlay goes from transparent
    // to the color and stays, and ExecFadeIn advances the script.
    case EpisodeParser.Normal_CommandType.FadeOut: {
            string[] fade_params = episodeItem._dialog.Split(':');
            string color = string.Empty;

            float fadeTime = 0.5f;
            if (fade_params != null && fade_params.Length > 0) {
                color = fade_params[0];

                if (fade_params.Length > 1) {
                    bool result = float.TryParse(fade_params[1], out fadeTime);
                    if (result == false) {
                        int secTmp = 0;
                        result = int.TryParse(fade_params[1], out secTmp);

                        if (result) {
                            fadeTime = secTmp;
                        } else {
                            fadeTime = 0.5f;
                        }
                    }
                }
            }

            // color
            Color valColor;
            if (color == "white") {
                valColor = Color.white;
            } else if (color == "black") {
                valColor = Color.black;
            } else if (color == "red") {
                valColor = _effectColorRed;
            } else if (color == "blue") {
                valColor = _effectColorBlue;
            } else if (color == "yellow") {
                valColor = _effectColorYellow;
            } else if (color == "green") {
                valColor = _effectColorGreen;
            } else if (color == "pink") {
                valColor = _effectColorPink;
            } else if (color == "purple") {
                valColor = _effectColorPurple;
            } else {
                valColor = Color.black;
            }

            int depth = 0;
            // A negative window type or type 3 passes depth -1, which places the overlay at z -7
            // instead of z 2.
            if(episodeItem._windowType < 0 || episodeItem._windowType == 3) {
              depth = -1;
            }

            isNext = false;
            FadeIn(valColor, fadeTime, depth);
            break;
        }
    // Clears every screen effect: color modes, alert loop, quakes, tints, overlays, the effect
    // coroutines and all common sounds. Unlike EndEpisode it also stops ShakeBG_Time, and it
    // advances at once.
    case EpisodeParser.Normal_CommandType.ResetEffect:
      _isGrayScaleMode = false;
      _isSepiaMode = false;
      _isAlertMode = false;
      _isEffectIn = false;
      _shakeBG = false;
      _bgTex.shader = _shaderDefault;
      _bgTex.color = Color.white;

			for(int j = 0; j < _charaTex.Length; j++) {
        _charaTex[j].shader = _shaderDefault;
        _charaTex[j].material = null;
        if(IsCurrentCharaTopChara(j)) {
          _charaTex[j].color = Color.white;
        } else {
          _charaTex[j].color = Color.gray;
        }
			}
			for(int j = 0; j < _charaTexEffect.Length; j++) {
        _charaTexEffect[j].shader = _shaderDefault;
        _charaTexEffect[j].material = null;
        if(IsCurrentCharaTopChara(j)) {
          _charaTexEffect[j].color = Color.white;
        } else {
          _charaTexEffect[j].color = Color.gray;
        }
        _charaTexEffect[j].mainTexture = null;
			}
			
			this.StopCoroutine("ShakeCamera");
			this.StopCoroutine("ShakeBG");
			this.StopCoroutine("ShakeBG_Time");
			this.StopCoroutine("ShakeCharaLeft");
			this.StopCoroutine("ShakeCharaRight");
			this.StopCoroutine("ShakeCharaCenter");
			this.StopCoroutine("ShakeCharaMidLeft");
			this.StopCoroutine("ShakeCharaMidRight");
			this.StopCoroutine("ShakeDialogWindow");
			this.StopCoroutine("ExecMultipleFlash");
			this.StopCoroutine("ExecAlert");
			this.StopCoroutine("ShakeCharacter");
			this.StopCoroutine("AnimateBgCutOutRight");
			this.StopCoroutine("AnimateBgCutOutLeft");

			SeManager.StopAllSE("se_Common_cue_sheet");
      ClearEffects();
      isNext = true;
      break;
      
    case EpisodeParser.Normal_CommandType.FaceClear:
        // Fades one slot out; ExecCharaClear advances the script when done. An empty or disabled
        // slot makes the coroutine do nothing, so the command then advances at once.
        StartCoroutine("ExecCharaClear", episodeItem._charaPosType);
        _mulOutNum = 1;
        isNext = (_charaTex[(int)episodeItem._charaPosType].mainTexture == null
                  || !_charaTex[(int)episodeItem._charaPosType].enabled);
        break;
        
    // The parameter "all" or empty clears every slot; otherwise colon-separated L, C, R, ML and MR
    // select slots 0 to 4, so "L:R" selects slots 0 and 2.
    case EpisodeParser.Normal_CommandType.FaceClearAll:
        int charaNum = _nullCharacter.Length;
        bool[] targets = new bool[charaNum];
        _mulOutNum = 0;
        
        string targetParam = episodeItem._dialog;
        if (targetParam.Length == 0 || targetParam == "all") {
            for (int i = 0; i < charaNum; i++) {
                targets[i] = true;
            }
        } else {
            for (int i = 0; i < charaNum; i++) {
                targets[i] = false;
            }
            string[] targetTokens = targetParam.Split(':');
            for (int j = 0; j < targetTokens.Length; j++) {
                if (targetTokens[j] == "L") {
                    targets[0] = true;
                } else if (targetTokens[j] == "C") {
                    targets[1] = true;
                } else if (targetTokens[j] == "R") {
                    targets[2] = true;
                } else if (targetTokens[j] == "ML") {
                    targets[3] = true;
                } else if (targetTokens[j] == "MR") {
                    targets[4] = true;
                }
            }
        }
        // _mulOutNum counts the fades actually started; each ExecCharaClear decrements it, and the
        // last one to finish advances the script.
        for (int i = 0; i < charaNum; i++) {
          if(targets[i]
             && _charaTex[i].mainTexture != null
             && _charaTex[i].enabled) {
            _mulOutNum++;
            StartCoroutine("ExecCharaClear",(EpisodeParser.CharaPosType)i);
          }
        }
        // When no targeted slot had a visible character, nothing was started and the script
        // advances at once.
        isNext = (_mulOutNum == 0);
        break;
      
    // "color:count" flashes, white by default; int.TryParse leaves 0 for a bad count.
    case EpisodeParser.Normal_CommandType.Flash: {
            string col = episodeItem._dialog;
            string[] colTokens = col.Split(':');
            
            // color
            Color tmpCol;
            if(colTokens[0] == "white") {
                tmpCol = Color.white;
            }else if(colTokens[0] == "black") {
                tmpCol = Color.black;
            }else if(colTokens[0] == "red") {
                tmpCol = _effectColorRed;
            }else if(colTokens[0] == "blue") {
                tmpCol = _effectColorBlue;
            }else if(colTokens[0] == "yellow") {
                tmpCol = _effectColorYellow;
            }else if(colTokens[0] == "green") {
                tmpCol = _effectColorGreen;
            }else if(colTokens[0] == "pink") {
                tmpCol = _effectColorPink;
            }else if(colTokens[0] == "purple") {
                tmpCol = _effectColorPurple;
            }else {
                tmpCol = Color.white;
            }
            
            // count
            int count = 1;
            if(colTokens.Length > 1) {
                int.TryParse(colTokens[1], out count);
            }
            
            Flash(tmpCol, count);
            isNext = false;
            break;
        }
        
    case EpisodeParser.Normal_CommandType.VaneineSympathies:
    case EpisodeParser.Normal_CommandType.VaneineLuminous:
			_effVaneine.Play();
			isNext = true;
			break;
    case EpisodeParser.Normal_CommandType.NewtypeSympathies:
			_effNewtype.Play();
			isNext = true;
			break;
    // Starts the alert loop and advances; the loop runs until ResetEffect.
    case EpisodeParser.Normal_CommandType.Alert:
			Alert();
			isNext = true;
      break;
    // Waits the given seconds, 1 by default; the Wait coroutine advances the script.
    case EpisodeParser.Normal_CommandType.Wait:
			float sec = 1.0f;
			
			if (episodeItem._dialog != null && episodeItem._dialog.Length > 0)
			{
	      string timeTxt = episodeItem._dialog;
        bool result = float.TryParse(timeTxt, out sec);
        if(result == false) {
          int secTmp = 0;
          result = int.TryParse(timeTxt, out secTmp);
          
          if(result) {
            sec = (float)secTmp;
          }else {
            sec = 1.0f;
          }
        }
      }

      StartCoroutine("Wait", sec);
      
      isNext = false;
      break;
    case EpisodeParser.Normal_CommandType.Item:
      // Item depth 20 above the slot base draws over every slot: with five slots the characters
      // occupy 9 to 17 and their overlays reach 18, so the item at 29 and its label at 30 are in
      // front.
      _itemTex.depth = _charaDepthBase + 20;
      _itemLabel.depth = _charaDepthBase + 21;
      bool effect = SetItemTexture(episodeItem._dialog, episodeItem._charaPosType);
      
      break;
      
    case EpisodeParser.Normal_CommandType.ItemBG:
      // ItemBG draws at 7 and 8, behind every character.
      _itemTex.depth = _charaDepthBase - 2;
      _itemLabel.depth = _charaDepthBase - 1;
      bool effect1 = SetItemTexture(episodeItem._dialog, episodeItem._charaPosType);
      
      break;
      
    // Fades a visible item to clear over 0.3 seconds and blanks its label; the script advances at
    // once.
    case EpisodeParser.Normal_CommandType.ItemOut:
      if(_itemTex.enabled && _itemTex.mainTexture != null) {
        TweenItemColor(_itemTex.color, _colorClear, 0.3f);
        
        _itemLabel.text = string.Empty;
      }
      break;
      
    case EpisodeParser.Normal_CommandType.Quake:
      // Shakes the whole stage the given number of times; "2.7" falls back to the float parse and
      // is truncated to 2. The script advances at once while it shakes.
      int shakeNum = 1;
      if(episodeItem._dialog != null && episodeItem._dialog.Length > 0) {
        string shkNumTxt = episodeItem._dialog;
        bool result = int.TryParse(shkNumTxt, out shakeNum);
        if(result == false) {
          float shkTmp = 0;
          result = float.TryParse(shkNumTxt, out shkTmp);
          
          if(result) {
            shakeNum = (int)shkTmp;
          }else {
            shakeNum = 1;
          }
        }
      }

      StartCoroutine("ShakeCamera", shakeNum);
      break;
      
    case EpisodeParser.Normal_CommandType.QuakeStart:
      // Starts a background shake that lasts until a QuakeEnd item clears _shakeBG.
      _shakeBG = true;
      StartCoroutine("ShakeBG");
      break;
      
    case EpisodeParser.Normal_CommandType.QuakeEnd:
      _shakeBG = false;
      break;
      
    case EpisodeParser.Normal_CommandType.QuakeBGTime:
      float shakeTime = 1.0f;
      if(episodeItem._dialog != null && episodeItem._dialog.Length > 0) {
        string shkTimeTxt = episodeItem._dialog;
        bool result = float.TryParse(shkTimeTxt, out shakeTime);
        if(result == false) {
          int secTmp = 0;
          result = int.TryParse(shkTimeTxt, out secTmp);
          
          if(result) {
            shakeTime = (float)secTmp;
          }else {
            shakeTime = 1.0f;
          }
        }
      }

      StartCoroutine("ShakeBG_Time", shakeTime);
      break;
      
    // Only with a time parameter: shakes the background and all five slots for that many seconds;
    // _mulShakeNum is set to the slot count so the last finishing shake coroutine resets
    // _mulOutNum.
    case EpisodeParser.Normal_CommandType.Bomb:
      float shakeBombTime = 1.0f;
      if(episodeItem._dialog != null && episodeItem._dialog.Length > 0) {
        string sTxt = episodeItem._dialog;
        bool result = float.TryParse(sTxt, out shakeBombTime);
        if(result == false) {
          int secTmp = 0;
          result = int.TryParse(sTxt, out secTmp);
          
          if(result) {
            shakeBombTime = (float)secTmp;
          }else {
            shakeBombTime = 1.0f;
          }
        }
        StartCoroutine("ShakeBG_Time", shakeBombTime);
        
        _mulShakeNum = _charaTex.Length;
        ShakeAllChara(shakeBombTime);
      }
      break;
      
    // "seconds:sound" shakes only the item's slot and optionally plays the sound.
    case EpisodeParser.Normal_CommandType.Impulse:
      float shkTime = 1.0f;
      if(episodeItem._dialog != null && episodeItem._dialog.Length > 0) {
        string[] ParamTokens = episodeItem._dialog.Split(':');
        
        string shkText = ParamTokens[0];
        bool result = float.TryParse(shkText, out shkTime);
        if(result == false) {
          int secTmp = 0;
          result = int.TryParse(shkText, out secTmp);
          
          if(result) {
            shkTime = (float)secTmp;
          }else {
            shkTime = 1.0f;
          }
        }
        if(ParamTokens.Length > 1) {
          int seHandle = SeManager.PlayStorySE(ParamTokens[1], false);
        }
        _mulShakeNum = 1;
        switch(episodeItem._charaPosType) {
        case EpisodeParser.CharaPosType.Left:
          StartCoroutine("ShakeCharaLeft", shkTime);
          break;
          
        case EpisodeParser.CharaPosType.Right:
          StartCoroutine("ShakeCharaRight", shkTime);
          break;
        case EpisodeParser.CharaPosType.Center:
          StartCoroutine("ShakeCharaCenter", shkTime);
          break;
        case EpisodeParser.CharaPosType.MidLeft:
          StartCoroutine("ShakeCharaMidLeft", shkTime);
          break;
        case EpisodeParser.CharaPosType.MidRight:
          StartCoroutine("ShakeCharaMidRight", shkTime);
          break;
        }
      }
      break;

      case EpisodeParser.Normal_CommandType.Voice:
        if(episodeItem._dialog != null && episodeItem._dialog.Length > 0) {
          string[] voiceTokens = episodeItem._dialog.Split(':');
          // Plays a voice only for the exact form "character:voice".
          if(voiceTokens.Length == 2)
          {
            string chara_type = voiceTokens[0];
            string voice_name = voiceTokens[1];
            VoiceManager.PlayStoryVoice(chara_type, voice_name);
          }
        }
        break;
    }
    
    // Immediate commands release _normalCommand before moving on; the others keep it so Next stays
    // blocked until NextNormalEvent.
    if(isNext) {
      _normalCommand = EpisodeParser.Normal_CommandType.Max;
      _currentDramaIdx++;
      SetEpisode();
    }else {
      ClearDialog();
    }
  }

  /// <summary>
  /// Emptying _currentTxt makes Update stop typing and auto-advancing while a command runs.
  /// </summary>
  private void ClearDialog() {
    _nullNameLabel.SetActive(false);
    _nextIcon.SetActive(false);
    _dialogTxt.text = string.Empty;
    _currentTxt = string.Empty;
  }
  
  /// <summary>
  /// Choice button handler. The index is the part of the button name after the last underscore,
  /// "btn_select_1" giving 1; int.Parse throws if it is not a number. Index 0 plays branch A, any
  /// other index branch B. The choice is logged unless a select loop repeats it, and the cursor
  /// then moves past the marker of the chosen branch.
  /// </summary>
  private void Select(GameObject obj) {
		SeManager.PlaySE(SECommonDef.SELECT);
                    
    _nullSelectButton.SetActive(false);
    ClearDialog();
    
    string btnName = obj.name;
    btnName = btnName.Substring(btnName.LastIndexOf('_') + 1);
    int idx = int.Parse(btnName);

    // Picking a different option than in the looped choice ends the loop, so the new choice is
    // logged.
    if(_isSelectLoop && _selIdx != idx)
    {
      _isSelectLoop = false;
    }
    _selIdx = idx;

    if(!_isSelectLoop)
    {
      _backLogTxt += "\n\n";
      _backLogTxt += "[" + _LogSelectColor + "]" + "＜分岐選択＞" + "[-]" + "\n";
    }
    if(idx == 0) {
      _spCommand = EpisodeParser.SP_CommandType.SelectA;

      if(!_isSelectLoop)
      {
        _backLogTxt += "　" + "[" + _LogSelectColor + "]「" + _buttonLabel[0].text + "」" + "[-]";
      }
    }else {
      _spCommand = EpisodeParser.SP_CommandType.SelectB;
      
      if(!_isSelectLoop)
      {
        _backLogTxt += "　" + "[" + _LogSelectColor + "]「" + _buttonLabel[1].text + "」" + "[-]";
      }
    }
    if(_isPressedAutoButton) {
      _sprBtnAuto.spriteName = "btn_auto_on";
      _nextIcon.SetActive(false);
    }

    // Scans forward for the marker matching the chosen branch, stopping early at SelectEnd; for
    // branch B that marker is SelectB.
    EpisodeParser.SP_CommandType cmmnd = EpisodeParser.SP_CommandType.Max;
    while(cmmnd != _spCommand) {
      _currentDramaIdx++;
      // The scan ends the episode when it comes within two items of the list end.
      if(_currentDramaIdx >= _storychapterData._episodeList.Count - 2) {
        EndEpisode();
        return;
      }
      
      EpisodeParser.EpisodeItem item = _storychapterData._episodeList[_currentDramaIdx];
      string charaName = item._charaNickName;
      cmmnd = _episodeParser.IsSpCommand(charaName);
      if(cmmnd == EpisodeParser.SP_CommandType.SelectEnd) {
        break;
      }
    }
    // Playback resumes with the item just after the marker.
    _currentDramaIdx++;
    
    SetEpisode();
  }
  
  /// <summary>
  /// Sets the dialog text scale and reveal speed for a window type. Each call first resets to
  /// normal scale and base speed; Loud enlarges the text 1.5 times and shakes the window, and the
  /// three speed types apply only while the script's auto mode is on.
  /// </summary>
  private void SetWindowEffect(EpisodeParser.Window_CmmandType type, int dramaIdx) {
    Transform dialogTrans = _dialogTxt.gameObject.transform;
    Vector3 sca = dialogTrans.localScale;
    sca.x = _fontScaleNormal;
    sca.y = _fontScaleNormal;
    _curMsgWaitTime = _msgWaitTime;
    
    switch (type) {
    case EpisodeParser.Window_CmmandType.Loud:
      sca.x = _fontScaleBig;
      sca.y = _fontScaleBig;
      StartCoroutine("ShakeDialogWindow", dramaIdx);
      break;

    case EpisodeParser.Window_CmmandType.Dialog_Fastest:
      if(_spCommand == EpisodeParser.SP_CommandType.Auto) {
        _curMsgWaitTime = _msgWaitTimeFastest;
      }
      break;
     
    case EpisodeParser.Window_CmmandType.Dialog_Faster:
      if(_spCommand == EpisodeParser.SP_CommandType.Auto) {
        _curMsgWaitTime = _msgWaitTimeFaster;
      }
      break;
     
    case EpisodeParser.Window_CmmandType.Dialog_Fast:
      if(_spCommand == EpisodeParser.SP_CommandType.Auto) {
        _curMsgWaitTime = _msgWaitTimeFast;
      }
      break;
    }
    dialogTrans.localScale = sca;
  }

  /// <summary>
  /// WaitForSeconds counts scaled time, so waiting sec × Time.timeScale scaled seconds lasts sec
  /// real seconds: with timeScale 2 and sec 1 it waits 2 scaled seconds, which is 1 real second.
  /// </summary>
  IEnumerator Wait(float sec) {
    yield return new WaitForSeconds(sec * Time.timeScale);
    
    _normalCommand = EpisodeParser.Normal_CommandType.Max;
    _currentDramaIdx++;
    SetEpisode();
    yield return 0;
  }

  /// <summary>
  /// Jitters the background up to 5 units on each axis around its starting position every 0.1 real
  /// seconds while _shakeBG is true, then restores it; stopping it by name skips that restore,
  /// which EndEpisode makes up for.
  /// </summary>
  IEnumerator ShakeBG() {
    float randX = 0;
    float randY = 0;
    Vector3 orgPos = _bgTrans.localPosition;

    while(_shakeBG) {
      randX = UnityEngine.Random.Range(-5.0f, 5.0f);
      randY = UnityEngine.Random.Range(-5.0f, 5.0f);
      
      Vector3 movePos = orgPos;
      movePos.x = randX + orgPos.x;
      movePos.y = randY + orgPos.y;
      _bgTrans.localPosition = movePos;
      
      yield return new WaitForSeconds(0.1f * Time.timeScale);
    }
    _bgTrans.localPosition = orgPos;
    yield return 0;
  }
  /// <summary>
  /// Fixed-length background shake: sec is counted down in 0.1 steps, so 1.0 gives about ten
  /// jitters, and the start position is restored afterwards.
  /// </summary>
  IEnumerator ShakeBG_Time(float sec) {
    float shake_time = sec;
    float randX = 0;
    float randY = 0;
    Vector3 orgPos = _bgTrans.localPosition;
    while(shake_time > 0) {
      shake_time -= 0.1f;
      randX = UnityEngine.Random.Range(-5.0f, 5.0f);
      randY = UnityEngine.Random.Range(-5.0f, 5.0f);
      
      Vector3 movePos = orgPos;
      movePos.x = randX + orgPos.x;
      movePos.y = randY + orgPos.y;
      _bgTrans.localPosition = movePos;
      
      yield return new WaitForSeconds(0.1f * Time.timeScale);
    }
    _bgTrans.localPosition = orgPos;
    yield return 0;
  }
  
  /// <summary>
  /// Starts the five per-slot shake coroutines for the same time; each of them decrements
  /// _mulShakeNum when it finishes.
  /// </summary>
  void ShakeAllChara(float sec) {
    StartCoroutine("ShakeCharaLeft", sec);
    StartCoroutine("ShakeCharaRight", sec);
    StartCoroutine("ShakeCharaCenter", sec);
    StartCoroutine("ShakeCharaMidLeft", sec);
    StartCoroutine("ShakeCharaMidRight", sec);
  }
  
  /// <summary>
  /// Shakes slot 0: during the shake the texture sits at random x and y within 5 units of 0, with z
  /// taken from the background's position, and it is left at the background's local position when
  /// done. The last shake coroutine to finish resets _mulOutNum.
  /// </summary>
  IEnumerator ShakeCharaLeft(float sec) {
    float shake_time = sec;
    float randX = 0;
    float randY = 0;
    Vector3 orgPos = _bgTrans.localPosition;
    while(shake_time > 0) {
      shake_time -= 0.1f;
      randX = UnityEngine.Random.Range(-5.0f, 5.0f);
      randY = UnityEngine.Random.Range(-5.0f, 5.0f);
      
      Vector3 movePos = orgPos;
      movePos.x = randX;
      movePos.y = randY;
      
      _charaTex[0].transform.localPosition = movePos;
      
      yield return new WaitForSeconds(0.1f * Time.timeScale);
    }
    _charaTex[0].transform.localPosition = orgPos;
    
    _mulShakeNum--;
    if(_mulShakeNum <= 0) {
      _mulOutNum = 0;
    }
    yield return 0;
  }
  
  /// <summary>
  /// Same as ShakeCharaLeft for slot 1.
  /// </summary>
  IEnumerator ShakeCharaCenter(float sec) {
    float shake_time = sec;
    float randX = 0;
    float randY = 0;
    Vector3 orgPos = _bgTrans.localPosition;
    while(shake_time > 0) {
      shake_time -= 0.1f;
      randX = UnityEngine.Random.Range(-5.0f, 5.0f);
      randY = UnityEngine.Random.Range(-5.0f, 5.0f);
      
      Vector3 movePos = orgPos;
      movePos.x = randX;
      movePos.y = randY;
      
      _charaTex[1].transform.localPosition = movePos;
      
      yield return new WaitForSeconds(0.1f * Time.timeScale);
    }
    _charaTex[1].transform.localPosition = orgPos;
    
    _mulShakeNum--;
    if(_mulShakeNum <= 0) {
      _mulOutNum = 0;
    }
    yield return 0;
  }
  
  /// <summary>
  /// Same as ShakeCharaLeft for slot 2.
  /// </summary>
  IEnumerator ShakeCharaRight(float sec) {
    float shake_time = sec;
    float randX = 0;
    float randY = 0;
    Vector3 orgPos = _bgTrans.localPosition;
    while(shake_time > 0) {
      shake_time -= 0.1f;
      randX = UnityEngine.Random.Range(-5.0f, 5.0f);
      randY = UnityEngine.Random.Range(-5.0f, 5.0f);
      
      Vector3 movePos = orgPos;
      movePos.x = randX;
      movePos.y = randY;
      
      _charaTex[2].transform.localPosition = movePos;
      
      yield return new WaitForSeconds(0.1f * Time.timeScale);
    }
    _charaTex[2].transform.localPosition = orgPos;
    
    _mulShakeNum--;
    if(_mulShakeNum <= 0) {
      _mulOutNum = 0;
    }
    yield return 0;
  }

  /// <summary>
  /// Same as ShakeCharaLeft for slot 3.
  /// </summary>
  IEnumerator ShakeCharaMidLeft(float sec) {
    float shake_time = sec;
    float randX = 0;
    float randY = 0;
    Vector3 orgPos = _bgTrans.localPosition;
    while(shake_time > 0) {
      shake_time -= 0.1f;
      randX = UnityEngine.Random.Range(-5.0f, 5.0f);
      randY = UnityEngine.Random.Range(-5.0f, 5.0f);
      
      Vector3 movePos = orgPos;
      movePos.x = randX;
      movePos.y = randY;
      
      _charaTex[3].transform.localPosition = movePos;
      
      yield return new WaitForSeconds(0.1f * Time.timeScale);
    }
    _charaTex[3].transform.localPosition = orgPos;
    _mulShakeNum--;
    if(_mulShakeNum <= 0) {
      _mulOutNum = 0;
    }
    yield return 0;
  }
  
  /// <summary>
  /// Same as ShakeCharaLeft for slot 4.
  /// </summary>
  IEnumerator ShakeCharaMidRight(float sec) {
    float shake_time = sec;
    float randX = 0;
    float randY = 0;
    Vector3 orgPos = _bgTrans.localPosition;
    while(shake_time > 0) {
      shake_time -= 0.1f;
      randX = UnityEngine.Random.Range(-5.0f, 5.0f);
      randY = UnityEngine.Random.Range(-5.0f, 5.0f);
      
      Vector3 movePos = orgPos;
      movePos.x = randX;
      movePos.y = randY;
      
      _charaTex[4].transform.localPosition = movePos;
      
      yield return new WaitForSeconds(0.1f * Time.timeScale);
    }
    _charaTex[4].transform.localPosition = orgPos;
    
    _mulShakeNum--;
    if(_mulShakeNum <= 0) {
      _mulOutNum = 0;
    }
    yield return 0;
  }
  
  /// <summary>
  /// Background wipe used by BG_CUT. The skip button is hidden throughout. A negative ID hides the
  /// background; a texture already named "EpisodeBG_" plus the ID is kept. Otherwise the wipe-in
  /// clip plays, the texture is swapped while the screen is covered, and the wipe-out clip plays.
  /// Every path advances the script through NextNormalEvent.
  /// </summary>
  IEnumerator AnimateBgCutOutRight(int bgID) {
    HideSkipButton(true);
    // The one-frame yield before advancing keeps the advance out of the ExecNormalCommand call
    // that started this coroutine, so its ClearDialog runs before the next item is set up.
    if (bgID < 0) {
      _bgTex.enabled = false;
      _isBGTexReady = true;
      yield return 0;
      NextNormalEvent();
      HideSkipButton(false);
      yield break;
    }

    _bgTex.enabled = true;
    string cutTexName = "EpisodeBG_" + bgID;

    if(_bgTex.mainTexture != null
       && _bgTex.mainTexture.name == cutTexName) {
      _isBGTexReady = true;
      yield return 0;
      NextNormalEvent();
      HideSkipButton(false);
      yield break;
    }
    // The clip state is polled every 0.1 seconds until it stops; the first wait lets the clip
    // start before IsPlaying is checked.
    _bgChangeEffect.Play("Battle_Wave_In");
    yield return new WaitForSeconds(0.1f);
    while(_bgChangeEffect.IsPlaying("Battle_Wave_In")) {
      yield return new WaitForSeconds(0.1f);
    }
    yield return null;

    // The ready flag is false only while the new background file loads.
    _isBGTexReady = false;
    string fileName = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_BG, bgID);
    _bgTex.mainTexture = ResourceLoader.Load(fileName) as Texture2D;
    _bgTex.MarkAsChanged();
    _isBGTexReady = true;
    _bgChangeEffect.Play("Battle_Wave_Out");
    yield return new WaitForSeconds(0.1f);
    while(_bgChangeEffect.IsPlaying("Battle_Wave_Out")) {
      yield return new WaitForSeconds(0.1f);
    }


    NextNormalEvent();
    HideSkipButton(false);
    yield return 0;
  }
  
  /// <summary>
  /// Mirror image of AnimateBgCutOutRight using the "_r" variants of the wipe clips.
  /// </summary>
  IEnumerator AnimateBgCutOutLeft(int bgID) {
    HideSkipButton(true);
    if (bgID < 0) {
      _bgTex.enabled = false;
      _isBGTexReady = true;
      yield return 0;
      NextNormalEvent();
      HideSkipButton(false);
      yield break;
    }

    _bgTex.enabled = true;
    string cutTexName = "EpisodeBG_" + bgID;

    if(_bgTex.mainTexture != null
       && _bgTex.mainTexture.name == cutTexName) {
      _isBGTexReady = true;
      yield return 0;
      NextNormalEvent();
      HideSkipButton(false);
      yield break;
    }
    _bgChangeEffect.Play("Battle_Wave_In_r");
    yield return new WaitForSeconds(0.1f);
    while(_bgChangeEffect.IsPlaying("Battle_Wave_In_r")) {
      yield return new WaitForSeconds(0.1f);
    }
    yield return null;

    _isBGTexReady = false;
    string fileName = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_BG, bgID);
    _bgTex.mainTexture = ResourceLoader.Load(fileName) as Texture2D;

    _bgTex.MarkAsChanged();
    _isBGTexReady = true;
    _bgChangeEffect.Play("Battle_Wave_Out_r");
    yield return new WaitForSeconds(0.1f);
    while(_bgChangeEffect.IsPlaying("Battle_Wave_Out_r")) {
      yield return new WaitForSeconds(0.1f);
    }

    NextNormalEvent();
    HideSkipButton(false);
    yield return 0;
  }
  
  /// <summary>
  /// Waits out the fade and advances the script. The loop counts 0.1 second steps up to duration ×
  /// Time.timeScale, and each WaitForSeconds(0.1) lasts 0.1 / timeScale real seconds, so the total
  /// is about duration real seconds at any positive time scale.
  /// </summary>
  IEnumerator ExecFadeIn(float duration) {
    _effectTweener.Play(true);
    _isEffectIn = true;
    
    float time = 0;
    while(time < (duration * Time.timeScale))
    {
      time += 0.1f;
      yield return new WaitForSeconds(0.1f);
    }
    NextNormalEvent();
    
    yield return 0;
  }

  /// <summary>
  /// Same as ExecFadeIn, for the reveal started by FadeOut.
  /// </summary>
  IEnumerator ExecFadeOut(float duration) {
    _effectTweener.Play(true);
    _isEffectIn = true;
    
    float time = 0;
    while(time < (duration * Time.timeScale))
    {
      time += 0.1f;
      yield return new WaitForSeconds(0.1f);
    }
    NextNormalEvent();
    
    yield return 0;
  }
  
  /// <summary>
  /// Runs the flash's fade for its duration without advancing the script; ExecMultipleFlash does
  /// that.
  /// </summary>
  IEnumerator ExecFlashOut(float duration) {
    _effectTweener.Play(true);
    _isEffectIn = true;
    
    float time = 0;
    while(time < (duration * Time.timeScale))
    {
      time += 0.1f;
      yield return new WaitForSeconds(0.1f);
    }
    yield return 0;
  }
  
  /// <summary>
  /// Fades a visible slot to clear over 0.4 seconds, clears its holder and decrements _mulOutNum;
  /// whichever clear brings it to zero advances the script. A slot that is empty or disabled at the
  /// start is left alone and not counted, which is why the callers count only visible slots.
  /// </summary>
  IEnumerator ExecCharaClear(EpisodeParser.CharaPosType chara) {
    float time = 0;
    
    if(_charaTex[(int)chara].mainTexture != null
       && _charaTex[(int)chara].enabled) {
      TweenCharaColor(chara, _colorClear, 0.4f);
      
      while(time < (0.4f * Time.timeScale))
      {
        time += 0.1f;
        yield return new WaitForSeconds(0.1f);
      }
      
      _charaTexHolder[(int)chara].ClearChara();
      _mulOutNum--;
      if(_mulOutNum <= 0) {
        _mulOutNum = 0;
        NextNormalEvent();
      }
    }
    yield return 0;
  }
  
  /// <summary>
  /// Completion path for timed normal commands: releases the command so taps work again and plays
  /// the next item.
  /// </summary>
  void NextNormalEvent() {
    _normalCommand = EpisodeParser.Normal_CommandType.Max;
    _currentDramaIdx++;
    SetEpisode();
  }

  /// <summary>
  /// Completion path for timed character commands, passed to the character mover as its finish
  /// callback.
  /// </summary>
  void NextCharaEvent() {
    _charaCommand = EpisodeParser.Chara_CommandType.Max;
    _currentDramaIdx++;
    SetEpisode();
  }

  /// <summary>
  /// Shakes the whole stage num times: each cycle is 0.1 seconds offset by up to 10 units and 0.05
  /// seconds at rest, so 3 shakes take about 0.45 real seconds.
  /// </summary>
  IEnumerator ShakeCamera(int num) {
    int shakeNum = num;
    float randX = 0;
    float randY = 0;
    
    Vector3 orgPos = _baseTrans.localPosition;
    
    while(shakeNum > 0) {
      randX = UnityEngine.Random.Range(-10.0f, 10.0f);
      randY = UnityEngine.Random.Range(-10.0f, 10.0f);

      Vector3 movePos = orgPos;
      movePos.x += randX;
      movePos.y += randY;
      _baseTrans.localPosition = movePos;
      
      yield return new WaitForSeconds(0.1f * Time.timeScale);
      _baseTrans.localPosition = orgPos;
      yield return new WaitForSeconds(0.05f * Time.timeScale);
      shakeNum--;
    }
    _baseTrans.localPosition = orgPos;
    
    yield return 0;
  }
  
  /// <summary>
  /// Jitters the dialog window eight times, downward only (y from 0 to -5); it stops early as soon
  /// as the script moves to another item, and always restores the position.
  /// </summary>
  IEnumerator ShakeDialogWindow(int dramaIdx) {
    int num = 8;
    
    Vector3 orgPos = _dialogTrans.localPosition;
    float randX = 0;
    float randY = 0;
    while(num > 0 && dramaIdx == _currentDramaIdx) {
      randX = UnityEngine.Random.Range(-5.0f, 5.0f);
      randY = UnityEngine.Random.Range(0, -5.0f);
      
      Vector3 movePos = orgPos;
      movePos.x += randX;
      movePos.y += randY;
      _dialogTrans.localPosition = movePos;
      yield return new WaitForSeconds(0.1f * Time.timeScale);
      _dialogTrans.localPosition = orgPos;
      yield return new WaitForSeconds(0.05f * Time.timeScale);
      num--;
    }
    _dialogTrans.localPosition = orgPos;
    yield return 0;
  }
  
  /// <summary>
  /// Three quick jitters of the slot sprite, up to 10 units sideways and downward, 0.1 seconds per
  /// cycle.
  /// </summary>
  IEnumerator ShakeCharacter(EpisodeParser.CharaPosType posType) {
    int num = 3;
    
    Transform charaTrans = _charaSprite[(int)posType].transform;
    Vector3 orgPos = charaTrans.localPosition;
    float randX = 0;
    float randY = 0;
    while(num > 0) {
      randX = UnityEngine.Random.Range(-10.0f, 10.0f);
      randY = UnityEngine.Random.Range(0, -10.0f);
      
      Vector3 movePos = orgPos;
      movePos.x += randX;
      movePos.y += randY;
      charaTrans.localPosition = movePos;
      yield return new WaitForSeconds(0.05f * Time.timeScale);
      charaTrans.localPosition = orgPos;
      yield return new WaitForSeconds(0.05f * Time.timeScale);
      num--;
    }
    charaTrans.localPosition = orgPos;
    yield return 0;
  }

  /// <summary>
  /// Loads one item texture into _loadedTex through a temporary inactive UITexture, which is
  /// destroyed afterwards; a failed load still adds a null entry, which IsTextureExist skips.
  /// </summary>
  private void WarmupItemTexture(string item_name) {
    if(item_name != string.Empty)
    {
      GameObject go = new GameObject();
      go.SetActive(false);
      UITexture item = go.AddComponent<UITexture>();
      item.mainTexture = new Texture();
      
      string fileName = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_ITEM, item_name);
      item.mainTexture = ResourceLoader.Load(fileName) as Texture2D;
      
      _loadedTex.Add(item.mainTexture as Texture2D);
      
      UnityEngine.Object.Destroy(go);
    }
  }
  /// <summary>
  /// Loads every queued character texture into _loadedTex; names whose load returns null are
  /// skipped, and the temporary objects are destroyed at the end.
  /// </summary>
  private void WarmupCharaTexture() {
    List<GameObject> goList = new List<GameObject>();

    for(int i = 0; i < _charaList.Count; i++) {
      goList.Add(new GameObject());
      goList[i].SetActive(false);
      UITexture chara = goList[i].AddComponent<UITexture>();
      chara.mainTexture = new Texture();
      
      string fileName = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_CHARA, _charaList[i]);
      chara.mainTexture = ResourceLoader.Load(fileName) as Texture2D;
      
      if(chara.mainTexture == null) {
        continue;
      }
      
      _loadedTex.Add(chara.mainTexture as Texture2D);
    }
    foreach(GameObject go in goList) {
      UnityEngine.Object.Destroy(go);
    }

    // Leaves the episode marked done, so Update and SetEpisode stay idle until StartEpisode clears
    // the flag.
    _isEpisodeDone = true;
    _isCharaTexReady = true;
  }
  
  /// <summary>
  /// A slot's overlay counts as enabled when its shader is the scan-line shader; an index beyond
  /// the overlay array gives false.
  /// </summary>
  bool IsCharaEffectEnabled(EpisodeParser.CharaPosType chara) {
    if((int)chara < _charaTexEffect.Length) {
      return (_charaTexEffect[(int)chara].shader.name == "Heaven/UI/Unlit-Scan-Line");
    }
    return false;
  }
  
  /// <summary>
  /// Raises one slot above the others: it gets the highest other depth plus 2, then
  /// ArrangeCharaDepth compacts all depths. Depths [9,11,13] with slot 0 raised become [15,11,13],
  /// then [13,9,11]; each overlay is set one above its slot.
  /// </summary>
  void SetCharaDepthAsTop(int chara_idx) {
    if(chara_idx > -1 && chara_idx < _charaDepth.Length && _charaTex != null && _charaTexEffect != null) {
      int top_value = _charaDepthBase;
      for(int i = 0; i < _charaDepth.Length; i++) {
        if(_charaDepth[i] > top_value && i != chara_idx) {
          top_value = _charaDepth[i];
        }
      }
      // Adding 2 keeps the odd depth in between free for the slot's effect overlay.
      _charaDepth[chara_idx] = top_value + 2;
      
      ArrangeCharaDepth();
      
      for(int i = 0; i < _charaDepth.Length; i++) {
        if(i < _charaTex.Length && _charaTex[i] != null) {
          _charaTex[i].depth = _charaDepth[i];
        }
        if(i < _charaTexEffect.Length && _charaTexEffect[i] != null) {
          _charaTexEffect[i].depth = _charaDepth[i] + 1;
        }
      }
    }
  }
  
  /// <summary>
  /// Renumbers the depths by rank so the lowest becomes _charaDepthBase and each next one is 2
  /// higher, keeping order and removing gaps. Ties are ranked by index: with [9,9] slot 1 takes 9
  /// and slot 0 takes 11.
  /// </summary>
  void ArrangeCharaDepth() {
    int[] next_depth = new int[_charaDepth.Length];
    int top_value = _charaDepth[0];
    int next_value = _charaDepth[0];
    int tmp_idx = 0;
    for(int i = 0; i < _charaDepth.Length; i++) {
      next_depth[i] = -1;
      if(_charaDepth[i] > top_value) {
        top_value = _charaDepth[i];
      }
    }
    for(int i = 0; i < next_depth.Length; i++) {
      next_value = top_value;
      
      for(int j = 0; j < _charaDepth.Length; j++) {
        // The <= comparison makes the last unassigned slot with the smallest depth win each pass,
        // which decides the order of equal depths.
        if(_charaDepth[j] <= next_value && next_depth[j] == -1) {
          next_value = _charaDepth[j];
          tmp_idx = j;
        }
      }
      next_depth[tmp_idx] = _charaDepthBase + i * 2;
    }
    for(int i = 0; i < _charaDepth.Length; i++) {
      _charaDepth[i] = next_depth[i];
    }
  }
  /// <summary>
  /// True when no slot has a higher depth; equal depths all count as top, and an out-of-range index
  /// also returns true.
  /// </summary>
  bool IsCurrentCharaTopChara(int chara_idx) {
    if(chara_idx > -1 && chara_idx < _charaDepth.Length) {
      foreach(int tmpChara in _charaDepth) {
        if(tmpChara > _charaDepth[chara_idx]) return false;
      }
    }
    return true;
  }
}
