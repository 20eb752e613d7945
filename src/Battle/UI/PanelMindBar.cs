/*
 * Drives the battle HUD bar for the selected character: pilot icon, mind name and detail, mind
 * button, range button, and the ban and recovery indicators. Awake caches the button colliders,
 * then subscribes to static events on EnemyManager, CharaManager and BattleManager, and OnDestroy
 * removes those subscriptions. A selection change fills in the texts and icon. A wave mode change
 * sets checkCurrentCharaState, and while it is set Update re-reads the current character every
 * frame. The BoxColliders act as the enable switches: the SetXEnable helpers toggle them, and the
 * press and click handlers check them before acting.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle.UI
{
    public class PanelMindBar : MonoBehaviour
    {
        private const string UnitSelectIconPrefab = "Assets/Design/Prefabs/Battle/unit_select_icon.prefab";
        /// <summary>
        /// Equals the number of entries in UnitIndexLabelKey (seven) and sets the starting capacity
        /// of _iconList.
        /// </summary>
        public const int UnitSelectIconCount = 7;

        [SerializeField] private UITexture _pilotIcon;
        [SerializeField] private UILabel _mindName;
        [SerializeField] private UIButtonColor _rangeButton;
        [SerializeField] private UIButtonColor _mindButton;
        [SerializeField] private UISprite _mindButtonDisable;
        [SerializeField] private UISprite _mindInfoBase;
        [SerializeField] private UISprite _mindBan;
        [SerializeField] private UILabel _mindInfoText;
        [SerializeField] private GameObject _mindRecover;
        [SerializeField] private UILabel _mindRecoverText;
        [SerializeField] private GameObject _pilotTapGuide;
        [SerializeField] private GameObject _unitSelectRoot;
        [SerializeField] private Transform[] _unitSelectLocators;
        [SerializeField] private UILabel _unitButtonLabel;
        [SerializeField] private UIEventListener _unitButtonListener;
        [SerializeField] private GameObject _unitSelectExtraCollider;

        private BoxCollider _rangeButtonCollider;
        private BoxCollider _mindButtonCollider;
        private BoxCollider _pilotIconCollider;
        /// <summary>
        /// Only OnWaveModeChange sets this, to true in battle modes. While it is true, Update polls
        /// CheckCurrentCharaState each frame, and OnCharaSelectionChange turns on the range button
        /// only then.
        /// </summary>
        private bool checkCurrentCharaState;
        private InterfaceManager _interfaceManager;
        private List<UnitSelectIcon> _iconList = new List<UnitSelectIcon>(UnitSelectIconCount);

        /// <summary>
        /// Localization keys indexed by unit slot. Index 4 is the friend entry, so index 5 uses the
        /// LABEL4 key and index 6 uses LABEL5.
        /// </summary>
        public static readonly string[] UnitIndexLabelKey = new string[]
        {
            "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL0",
            "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL1",
            "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL2",
            "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL3",
            "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL_FRIEND",
            "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL4",
            "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL5"
        };

        /// <summary>
        /// Looks the collider up again instead of using _mindButtonCollider, and returns false when
        /// there is no BoxCollider. SetMindButtonEnable is the only code here that flips it.
        /// </summary>
        private bool IsMindButtonColliderEnable
        {
            get
            {
                BoxCollider boxCollider = _mindButton.gameObject.GetComponent<BoxCollider>();
                return (null != boxCollider && boxCollider.enabled);
            }
        }

        private bool IsRangeButtonColliderEnable
        {
            get
            {
                BoxCollider boxCollider = _rangeButton.gameObject.GetComponent<BoxCollider>();
                return (null != boxCollider && boxCollider.enabled);
            }
        }

        /// <summary>
        /// The tap guide appears only when a character is selected, the pilot icon accepts taps
        /// (its collider is on) and auto play is enabled.
        /// </summary>
        private void OnBattleModeChange(bool isAutoPlayEnable, BattleManager.BATTLE_SPEED battleSpeed, bool isAutoSkillPlayEnable)
        {
            if (CharaManager.IsCharaSelected)
            {
                _pilotTapGuide.SetActive(_pilotIconCollider.enabled && isAutoPlayEnable);
            }
            else
            {
                _pilotTapGuide.SetActive(false);
            }
        }

        private void OnCharaSelectionChange(CharaBehavior previous, CharaBehavior current)
        {
            // A null current means nothing is selected, so every piece of the bar is cleared or
            // hidden and both buttons and the pilot icon's collider are turned off.
            if (null == current)
            {
                _mindName.text = string.Empty;
                SetMindButtonEnable(false);
                SetRangeButtonEnable(false);
                SetCharaDragEnable(false);
                _pilotIcon.mainTexture = null;
                _pilotIcon.gameObject.SetActive(false);
                _mindInfoBase.gameObject.SetActive(false);
                _mindBan.gameObject.SetActive(false);
                _mindRecover.SetActive(false);
                _pilotTapGuide.SetActive(false);
            }
            else
            {
                _mindName.text = current._battleParamInfo.mind.name;
                _mindInfoText.text = current._battleParamInfo.mind.detail;
                // Drops the previous character's texture before SetPilotIcon assigns one for the
                // new character.
                _pilotIcon.mainTexture = null;
                SetPilotIcon(current);
                _pilotIcon.gameObject.SetActive(true);
                
                // Runs once right away so the mind button, pilot collider, ban and recovery
                // indicators match the new character even while Update is not polling.
                CheckCurrentCharaState();
                if (checkCurrentCharaState)
                {
                    SetRangeButtonEnable(true);
                }

                // Guest characters get the disabled overlay on the mind button.
                _mindButtonDisable.gameObject.SetActive(current._battleParamInfo.IsGuest);
                // This branch checks only the auto play flag, not the pilot icon collider that
                // OnBattleModeChange also checks.
                if (BattleManager.Get().IsAutoPlay)
                {
                    _pilotTapGuide.SetActive(true);
                }
            }
        }

        private void OnCurrentCharaStatusChanged(CharaBehavior current, StatusChangeType changeType)
        {
            // Only ParameterUpdate is handled; it reloads the icon because SetPilotIcon reads the
            // battle parameters. Every other change type is ignored.
            switch (changeType)
            {
                case StatusChangeType.ParameterUpdate:
                    SetPilotIcon(current);
                    break;
            }
        }

        private void OnWaveModeChange(WaveMode current)
        {
            // Entering a battle mode starts per-frame polling. Leaving it stops polling and turns
            // off both buttons; SetRangeButtonEnable(true) still needs a selected character.
            if (current.IsBattle())
            {
                checkCurrentCharaState = true;
                SetRangeButtonEnable(true);
            }
            else
            {
                checkCurrentCharaState = false;
                SetRangeButtonEnable(false);
                SetMindButtonEnable(false);
            }

            // This list is decided apart from IsBattle. A listed mode that is not a battle mode
            // turns the pilot collider on while the range and mind buttons stay off.
            switch (current)
            {
                case WaveMode.WaitBossInfo:
                case WaveMode.WaitWaveInfo:
                case WaveMode.Battle:
                case WaveMode.WaveScrollWait:
                case WaveMode.WaveScroll:
                case WaveMode.TutorialPlay:
                    SetCharaDragEnable(true);
                    break;
                default:
                    SetCharaDragEnable(false);
                    break;
            }
        }

        /// <summary>
        /// onPress passes true on press and false on release, so the info panel and range display
        /// show only while the button is held. When the collider is off, only the panel is hidden
        /// and DisplayMindRange is not called.
        /// </summary>
        private void OnPressShowRangeButton(GameObject go, bool state)
        {
            if (IsRangeButtonColliderEnable)
            {
                _mindInfoBase.gameObject.SetActive(state);
                _interfaceManager.DisplayMindRange(state);
            }
            else
            {
                _mindInfoBase.gameObject.SetActive(false);
            }
        }

        private void OnClickMindButton(GameObject go)
        {
            if (!IsMindButtonColliderEnable)
            {
                return;
            }

            _interfaceManager.OnClickExecSpMind();
        }

        /// <summary>
        /// Receives clicks only while SetCharaDragEnable has turned the pilot icon collider on.
        /// Tapping also does nothing in PVP or while any of the listed cutins or skill states is
        /// active.
        /// </summary>
        private void OnPilotIconTap(GameObject go)
        {
            // スキル発動時，詠唱中，詠唱中断時にタップを受け付けない
            if (BattleManager.Get().IsSkillPause ||
                BattleDataManager.battle.rule.isPVP ||
                CutinManager.IsPlaying(CutinType.Skill) ||
                CutinManager.IsPlaying(CutinType.Mind) ||
                CutinManager.IsPlaying(CutinType.Captain) ||
                _interfaceManager.ContinueSkillStop(null))
            {
                return;
            }

            CharaManager.SelectNextChara();
        }

        /// <summary>
        /// The colliders must be cached before the SetXEnable calls below, because those methods
        /// use the cached fields directly.
        /// </summary>
        private void Awake()
        {
            _mindName.text = string.Empty;
            _interfaceManager = InterfaceManager.Get();
            _pilotIcon.GetComponent<UIEventListener>().onClick += OnPilotIconTap;
            _rangeButton.GetComponent<UIEventListener>().onPress += OnPressShowRangeButton;
            _mindButton.GetComponent<UIEventListener>().onClick += OnClickMindButton;

            _mindButtonCollider = _mindButton.GetComponent<BoxCollider>();
            _rangeButtonCollider = _rangeButton.GetComponent<BoxCollider>();
            _pilotIconCollider = _pilotIcon.GetComponent<BoxCollider>();

            // These optional references are null-checked, and each object starts hidden.
            if (_unitSelectRoot != null) { _unitSelectRoot.SetActive(false); }
            if (_unitButtonListener != null) { _unitButtonListener.gameObject.SetActive(false); }
            if (_unitSelectExtraCollider != null) { _unitSelectExtraCollider.gameObject.SetActive(false); }

            // The events are static, so they keep this component referenced until OnDestroy
            // removes each handler.
            EnemyManager.OnWaveModeChange += OnWaveModeChange;
            CharaManager.OnCharaSelectionChange += OnCharaSelectionChange;
            CharaManager.OnCurrentCharaStatusChanged += OnCurrentCharaStatusChanged;
            BattleManager.OnBattleModeChange += OnBattleModeChange;

            SetCharaDragEnable(false);
            SetMindButtonEnable(false);
            SetRangeButtonEnable(false);

            _pilotTapGuide.SetActive(false);
        }

        private void OnDestroy()
        {
            // Without these removals the static events would go on calling handlers of a destroyed
            // component.
            EnemyManager.OnWaveModeChange -= OnWaveModeChange;
            CharaManager.OnCharaSelectionChange -= OnCharaSelectionChange;
            CharaManager.OnCurrentCharaStatusChanged -= OnCurrentCharaStatusChanged;
            BattleManager.OnBattleModeChange -= OnBattleModeChange;
        }

        private void Update()
        {
            if (!checkCurrentCharaState)
            {
                return;
            }

            CheckCurrentCharaState();
        }

        /// <summary>
        /// Turns on the mind button when CanExecMind is true and shows the ban and recovery
        /// indicators from the status timers. Without a selected character it turns the mind
        /// button, pilot collider and both indicators off.
        /// </summary>
        private void CheckCurrentCharaState()
        {
            if (CharaManager.IsCharaSelected)
            {
                if (CharaManager.Current._charaParamInfo.CanExecMind)
                {
                    SetMindButtonEnable(true);
                }
                else
                {
                    SetMindButtonEnable(false);
                }

                SetCharaDragEnable(true);
                // The ban marker shows only while _mindBanTime is above zero.
                _mindBan.gameObject.SetActive(CharaManager.Current._charaStatus._mindBanTime > 0.0f ? true : false);
                float mindFrequencyTime = CharaManager.Current._charaStatus._mindFrequencyTime;
                bool isActiveMindFrequency = (mindFrequencyTime > 0.0f);
                _mindRecover.SetActive(isActiveMindFrequency);
                if (isActiveMindFrequency)
                {
                    // Two decimals, for example 3.456 displays as "3.46". At 0 or below the
                    // recovery object is hidden and the text is left unchanged.
                    _mindRecoverText.text = string.Format("{0:F02}", mindFrequencyTime);
                }
            }
            else
            {
                SetCharaDragEnable(false);
                SetMindButtonEnable(false);
                _mindBan.gameObject.SetActive(false);
                _mindRecover.SetActive(false);
            }
        }

        /// <summary>
        /// An enable request is ignored when no character is selected. For example, enable=true
        /// with no selection leaves the collider off and the button in its Disabled state.
        /// </summary>
        private void SetRangeButtonEnable(bool enable)
        {
            if (enable && CharaManager.IsCharaSelected)
            {
                _rangeButtonCollider.enabled = true;
                _rangeButton.SetState(UIButtonColor.State.Normal, false);
            }
            else
            {
                _rangeButtonCollider.enabled = false;
                _rangeButton.SetState(UIButtonColor.State.Disabled, true);
            }
        }

        /// <summary>
        /// Turning the mind button off also deactivates its GameObject, so it is hidden as well as
        /// unclickable.
        /// </summary>
        private void SetMindButtonEnable(bool enable)
        {
            _mindButtonCollider.enabled = enable;
            _mindButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// This collider lets OnPilotIconTap receive taps, and OnBattleModeChange reads it to
        /// decide whether to show the tap guide.
        /// </summary>
        private void SetCharaDragEnable(bool enable)
        {
            _pilotIconCollider.enabled = enable;
        }

        /// <summary>
        /// A custom pilot loads by base name img_pilot from PILOT_SS. Otherwise the ID comes from
        /// PILOT_S, using pilot_chip_id when it is positive and cid when it is not; for example
        /// chip 0 and cid 120 load ID 120. A null chara leaves the texture as it was.
        /// </summary>
        private void SetPilotIcon(CharaBehavior chara)
        {
            if (null != chara)
            {
                if (chara._battleParamInfo.img_pilot_custom)
                {
                    TextureLoader.SetBasename(_pilotIcon, TextureUtil.Path.PILOT_SS, chara._battleParamInfo.img_pilot);
                }
                else
                {
                    TextureUtil.Path path = TextureUtil.Path.PILOT_S;
                    TextureLoader.SetID(_pilotIcon, path, chara._battleParamInfo.pilot_chip_id > 0 ? chara._battleParamInfo.pilot_chip_id : chara._battleParamInfo.cid);
                }
            }
        }
    }
}
