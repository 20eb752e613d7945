/*
 * A per-character battle gauge that follows a 3D point projected into GUI space. It shows job,
 * friend, leader or boss marks, buff icons, skill-ready and mind indicators, and the PVP
 * targeting, lock and hit-rate widgets. Initialize sets it up once, and UpdatePosition is then
 * called repeatedly to move it and restack its widget depths. Floating damage and status texts are
 * borrowed from UIPartsManager and held in two queues; Update shows at most one text from each
 * queue per interval. Awake must run before any text is queued, because it creates both queues.
 * DestroyDelay moves the texts already on screen onto a separate locator so they can finish, then
 * destroys the gauge and returns its pooled parts.
 */
namespace Battle.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// キャラクターのステータスゲージ
    /// </summary>
    public class StatusGaugeChara : StatusGaugeBase
    {
        [SerializeField, Tooltip("職種アイコン")]
        private UISprite sprJobTypeIcon = null;

        [SerializeField, Tooltip("コア増幅アイコン")]
        private UISprite sprSkillMaxEffect = null;

        /// <summary>
        /// One sprite is shared by the friend, leader and PVP boss marks, so whichever of
        /// UpdateFriendMark, UpdateLeaderMark or UpdatePVPBossMark runs last decides what it shows.
        /// </summary>
        [SerializeField, Tooltip("フレンドマーク（系統色の砲弾アイコンを変更する）")]
        private UISprite sprFriendMark = null;

        [SerializeField, Tooltip("マインドバー")]
        private UISprite sprMindIcon = null;

        [SerializeField, Tooltip("スキル用被弾数アイコン")]
        private UISprite skillHitIcon = null;

        [SerializeField, Tooltip("スキル発動通知アイコン（プレイヤー）")]
        private GameObject skillNoticeNormal = null;

        [SerializeField, Tooltip("適応中スキル発動残り手数")]
        private UILabel skillNoticeTimeNormal = null;

        [SerializeField, Tooltip("現在使用中キャラ用カーソルアイコン(敵)")]
        private GameObject currentCursor = null;

        /// <summary>
        /// The array is sized for the PVP layout. Outside PVP, UpdateBuffIcon uses only the first
        /// BuffIconNum slots.
        /// </summary>
        [SerializeField, Tooltip("バフアイコン")]
        private UISprite[] buffIcon = new UISprite[PVPBuffIconNum];
        [SerializeField, Tooltip("命中アニメ中の命中率文字")]
        private UILabel pvpHitVal = null;
        
        /// <summary>
        /// Countdown to the next damage text. Below zero means the next queued text may be shown;
        /// showing one resets it to DamageQueueInterval.
        /// </summary>
        private float _damageQueueWaitCounter;
        private float _statusQueueWaitCounter;
        /// <summary>
        /// Texts waiting their turn. Once shown, each moves to the matching active list, which
        /// DestroyDelay and ReleaseUIParts then handle.
        /// </summary>
        private Queue<TxtDamage> _damageQueue;
        private Queue<StatusMessage> _statusQueue;
        /// <summary>ダメージ文字列リスト</summary>
        private List<TxtDamage> _damageActiveList = new List<TxtDamage>();
        /// <summary>状態文字列リスト</summary>
        private List<StatusMessage> _statusActiveList = new List<StatusMessage>();
        /// <summary>深度設定用リスト</summary>
        private Dictionary<UIWidget, int> _widgetDepthDic = new Dictionary<UIWidget, int>();
        /// <summary>3Dモデル表示位置オフセット</summary>
        private Vector3 _offset3DPosition;
        /// <summary>
        /// When set, the job icon and the skill-hit icon are skipped, and the x position is pushed
        /// toward the boss life gauge by UpdateBigBossPos.
        /// </summary>
        private bool isBigBoss;
        /// <summary>
        /// A panel created under the indicator root rather than under this gauge. Its position,
        /// scale, rotation, activity and destruction must therefore be copied by hand in
        /// SetBombPosition, SetActive and DestroySelf.
        /// </summary>
        private GameObject bombData;

        public const int PVPBuffIconNum = 12;

        /// <summary>
        /// Number of buff slots used outside PVP; PVP uses all PVPBuffIconNum slots.
        /// </summary>
        public const int BuffIconNum = 4;
        /// <summary>
        /// Player gauges start their depth at 50 and enemy gauges at 0. Each adds up to DepthRange
        /// more according to its height on screen, so at the same height a player gauge always
        /// draws above an enemy gauge.
        /// </summary>
        private const int DepthRange = 50;
        private const int PlayerBaseDepth = 50;
        private const int EnemyBaseDepth = 0;
        /// <summary>
        /// World z given to damage texts when they are shown; status texts keep the gauge's own z.
        /// </summary>
        private const float DefaultTextPositionZ = -10f;
        /// <summary>ダメージ文字列の表示間隔</summary>
        private const float DamageQueueInterval = 0.25f;
        /// <summary>状態表示メッセージの表示間隔</summary>
        private const float StatusQueueInterval = 0.7f;

        /// <summary>
        /// Serialized per prefab. IsPlayer on this value chooses PlayerBaseDepth or EnemyBaseDepth
        /// in UpdatePosition.
        /// </summary>
        [SerializeField]
        private CharaGaugeType gaugeType;   // ゲージタイプ

        /// <summary>
        /// Sprite names for buff and status icons. A type with no entry here leaves its icon slot
        /// exactly as it was, because both buff-icon methods check ContainsKey before writing.
        /// </summary>
        private readonly Dictionary<StatusIconType, string> TypeIconName = new Dictionary<StatusIconType, string>()
        {
            { StatusIconType.Provoke          , "icon_provoke"},
            { StatusIconType.Poison           , "icon_burn"},
            { StatusIconType.Blind            , "icon_dark"},
            { StatusIconType.Paralyze         , "icon_stun"},
            { StatusIconType.Slow             , "icon_slow"},
            { StatusIconType.SkillBan         , "icon_deadlysealed"},
            { StatusIconType.MindBan          , "icon_mindsealed"},
            { StatusIconType.HealBan          , "icon_heal_sealed"},
            { StatusIconType.AttackUp         , "icon_attack_up"},
            { StatusIconType.GuardUp          , "icon_deffence_up"},
            { StatusIconType.SpeedUp          , "icon_speed_up"},
            { StatusIconType.PoisonResistL    , "icon_burn_strong"},
            { StatusIconType.PoisonResistS    , "icon_burn_weak"},
            { StatusIconType.BlindResistL     , "icon_dark_strong"},
            { StatusIconType.BlindResistS     , "icon_dark_weak"},
            { StatusIconType.ParalyzeResistL  , "icon_stun_strong"},
            { StatusIconType.ParalyzeResistS  , "icon_stun_weak"},
            { StatusIconType.SlowResistL      , "icon_slow_strong"},
            { StatusIconType.SlowResistS      , "icon_slow_weak"},
            { StatusIconType.SkillBanResistL  , "icon_deadlysealed_strong"},
            { StatusIconType.SkillBanResistS  , "icon_deadlysealed_weak"},
            { StatusIconType.MindBanResistL   , "icon_mindsealed_strong"},
            { StatusIconType.MindBanResistS   , "icon_mindsealed_weak"},
            { StatusIconType.SpecialUp        , "icon_special_up"},
            { StatusIconType.AttackDown       , "icon_attack_down"},
            { StatusIconType.GuardDown        , "icon_deffence_down"},
            { StatusIconType.SpeedDown        , "icon_speed_down"},
            { StatusIconType.BarrierAvoid     , "icon_break_down"},
            { StatusIconType.ShotBlowRegist   , "icon_shot_strong"},
            { StatusIconType.BlowResist       , "icon_back_strong"},
            { StatusIconType.HpUp             , "icon_HP_up"},
            { StatusIconType.HpDown           , "icon_HP_down"},
            { StatusIconType.GuardRateUp      , "icon_shield_up"},
            { StatusIconType.GuardRateDown    , "icon_shield_down"},
            { StatusIconType.AntiMultiHit     , "icon_bounce"},
            { StatusIconType.DropManaAll      , "icon_core_drop"},
            { StatusIconType.Regenerate       , "icon_auto_heal"},
            { StatusIconType.EventSpecific    , "icon_specific"},
            { StatusIconType.HitUp            , "icon_hit_up"},
            { StatusIconType.HitDown          , "icon_hit_down"},
            { StatusIconType.AvoidUp          , "icon_avoid_up"},
            { StatusIconType.AvoidDown        , "icon_avoid_down"},
            { StatusIconType.CriticalUp       , "icon_critical_up"},
            { StatusIconType.CriticalDown     , "icon_critical_down"},
            { StatusIconType.DamageCut        , "icon_damage_mitigate"},
            { StatusIconType.ForceAvoid       , "icon_avoid_forcing"},
            { StatusIconType.DamageUp         , "icon_damage_up"},
            { StatusIconType.Barrier          , "icon_barrier"},
            { StatusIconType.BarrierVoid      , "icon_break_down_void"},
            { StatusIconType.GuardVoid        , "icon_damage_mitigate_void"},
            { StatusIconType.ShadowCloningVoid, "icon_avoid_forcing_void"},
            { StatusIconType.DefVoid          , "icon_defense_invalid_void"},
            { StatusIconType.AllResist        , "icon_dark_strong_all"},
            { StatusIconType.RushAtack        , "icon_rush"},
            { StatusIconType.AddAttack        , "icon_add"},
            { StatusIconType.ComboAttack      , "icon_combo"},
            { StatusIconType.AntiAtk          , "icon_anti_atk"},
            { StatusIconType.AntiSht          , "icon_anti_sht"},
            { StatusIconType.AntiDef          , "icon_anti_def"},
            { StatusIconType.AntiFht          , "icon_anti_fgt"},
            { StatusIconType.AntiBls          , "icon_anti_blt"},
            { StatusIconType.Spark            , "icon_battle_spark"},
            { StatusIconType.SparkResistL     , "icon_spark_strong"},
            { StatusIconType.SparkResistS     , "icon_spark_weak"},
            { StatusIconType.Guts             , "icon_guts"},
            { StatusIconType.UpPosition       , "icon_up_position" },
            { StatusIconType.HealDown         , "icon_heal_sealed" },
            { StatusIconType.ResistDown       , "icon_all_resist_down" },
            { StatusIconType.AllDebuffResistRate, "icon_strength_defence_avid_down_resist" },
            { StatusIconType.AtkDebuffResistRate, "icon_strength_down_resist" },
            { StatusIconType.DefDebuffResistRate, "icon_defence_down_resist" },
            { StatusIconType.AvoidDebuffResistRate, "icon_avid_down_resist" },
            { StatusIconType.SkillPowerDown   , "icon_specialskill_down" },
            { StatusIconType.PoisonResistDown , "icon_burn_strong_down" },
            { StatusIconType.BlindResistDown  , "icon_dark_strong_down" },
            { StatusIconType.ParalyzeResistDown, "icon_stun_strong_down" },
            { StatusIconType.SlowResistDown   , "icon_slow_strong_down" },
            { StatusIconType.SkillBanResistDown, "icon_deadlysealed_strong_down" },
            { StatusIconType.MindBanResistDown, "icon_mindsealed_strong_down" },
            { StatusIconType.SparkResistDown  , "icon_spark_strong_down" },
            { StatusIconType.AllResistDown    , "icon_dark_strong_all_down" },
            { StatusIconType.HealBanResist    , "icon_heal_ealed_strong" },
            { StatusIconType.HealBanResistDown, "icon_heal_ealed_strong_down" },
            { StatusIconType.ForceHit         , "icon_hit_forcing" },
        };

        /// <summary>
        /// 職種アイコン
        /// </summary>
        private readonly Dictionary<JOB_TYPE, string> JobTypeIconName = new Dictionary<JOB_TYPE, string>()
        {
            { JOB_TYPE.FIGHTER , "battle_roleicon_attacker"},
            { JOB_TYPE.SHOOTER , "battle_roleicon_shooter" },
            { JOB_TYPE.TANK    , "battle_roleicon_tank"    },
            { JOB_TYPE.BRAVE   , "battle_roleicon_brave"   },
            { JOB_TYPE.CANNON  , "battle_roleicon_cannon"  },
            { JOB_TYPE.ALL_FIGHTER , string.Empty },
            { JOB_TYPE.ALL_SHOOTER , string.Empty },
        };

        /// <summary>
        /// フレンドアイコン
        /// </summary>
        private readonly Dictionary<HelperType, string> HelperTypeIconName = new Dictionary<HelperType, string>()
        {
            { HelperType.None  , string.Empty }, // なし
            { HelperType.Guest , "battle_friendmark_guest" }, // ゲスト
            { HelperType.SpGuest , "battle_friendmark_spguest" }, // ゲスト
            { HelperType.Friend, "battle_friendmark_friend" },// フレンド
            { HelperType.MyGuildMemberAndGuest, "battle_friendmark_member" },// ギルドメンバー
            { HelperType.MyGuildMemberAndFriend, "battle_friendmark_member" },// ギルドメンバー
        };

        /// <summary>
        /// One alpha tween per PVP buff icon, at the same index as buffIcon. It is filled only by a
        /// PVP Initialize, and UpdatePVPBuffIcon indexes it up to PVPBuffIconNum, so that
        /// Initialize has to happen first.
        /// </summary>
        private List<TweenAlpha> iconTweenList = new List<TweenAlpha>();

        /// <summary>
        /// Whether the lock icon was visible when TemporarilyHideLockIcon ran; RevertHideLockIcon
        /// restores it from here.
        /// </summary>
        private bool PVPBeforeLockStatus;

        /// <summary>
        /// Lets callers read or replace the remembered lock-icon state that RevertHideLockIcon will
        /// restore.
        /// </summary>
        public bool PVPLockStatus {
            get { return PVPBeforeLockStatus; }
            set { PVPBeforeLockStatus = value; }
        }

        /// <summary>
        /// Order matters here. The offset is stored before the first UpdatePosition because that
        /// method adds it to pos3d. isBigBoss is set only after that call, so the boss adjustment
        /// runs explicitly at the end. The widget depth map is filled after the first
        /// UpdatePosition, so depth restacking only takes effect from the next call.
        /// </summary>
        public void Initialize(int hp, Vector3 pos3d, Vector3 offset3d, float scale, HelperType helperType, JOB_TYPE jobType, bool isBigBossFlag, bool isBombFlag, bool isLeader, bool hasLeaderSkill)
        {
            this.SetHPScale(hp);
            _currentHP = hp;

            if (this.progressPVPGauge != null)
            {
                // The PVP move gauge exists only in PVP battles and starts empty there.
                this.progressPVPGauge.gameObject.SetActive(BattleDataManager.battle.rule.isPVP);
                if (BattleDataManager.battle.rule.isPVP)
                {
                    this.SetPVPMoveGauge(0f);
                    // Cleared first so that running Initialize again does not add a second set of
                    // tweens after the first 12.
                    this.iconTweenList.Clear();

                    for (int i = 0; i < StatusGaugeChara.PVPBuffIconNum; ++i)
                    {
                        // Each tween pulses the icon's alpha between 1 and 0.2 back and forth. It
                        // stays disabled until UpdatePVPBuffIcon marks that icon as flashing.
                        var tween = this.buffIcon[i].gameObject.AddComponentOnce<TweenAlpha>();
                        tween.from = 1f;
                        tween.to = 0.2f;
                        tween.enabled = false;
                        tween.style = UITweener.Style.PingPong;
                        this.iconTweenList.Add(tween);
                    }
                }
            }

            // Places the gauge at x = -50 × scale (scale 0.8 gives -40) and z = 3. UpdatePosition
            // below sets the world position again, so this placement lasts only if that call
            // returns early.
            Vector3 ultimatePos = this.myTransform.localPosition;
            ultimatePos.x = -50 * scale;
            ultimatePos.z = 3f;
            this.myTransform.localPosition = ultimatePos;

            this.myTransform.localScale = new Vector3(scale, scale, 1f);

            this._offset3DPosition = offset3d;
            this.UpdatePosition(pos3d);
            this.UpdateFriendMark(helperType);

            this.isBigBoss = isBigBossFlag;

            if (this.sprJobTypeIcon != null && this.isBigBoss == false)
            {
                // A bomb unit gets the separate bomb panel in place of the job icon; its placement
                // follows the job icon through SetBombPosition.
                if(isBombFlag == true)
                {
                    this.bombData = UIManager.InstantiatePanel("Assets/Design/Prefabs/Battle/status_gauge_bomb.prefab", InterfaceManager.Get().GetParentIndicator(), "status_gauge");

                    this.sprJobTypeIcon.enabled = false;

                    this.SetBombPosition();
                }
                else if(this.JobTypeIconName.ContainsKey(jobType) == true)
                {
                    this.sprJobTypeIcon.spriteName = this.JobTypeIconName[jobType];
                    this.sprJobTypeIcon.gameObject.SetActive(true);
                }
                else
                {
                    this.sprJobTypeIcon.enabled = false;
                }				
            }

            if (this.sprSkillMaxEffect != null)
            {
                if (this.JobTypeIconName.ContainsKey(jobType))
                {
                    // The skill-max effect uses the job icon's sprite name with "_eff" appended.
                    // It stays hidden until SetSkillMaxStatus(true).
                    this.sprSkillMaxEffect.spriteName = this.JobTypeIconName[jobType] + "_eff";
                }
                else
                {
                    this.sprSkillMaxEffect.enabled = false;
                }
                this.sprSkillMaxEffect.gameObject.SetActive(false);
            }

            if (this.sprMindIcon != null)
            {
                this.sprMindIcon.gameObject.SetActive(false);
            }

            if (this.skillNoticeNormal != null)
            {
                this.skillNoticeNormal.SetActive(false);
            }
            if (this.currentCursor != null)
            {
                this.currentCursor.SetActive(false);
            }

            // 深度設定用ウィジェットリスト作成
            var widgets = GetComponentsInChildren<UIWidget>(true);
            if (widgets != null)
            {
                foreach (var widget in widgets)
                {
                    if (widget == null)
                        continue;

                    this._widgetDepthDic.AddSafely(widget, widget.depth);
                }
            }

            // Only the player's own units (no helper type) get the leader mark. For helpers, the
            // friend mark set above stays on the shared sprite.
            if (helperType == HelperType.None)
            {
                this.UpdateLeaderMark(isLeader);

                if (this.leaderIcon != null)
                {
                    this.leaderIcon.SetActive(hasLeaderSkill);
                }
            }

            if (this.isBigBoss)
            {
                this.UpdateBigBossPos();
            }
        }

        /// <summary>
        /// Writes the boss mark onto the same sprite as the friend and leader marks, replacing
        /// whichever of those was shown.
        /// </summary>
        public void PVPBossIcon(bool isBoss)
        {
            this.UpdatePVPBossMark(isBoss);
        }

        /// <summary>
        /// ステータスゲージの位置を更新する
        /// </summary>
        public void UpdatePosition(Vector3 pos3d)
        {
            // An inactive gauge is first attached under the indicator root for the current mode.
            // If there is no root, or the root is on the "HideChara" layer, the method leaves
            // without moving the gauge.
            if(this.gameObject.activeInHierarchy == false)
            {
                Transform parent = null;

                if(BattleDataManager.battle.rule.isPVP)
                {
                    parent = PVPInterfaceManager.Inst.GetParentIndicator();
                }
                else
                {
                    parent = InterfaceManager.Get().GetParentIndicator();
                }
                
                if(parent == null)
                {
                    return;
                }

                if(parent.gameObject.layer == LayerMask.NameToLayer("HideChara"))
                {
                    return;
                }

                this.SetParent(parent);
            }

            // The stored offset lifts the anchor point, for example above the character's head,
            // before the world-to-GUI conversion.
            pos3d += this._offset3DPosition;

            var result = CameraManager.Get().GetPositionWorldToGui(pos3d);
            result.z = 0;
            this.myTransform.position = result;
            // Local y is capped at 300, so a projected y of 350 becomes 300. This keeps the gauge
            // inside the range the depth formula below expects.
            if (this.myTransform.localPosition.y > 300)
            {
                var pos = this.myTransform.localPosition;
                pos.y = Mathf.Min(pos.y, 300f);
                this.myTransform.localPosition = pos;
            }
            if (this.isBigBoss)
            {
                this.UpdateBigBossPos();
            }


            // Depth rises with height on screen. A player gauge at local y 100 gets 50 +
            // (200/400)·50 = 75. Each widget then draws at its stored depth + 750. Between y =
            // -100 and the 300 cap, players span 50–100 and enemies 0–50.
            int baseDepth = CharaGaugeTypeExtensions.IsPlayer(this.gaugeType) ? PlayerBaseDepth : EnemyBaseDepth;
            baseDepth += (int)(((myTransform.localPosition.y + 100f) / 400f) * DepthRange);

            // 深度更新
            foreach (var widget in this._widgetDepthDic.Keys)
            {
                widget.depth = this._widgetDepthDic[widget] + (baseDepth * 10);
            }
            this.SetBombPosition();

        }

        /// <summary>
        /// Adds the job icon's offset inside the gauge to the gauge's local position, and copies
        /// the gauge's scale and rotation. This way the detached bomb panel follows the gauge on
        /// every UpdatePosition.
        /// </summary>
        private void SetBombPosition()
        {
            if(this.bombData == null)
            {
                return;
            }

            if(this.sprJobTypeIcon == null)
            {
                return;
            }


            this.bombData.gameObject.transform.localPosition = this.sprJobTypeIcon.gameObject.transform.localPosition + this.gameObject.transform.localPosition;
            this.bombData.gameObject.transform.localScale    = this.gameObject.transform.localScale;
            this.bombData.gameObject.transform.localRotation = this.gameObject.transform.localRotation;
        }


        /// <summary>
        /// ボスの時の位置補正
        /// </summary>
        public void UpdateBigBossPos()
        {
            // The anchor is the PVP enemy boss life bar, or otherwise the enemy battleship mini
            // gauge. Its position is the sum of its own and its parent's local positions.
            if (!this.isBigBoss)
                return;

            var guiManager = InterfaceManager.Get();

            var trans = BattleDataManager.battle.rule.isPVP ? PVPInterfaceManager.Inst.EnemyBossLife : guiManager.GetStatusMiniGaugeTrans(ShipGaugeType.EnemyBattleship);

            if (trans == null)
                return;

            if (trans.parent == null)
                return;

            var pos = trans.parent.localPosition + trans.localPosition;

            // The gauge is only ever pushed right. With the gauge at x 120 and the anchor at 200,
            // it moves to 200. With the anchor at 100, it stays where it is. y is kept, plus 50 in
            // PVP.
            if (pos.x < this.myTransform.localPosition.x)
                return;

            pos.y = this.myTransform.localPosition.y;
            if(BattleDataManager.battle.rule.isPVP)
            {
                pos.y += 50;
            }
            pos.z = this.myTransform.localPosition.z;

            this.myTransform.localPosition = pos;
        }

        /// <summary>
        /// Only sets the flag. The boss x adjustment then happens on the next UpdatePosition, and
        /// SetSkillHitIcon stops changing the hit icon.
        /// </summary>
        public void UpdateBigBossPosPVP()
        {
            this.isBigBoss = true;
        }

        /// <summary>
        /// 結果表示テキスト設定
        /// </summary>
        public void SetResultText(string valueText, Color color, DamageTextType moveType = DamageTextType.Normal, TxtDamage.eIconType iconType = TxtDamage.eIconType.None, float dispDelay = 0f)
        {
            // 非表示の場合は表示しない
            if (myTransform.gameObject.activeInHierarchy == false) { return; }

            // The text is taken at once but only enqueued after dispDelay. A text with delay 0.5
            // therefore enters the queue after one requested later with delay 0.
            TxtDamage txtDamage = UIPartsManager.TakeTxtDamage(myTransform);
            if (txtDamage != null)
            {
                txtDamage.SetDamageTxt(valueText, color, moveType, iconType);
                StartCoroutine(this.DelayResultText(txtDamage, dispDelay));
            }
        }

        private IEnumerator DelayResultText(TxtDamage txtDamage, float dispDelay)
        {            
            yield return new WaitForSeconds(dispDelay);
            
            _damageQueue.Enqueue(txtDamage);
        }
        /// <summary>
        /// 結果表示状態設定
        /// </summary>
        public void SetResultStatus(StatusMessage.eStatusType type, StatusMessage.eSkillType skillType = StatusMessage.eSkillType.None, string dispName = "")
        {
            // Taken under the gauge's parent and placed at the gauge's local position. When a
            // display name is given, SetStatus decides whether it is queued; with a type only, it
            // is always queued.
            StatusMessage statusMsg = UIPartsManager.TakeStatusMessage(myTransform.parent);
            if (statusMsg == null) { return; }

            statusMsg.transform.localPosition = myTransform.localPosition;
            bool idDisp = true;
            if (dispName != string.Empty)
            {
                idDisp = statusMsg.SetStatus(dispName, skillType);
            }
            else
            {
                statusMsg.SetStatus(type, skillType);
            }
            if (idDisp)
            {
                _statusQueue.Enqueue(statusMsg);
            }
        }

        /// <summary>
        /// Bypasses the queue and interval and shows at once. It is not added to _statusActiveList,
        /// so DestroyDelay and ReleaseUIParts never touch it.
        /// </summary>
        public void ShowResultBuff(StatusMessage.eStatusType type, StatusMessage.eSkillType skillType = StatusMessage.eSkillType.None)
        {
            StatusMessage msg = UIPartsManager.TakeStatusMessage(myTransform.parent);
            if (msg == null) { return; }

            msg.transform.localPosition = myTransform.localPosition;
            msg.SetStatus(type, skillType);
            msg.Show(myTransform.position);
        }

        /// <summary>
        /// コア増幅表示
        /// </summary>
        public void SetSkillMaxStatus(bool canUseSkill)
        {
            if (this.sprSkillMaxEffect == null)
            {
                return;
            }
            this.sprSkillMaxEffect.gameObject.SetActive(canUseSkill);
        }

        public void SetMindBarStatus(bool isMindMax)
        {
            // The mind icon is never changed in PVP; it keeps the hidden state that Initialize
            // gave it.
            if(BattleDataManager.battle.rule.isPVP)
            {
                return;
            }

            if (this.sprMindIcon != null)
            {
                this.sprMindIcon.gameObject.SetActive(isMindMax);
            }
        }

        /// <summary>
        /// 被弾数表示
        /// </summary>
        public void SetSkillHitIcon(bool isDisp, Color color)
        {
            // For a big boss, the hit icon keeps whatever state and colour it already had.
            if(this.isBigBoss)
            {
                return;
            }

            if (this.skillHitIcon == null)
            {
                return;
            }

            this.skillHitIcon.gameObject.SetActive(isDisp);
            this.skillHitIcon.color = color;
        }

        /// <summary>
        /// ターゲティング可能アイコン表示
        /// </summary>
        public void SetPVPTouchIcon(bool isDisp)
        {
            if(this.touchIcon == null)
            {
                return;
            }

            this.touchIcon.gameObject.SetActive(isDisp);
        }

        public bool IsActivePVPTouchIcon()
        {
            if (this.touchIcon == null)
            {
                return false;
            }

            return this.touchIcon.gameObject.activeSelf;
        }

        public void SetLockIcon(bool isDisp)
        {
            if (this.lockIcon == null)
            {
                return;
            }

            this.lockIcon.gameObject.SetActive(isDisp);
        }

        /// <summary>
        /// 行動予定の命中率表示設定
        /// </summary>
        public void SetPVPHitInfo(bool isDisp)
        {
            if (this.pvpHitVal == null)
            {
                return;
            }

            this.pvpHitVal.gameObject.SetActive(isDisp);
        }

        /// <summary>
        /// 行動予定の命中率設定
        /// </summary>
        public void SetPVPHintVal(int val)
        {
            // The background is the first UISprite under the label. Values of 0 or less tint it
            // red at alpha 0.7, 100 or more green at alpha 0.5, and anything in between cyan at
            // alpha 0.7. For example, 65 shows "65%" on cyan.
            if (this.pvpHitVal == null)
            {
                return;
            }

            var bg = this.pvpHitVal.GetComponentInChildren<UISprite>();
            if (bg != null)
            {
                if (val <= 0)
                {
                    bg.color = new Color(1, 0, 0, 0.7f);
                }
                else if (val >= 100)
                {
                    bg.color = new Color(0, 1, 0, 0.5f);
                }
                else
                {
                    bg.color = new Color(0, 1, 1, 0.7f);
                }
            }

            this.pvpHitVal.text = string.Format("{0}%", val);
        }



        /// <summary>
        /// 追跡アイコン一時非表示
        /// </summary>
        public void TemporarilyHideLockIcon()
        {
            if (this.lockIcon == null)
            {
                return;
            }

            this.PVPBeforeLockStatus = this.lockIcon.gameObject.activeSelf;
            this.lockIcon.gameObject.SetActive(false);
        }

        /// <summary>
        /// 追跡アイコン復帰
        /// </summary>
        public void RevertHideLockIcon()
        {
            if (this.lockIcon == null)
            {
                return;
            }

            this.lockIcon.gameObject.SetActive(this.PVPBeforeLockStatus);
        }

        /// <summary>
        /// The bomb panel is not a child of this gauge, so it has to be shown and hidden alongside
        /// it here.
        /// </summary>
        public void SetActive(bool active)
        {
            myTransform.gameObject.SetActive(active);
            if(this.bombData != null)
            {
                this.bombData.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// マナアイコンの位置を取得する
        /// </summary>
        public Vector3 GetManaIconPos()
        {
            // Falls back to the gauge's own world position when no job icon is assigned. Otherwise
            // it uses the icon's world position shifted by +0.1 in x and -1 in z, even when the
            // icon sprite is disabled for a bomb.
            Vector3 iconPos = gameObject.transform.position;
            if (this.sprJobTypeIcon == null)
            {
                return iconPos;
            }

            iconPos = this.sprJobTypeIcon.gameObject.transform.position;
            iconPos.x += 0.1f;
            iconPos.z -= 1;

            return iconPos;
        }

        /// <summary>
        /// 指定時間待って削除
        /// </summary>
        public void DestroyDelay(float delay)
        {
            // The locator copies the gauge's place under the same parent. Texts already on screen
            // are moved onto it so they keep animating after the gauge is gone, and they are
            // destroyed together with it 0.1 s after DestroySelf.
            var locator = new GameObject("dead_gauge_locator").transform;
            locator.SetParent(myTransform.parent);
            locator.SetLocalTransform(myTransform);

            _damageActiveList.ForEach(instance => { if (instance != null) { instance.transform.SetParent(locator); } });
            _statusActiveList.ForEach(instance => { if (instance != null) { instance.transform.SetParent(locator); } });

            // Invoke finds DestroySelf by its name, so renaming that method would silently stop
            // the gauge from being destroyed.
            Invoke("DestroySelf", delay);
            UnityEngine.Object.Destroy(locator.gameObject, delay + 0.1f);
        }

        /// <summary>
        /// バフアイコン設定
        /// </summary>
        /// <param name="setList">アイコン表示したい状態のリスト(先頭が1)</param>
        public  void UpdateBuffIcon(List<StatusIconType> setList)
        {
            // Fills slots in list order. With a two-item list, slots 0 and 1 are set and slots 2
            // and 3 are hidden. A type with no sprite name leaves its slot unchanged.
            for (int i = 0; i < BuffIconNum; ++i)
            {
                if (this.buffIcon[i] == null)
                {
                    continue;
                }

                if (setList.Count> i)
                {
                    if (this.TypeIconName.ContainsKey(setList[i]))
                    {
                        this.buffIcon[i].spriteName = this.TypeIconName[setList[i]];
                        this.buffIcon[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    this.buffIcon[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// バフアイコン設定
        /// </summary>
        /// <param name="setList">アイコン表示したい状態のリスト(先頭が1)</param>
        public void UpdatePVPBuffIcon(List<global::Tuple<bool, StatusIconType>> setList)
        {
            // Item1 marks an icon that should flash. Slots past the end of the list are hidden and
            // their tweens stopped.
            for (int i = 0; i < StatusGaugeChara.PVPBuffIconNum; ++i)
            {
                if (this.buffIcon[i] == null)
                {
                    continue;
                }

                if (this.iconTweenList[i] == null)
                {
                    continue;
                }

                if (setList.Count > i)
                {
                    if (this.TypeIconName.ContainsKey(setList[i].Item2))
                    {
                        this.buffIcon[i].spriteName = this.TypeIconName[setList[i].Item2];
                        this.buffIcon[i].gameObject.SetActive(true);

                        if (setList[i].Item1)
                        {
                            if(this.iconTweenList[i].enabled == false)
                            {
                                this.iconTweenList[i].enabled = true;
                            }
                        }
                        else
                        {
                            // The tween may have stopped mid-fade, so alpha is put back to full
                            // when flashing ends.
                            this.iconTweenList[i].enabled = false;
                            this.buffIcon[i].alpha = 1f;
                        }
                    }
                }
                else
                {
                    this.iconTweenList[i].enabled = false;
                    this.buffIcon[i].gameObject.SetActive(false);
                }
            }
        }


        public void UpdateSkillNoticeNormal(bool visible, int time = 0)
        {
            // A time above zero sets visibility from visible and shows the time, so (true, 3)
            // shows "3". A time of zero or less always hides the notice, whatever visible says.
            if (this.skillNoticeNormal != null && this.skillNoticeTimeNormal)
            {
                if (time > 0)
                {
                    this.skillNoticeNormal.SetActive(visible);
                    this.skillNoticeTimeNormal.text = time.ToString();
                }
                else if(this.skillNoticeNormal.activeSelf == true)
                {
                    this.skillNoticeNormal.SetActive(false);
                }
            }
        }


        public void UpdateCurrentCursor(bool isActive)
        {
            if (this.currentCursor == null)
            {
                return;
            }

            this.currentCursor.SetActive(isActive);
        }

        /// <summary>
        /// キューをクリア
        /// </summary>
        public void QueueClear()
        {
            this._statusActiveList.Clear();
            this._damageActiveList.Clear();
        }

        
        /// <summary>
        /// The queues start with room for 20 and grow as needed. Counters start at -1 so the first
        /// queued text appears on the very next Update. All buff icons and PVP widgets start hidden
        /// until their setters run.
        /// </summary>
        void Awake()
        {
            this._damageQueue = new Queue<TxtDamage>(20);
            this._statusQueue = new Queue<StatusMessage>(20);
            this._damageQueueWaitCounter = -1;
            this._statusQueueWaitCounter = -1;
            foreach(var icon in this.buffIcon)
            {
                icon.gameObject.SetActive(false);
            }

            if (this.touchIcon != null)
            {
                this.touchIcon.gameObject.SetActive(false);
            }

            if (this.lockIcon != null)
            {
                this.lockIcon.gameObject.SetActive(false);
            }

            if (this.pvpHitVal != null)
            {
                this.pvpHitVal.gameObject.SetActive(false);
            }
        }  

        void Update()
        {
            // While the gauge is inactive, queued texts wait and the countdowns stop.
            if (gameObject.activeInHierarchy == false) { return; }

            this.UpdateDamageQueue();
            this.UpdateStatusQueue();
        }

        private void DestroySelf()
        {
            // Pooled parts go back to UIPartsManager before the gauge is destroyed. The bomb panel
            // is destroyed separately because it is not a child.
            this.ReleaseUIParts();
            Destroy(gameObject);
            if (this.bombData != null)
            {
                UnityEngine.Object.Destroy(this.bombData);
            }
        }
        /// <summary>
        /// UIオブジェクトをリリースする
        /// </summary>
        private void ReleaseUIParts()
        {
            // Pending texts are always released. Shown texts are released only while still under
            // this gauge, so those moved onto a DestroyDelay locator are left to be destroyed with
            // it.
            while (_damageQueue.Count > 0)
            {
                var instance = _damageQueue.Dequeue();
                UIPartsManager.Release(instance);
            }
            while (_statusQueue.Count > 0)
            {
                var instance = _statusQueue.Dequeue();
                UIPartsManager.Release(instance);
            }

            _damageActiveList.ForEach(instance => { if (instance != null && instance.transform.IsChildOf(myTransform)) { UIPartsManager.Release(instance); } });
            _statusActiveList.ForEach(instance => { if (instance != null && instance.transform.IsChildOf(myTransform)) { UIPartsManager.Release(instance); } });
            _damageActiveList.Clear();
            _statusActiveList.Clear();
        }
        /// <summary>
        /// ダメージ文字列表示
        /// </summary>
        private void UpdateDamageQueue()
        {
            // Drops shown texts that were destroyed or moved out from under this gauge, for
            // example by DestroyDelay.
            _damageActiveList.RemoveAll(instance => instance == null || instance.transform.IsChildOf(myTransform) == false);

            // Showing and counting down happen in separate frames. After a text is shown, the next
            // one appears once the countdown falls below zero, about 0.25 s plus one frame later.
            if (_damageQueueWaitCounter < 0)
            {
                if (_damageQueue.Count > 0)
                {
                    // 格納順に１つだけ表示する
                    var instance = _damageQueue.Dequeue();
                    _damageActiveList.Add(instance);
                    var pos = myTransform.position;
                    pos.z = DefaultTextPositionZ;
                    instance.Show(pos);
                    _damageQueueWaitCounter = DamageQueueInterval;
                }
            }
            else
            {
                _damageQueueWaitCounter -= Time.deltaTime;
            }
        }

        private void UpdateStatusQueue()
        {
            // Same pacing as the damage queue, but with the longer StatusQueueInterval of 0.7 s.
            _statusActiveList.RemoveAll(instance => instance == null || instance.transform.IsChildOf(myTransform) == false);

            if (_statusQueueWaitCounter < 0)
            {
                if (_statusQueue.Count > 0)
                {
                    // 格納順に１つだけ表示する
                    var instance = _statusQueue.Dequeue();
                    _statusActiveList.Add(instance);
                    instance.Show(myTransform.position);
                    _statusQueueWaitCounter = StatusQueueInterval;
                }
            }
            else
            {
                _statusQueueWaitCounter -= Time.deltaTime;
            }
        }

        /// <summary>
        /// 親を設定する
        /// </summary>
        /// <param name="parent">親</param>
        private void SetParent(Transform parent)
        {
            // The reset local transform is immediately replaced by the projected position in
            // UpdatePosition.
            myTransform.parent = parent;
            myTransform.ResetLocalTransform();
        }

        /// <summary>
        /// フレンドマークを変更する
        /// </summary>
        /// <param name="helperType">フレンドの種類</param>
        private void UpdateFriendMark(HelperType helperType)
        {
            if (this.sprFriendMark == null)
                return;

            if (helperType == HelperType.None)
            {
                this.sprFriendMark.gameObject.SetActive(false);
            }
            else
            {
                this.sprFriendMark.spriteName = this.HelperTypeIconName[helperType];
                this.sprFriendMark.gameObject.SetActive(true);

                // In PVP, the mark is moved down to local y -20.
                if(BattleDataManager.battle.rule.isPVP)
                {
                    this.sprFriendMark.transform.SetLocalPositionY(-20f);
                }
            }
        }

        /// <summary>
        /// リーダーマークを変更する
        /// </summary>
        /// <param name="isLeader">リーダーかどうか</param>
        private void UpdateLeaderMark(bool isLeader)
        {
            if (this.sprFriendMark == null)
                return;

            // A false value hides the shared mark. This path runs only for helper type None, where
            // the friend mark is already hidden.
            if (isLeader)
            {
                this.sprFriendMark.gameObject.SetActive(true);

                this.sprFriendMark.spriteName = "battle_friendmark_leader";

                if (BattleDataManager.battle.rule.isPVP)
                {
                    this.sprFriendMark.transform.SetLocalPositionY(-20f);
                }
            }
            else
            {
                this.sprFriendMark.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// ボスマークを変更する
        /// </summary>
        /// <param name="isBoss">ボスかどうか</param>
        private void UpdatePVPBossMark(bool isBoss)
        {
            if (this.sprFriendMark == null)
                return;

            if (isBoss)
            {
                this.sprFriendMark.gameObject.SetActive(true);

                // Also moves the mark to x -10 and resizes it to the sprite's native size. Later
                // friend or leader updates reset only y, so this x stays.
                this.sprFriendMark.spriteName = "battleship_hp_name_boss";
                this.sprFriendMark.transform.SetLocalPositionY(-20f);
                this.sprFriendMark.transform.SetLocalPositionX(-10f);
                this.sprFriendMark.MakePixelPerfect();
            }
            else
            {
                this.sprFriendMark.gameObject.SetActive(false);
            }
        }
    }
}
