/*
 * Runs the special-background transition of a battle stage. When it starts, the stage background
 * and grid fade out, a numbered special background fades in, and uninvolved characters fade out; a
 * later call fades everything back. Each layer is wrapped in a StageFader, and Update advances
 * every fader by a fixed step each frame. Update also eases the scroll ratio toward its target and
 * runs the pending end callback once no fader reports running. Init and InitBg must first supply
 * the grid, the special backgrounds and the stage background, because every transition returns
 * early until all three exist. Every public entry point is static and does nothing without the
 * singleton.
 */
using Battle;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stage
{
    public class SpStageManager : SingletonBase<SpStageManager>, IDisposable
    {
        [SerializeField] public bool IsDebug = false;
        [SerializeField] public bool IsDebugGUI = false;
        /// <summary>
        /// While set, Update returns before advancing any fader or the scroll easing, freezing the
        /// transition in place.
        /// </summary>
        [SerializeField] public bool IsPause = false;
        [SerializeField] public GameObject DebugGridPrefab;

        private StageFader bgFader;
        private StageFader gridFader;
        /// <summary>
        /// Special backgrounds keyed by the number in each child's name; see GetSpBgPrefabDic.
        /// </summary>
        private Dictionary<int, StageFader> spBgFaderDic = new Dictionary<int, StageFader>();
        private StageFader selfFader;
        /// <summary>
        /// Characters faded out during a special background, filled by initCharaFader or
        /// PVPinitCharaFader.
        /// </summary>
        private List<StageFader> otherCharaFaders = new List<StageFader>();

        /// <summary>
        /// Zero means no special background is showing. GetSpBgPrefabDic skips id 0, so it never
        /// collides with a real background.
        /// </summary>
        private int spBgID = 0;
        /// <summary>
        /// Set by changeBack; Update runs it once every fader has stopped, then clears it so it
        /// fires only once.
        /// </summary>
        private Action changeBackEndEvent;

        private string inputSpBgID = 3500.ToString();
        private string inputScrollRatio = "100";
        private string inputTargetRot = "0";

        public CharaBehavior Chara
        {
            get { return chara; }
        }
        private CharaBehavior chara;


        protected override void OnSingletonAwake()
        {
            IsPause = false;
            scrollRatio = 1f;
            targetScrollRatio = 1f;
        }

        protected override void OnSingletonDestroy()
        {
            Dispose();
        }

        /// <summary>
        /// Clears only the references held here; the faders' GameObjects are not destroyed by this
        /// method.
        /// </summary>
        public void Dispose()
        {
            bgFader = null;
            gridFader = null;
            spBgFaderDic.Clear();
            selfFader = null;
            otherCharaFaders.Clear();
        }




        /// <summary>
        /// ScrollRatio reads scrollRatio and writes targetScrollRatio, and Update moves the first
        /// toward the second.
        /// </summary>
        private float scrollRatio = 1f;
        private float targetScrollRatio = 1f;

        /// <summary>
        /// A fixed step rather than Time.deltaTime, so fade progress is counted in frames. At 60
        /// frames per second, faders advance twice as fast as real time.
        /// </summary>
        const float deltaTime = 1/30f;
        public void Update()
        {
            if (IsPause)
            {
                return;
            }
            if (!nullCheck())
            {
                return;
            }
            // Each frame closes a tenth of the remaining gap. From 1 toward a target of 0, the
            // ratio goes 0.9, 0.81, 0.729, and so on, approaching but not reaching the target.
            scrollRatio = Mathf.Lerp(scrollRatio, targetScrollRatio, 0.1f);

            float elapseTime = deltaTime;
            bool isRunning = false;

            // The fader's Update is called before the OR, so every fader advances even after
            // another has already reported running.
            isRunning = bgFader.Update(elapseTime) || isRunning;
            isRunning = gridFader.Update(elapseTime) || isRunning;

            foreach (var fader in spBgFaderDic.Values)
            {
                isRunning = fader.Update(elapseTime) || isRunning;
            }

            if (selfFader != null)
            {
                isRunning = selfFader.Update(elapseTime) || isRunning;
            }
            foreach (var fader in otherCharaFaders)
            {
                isRunning = fader.Update(elapseTime) || isRunning;
            }

            // The callback waits for all faders, including the special background fading out and
            // characters fading back in.
            if (!isRunning)
            {
                if (changeBackEndEvent != null)
                {
                    changeBackEndEvent();
                    changeBackEndEvent = null;
                }
            }
        }

        /// <summary>
        /// Either argument may be null, so Init and InitBg each fill in their own layers. The
        /// closing reset does nothing until both the bg and grid faders exist, so it takes effect
        /// on whichever call comes second.
        /// </summary>
        private void init( GameObject bg, GameObject grid, GameObject spBgAll)
        {
            if (bg != null)
            {
                bgFader = new StageFader(bg, "bg");
            }
            if (grid != null)
            {
                gridFader = new StageFader(grid, "body");
            }
            if (spBgAll != null)
            {
                // Replaces the whole dictionary, discarding faders from any earlier call.
                spBgFaderDic = GetSpBgPrefabDic(spBgAll);
            }

            reset();
        }

        private void PVPinitCharaFader(CharaBehavior self,List<CharaBehavior> target)
        {

            // A pending ChangeBack callback is dropped and the characters it was fading back are
            // shown at once, so a new PVP transition can begin during the return.
            if (changeBackEndEvent != null)
            {
                changeBackEndEvent = null;
                foreach (var o in otherCharaFaders)
                {
                    o.SetDisp(true);
                }
            }

            if (selfFader != null)
            {
                selfFader.SetDisp(true);
            }
            selfFader = null;
            otherCharaFaders.Clear();

            // Allies other than self and outside the targets are faded, then opponents outside the
            // targets.
            CharaManager.Search(self._charaParamInfo.type, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(chr =>
            {
                if (chr == self)
                {
                    return;
                }
                if (target.Contains(chr))
                {
                    return;
                }
                otherCharaFaders.Add(new StageFader(chr));
            });


            CharaManager.Search(self._charaParamInfo.TargetCharaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(chr =>
            {
                if (target.Contains(chr))
                {
                    return;
                }
                otherCharaFaders.Add(new StageFader(chr));
            });
        }

        private void initCharaFader(CharaBehavior self)
        {
            // Records self as the current character, which Chara exposes and changeBack clears.
            chara = self;
            otherCharaFaders.Clear();

            CharaManager.Search(self._charaParamInfo.type, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(chr =>
            {
                if (chr == self)
                {
                    return;
                }
                otherCharaFaders.Add(new StageFader(chr));
            });

            // Opponents hit by self's skill stay visible. The others are faded only when self has
            // no hide target type and isForwardEnemy returns false for them.
            List<CharaBehavior> skillHitCharas = FindChara.GetSkillHitChara(self);
            CharaManager.Search(self._charaParamInfo.TargetCharaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(chr =>
            {
                if (skillHitCharas.Contains(chr))
                {
                    return;
                }

                if (self._hideTargetType == CharaBehavior.HideTargetType.NONE)
                {
                    if (!isForwardEnemy(self, chr))
                    {
                        otherCharaFaders.Add(new StageFader(chr));
                    }
                }
            });

        }

        private bool isForwardEnemy(CharaBehavior self, CharaBehavior other)
        {
            // Characters on self's own side are never counted as forward enemies.
            if (other._charaParamInfo.type == self._charaParamInfo.type)
            {
                return false;
            }

            if (self == other)
            {
                return true;
            }

            if (self == null)
            {
                return true;
            }

            Vector3 selfPos = GroundManager.GetGroundPos(self.gameObject.transform.position);
            Vector3 otherPos = GroundManager.GetGroundPos(other.gameObject.transform.position);

            // Facing left, an opponent counts as forward when its ground x is below self's x plus
            // 0.7515. With self at x 2, an opponent at 2.5 stays visible and one at 3 is faded.
            // Facing right mirrors this using self's x minus 0.7515.
            if (self._moveInfo.directionType == eDirectionType.LEFT)
            {
                float spBgLeft = selfPos.x + 0.7515f;
                if (spBgLeft > otherPos.x)
                {
                    return true;
                }
            }
            else
            {
                float spBgRight = selfPos.x - 0.7515f;
                if (spBgRight < otherPos.x)
                {
                    return true;
                }
            }
            return false;
        }

        private void changeSpBg(int spID, CharaBehavior self,Color? color = null)
        {
            if (!nullCheck())
            {
                return;
            }

            // The stage and grid fade out even when spID has no entry; in that case nothing fades
            // in and spBgID keeps its old value.
            bgFader.RequestFade(StageFader.FadeMode.FadeOut);
            gridFader.RequestFade(StageFader.FadeMode.FadeOut);

            if (!spBgFaderDic.ContainsKey(spID))
            {
                return;
            }
            if (color != null)
            {
                spBgFaderDic[spID].ChangeBaseColor(color.Value);
            }

            //指定した背景が、敵城PVP背景だったらUVスクロールの方向を変更する
            if (BattleDataManager.battle.rule.isPVP && spID == 3530)
            {
                // For background 3530 in PVP, the UV scroll direction is -1 when self is the
                // player's character and 1 otherwise, applied for each UV-type layer.
                int upAndDownUVScrollDir = self._charaParamInfo.IsPlayerChara ? -1 : 1;
                BgScrollManager bgScroll = spBgFaderDic[spID].GetBgScrollManager();

                for (int i = 0; i < bgScroll.BgInfos.Length; i++)
                {
                    if(bgScroll.BgInfos[i].ScrollType != BgScrollManager.ScrollType.UV)
                    {
                        continue;
                    }
                    bgScroll.SetUVScrollDir(upAndDownUVScrollDir);
                }
            }

            spBgFaderDic[spID].RequestFade(StageFader.FadeMode.FadeIn, 0.3f);

            // Recorded so that changeBack knows which background to fade out and IsChanging
            // reports true.
            spBgID = spID;


            foreach (var fader in otherCharaFaders)
            {
                 // 発動中はターゲット以外を消さない
                if (fader.IsStartCombiSkill)
                {
                    continue;
                }

                fader.RequestFade(StageFader.FadeMode.FadeOut);
            }

            // Effects are paused and character effects are switched off with self passed in.
            // changeBack switches character effects back on with no character argument.
            EffectParamManager.PauseEffects(true, false, (CharaBehavior)self);

            //キャラエフェクトのアクティブを切り替え
            Battle.Effect.EffectManager.SetActiveCharaEffect(false, self);
        }

        private void changeBack(Action endEvent)
        {
            if (!nullCheck())
            {
                return;
            }
            // Stored before any fade is requested; Update runs it on the first frame with no
            // running fader.
            changeBackEndEvent = endEvent;

            if (spBgID != 0 && spBgFaderDic.ContainsKey(spBgID))
            {
                spBgFaderDic[spBgID].RequestFade(StageFader.FadeMode.FadeOut);
                spBgID = 0;
            }
            if (chara != null)
            {
                chara = null;
            }

            bgFader.RequestFade(StageFader.FadeMode.FadeIn, 0.3f);
            gridFader.RequestFade(StageFader.FadeMode.FadeIn, 0.3f);

            // selfFader is faded back in but kept; only reset or a new changeSelfMat replaces it.
            if (selfFader != null)
            {
                selfFader.RequestFade(StageFader.FadeMode.FadeIn, 0.3f);
            }
            foreach (var fader in otherCharaFaders)
            {
                fader.RequestFade(StageFader.FadeMode.FadeIn, 0.3f);
            }

            //キャラエフェクトのアクティブを切り替え
            Battle.Effect.EffectManager.SetActiveCharaEffect(true);
        }

        private void changeSelfMat(CharaBehavior self,string colorName)
        {
            if (self == null)
            {
                return;
            }

            // キャラフェードもステージマネージャー
            selfFader = new StageFader(self,colorName);
            // Each call builds a new fader for self with the given colour name and fades it out,
            // replacing any earlier selfFader.
            selfFader.RequestFade(StageFader.FadeMode.FadeOut);
        }

        /// <summary>
        /// Snaps everything back with SetDisp instead of fading. Stage layers are shown, every
        /// special background is hidden with its rotation reset, characters are shown and their
        /// faders dropped, and the scroll ratio returns to 1.
        /// </summary>
        private void reset()
        {
            if (!nullCheck())
            {
                return;
            }

            bgFader.SetDisp(true);
            gridFader.SetDisp(true);

            foreach (var fader in spBgFaderDic.Values)
            {
                fader.SetDisp(false);
                fader.ResetRotation();
            }
            spBgID = 0;

            if (selfFader != null)
            {
                selfFader.SetDisp(true);
                selfFader = null;
            }
            foreach (var fader in otherCharaFaders)
            {
                fader.SetDisp(true);
            }
            otherCharaFaders.Clear();

            scrollRatio = 1f;
            targetScrollRatio = 1f;
        }

        private void startRotaion( float rot,float timer = 0)
        {
            if (!nullCheck())
            {
                return;
            }

            // Rotation applies only to the special background currently shown.
            if (spBgID != 0 && spBgFaderDic.ContainsKey(spBgID))
            {
                spBgFaderDic[spBgID].StartRotaion(rot,timer);
            }
        }




        private bool nullCheck()
        {
            // Only the stage layers are required; character faders may be empty or null.
            if (bgFader == null ||gridFader == null ||  spBgFaderDic == null)
            {
                return false;
            }
            return true;
        }

        public static void Init(GameObject grid, GameObject spBg)
        {
            if (Instance == null)
            {
                return;
            }
            // Passing null for bg keeps any fader InitBg set, because init replaces only non-null
            // layers.
            Instance.init(null, grid, spBg);
        }
        public static void InitBg(GameObject bg)
        {
            if (Instance == null)
            {
                return;
            }
            Instance.init(bg, null, null);
        }

        public static void ChangeSpBg(int spID, CharaBehavior self )
        {
            if (Instance == null)
            {
                return;
            }
            // The list of characters to fade is rebuilt before changeSpBg fades them.
            Instance.initCharaFader(self);
            Instance.changeSpBg(spID, self);
        }
        public static void ChangePVPSpBg(CharaBehavior self, List<CharaBehavior> targets, bool changeBgColor = true, int bgId = 3530)
        {
            if (Instance == null)
            {
                return;
            }
            // White is used when changeBgColor is false or the job type has no case. Since a
            // colour is always passed, ChangeBaseColor runs whenever bgId has an entry.
            Color color = Color.white;

            if (changeBgColor)
            {
                switch (self._battleParamInfo.jobType)
                {
                    case JOB_TYPE.FIGHTER:
                        {
                            color = Color.red;
                        }
                        break;
                    case JOB_TYPE.SHOOTER:
                        {
                            color = Color.yellow;
                        }
                        break;
                    case JOB_TYPE.TANK:
                        {
                            color = new Color(0.2f, 0.35f, 1f, 1f); // blue
                        }
                        break;
                    case JOB_TYPE.CANNON:
                        {
                            color = new Color(0.49f, 0.48f, 0.6f, 1f);// purple
                        }
                        break;
                    case JOB_TYPE.BRAVE:
                        {
                            color = new Color(0.46f, 0.4f, 1f, 1f);// violet
                        }
                        break;
                }
            }


            Instance.PVPinitCharaFader(self, targets);
            Instance.changeSpBg(bgId, self, color);
        }
        public static void ChangeBack(Action endEvent = null)
        {
            if (Instance == null)
            {
                return;
            }
            Instance.changeBack(endEvent);
        }
        public static void ChangeSelfMat(CharaBehavior self,string colorName)
        {
            if (Instance == null)
            {
                return;
            }
            Instance.changeSelfMat(self,colorName);
        }
        public static void Reset()
        {
            if (Instance == null)
            {
                return;
            }
            Instance.reset();
        }

        public static void StartRoation(float rot)
        {
            if (Instance == null)
            {
                return;
            }
            Instance.startRotaion(rot);
        }
        public static void SetRotaion(float rot)
        {
            if (Instance == null)
            {
                return;
            }
            // Same as StartRoation but passes 10 as the timer instead of 0.
            Instance.startRotaion(rot, 10);
        }

        public static bool IsChanging
        {
            get
            {
                if (Instance == null)
                {
                    return false;
                }
                // True from changeSpBg until changeBack or reset, not only while faders are
                // moving.
                if (Instance.spBgID != 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Reads return the eased current value while writes set only the target, so a read right
        /// after a write still returns the old value until Update moves it.
        /// </summary>
        public static float ScrollRatio
        {
            get
            {
                if (Instance == null)
                {
                    return  1f;
                }
                return Instance.scrollRatio;
            }
            set
            {
                if (Instance == null)
                {
                    return;
                }
                Instance.targetScrollRatio = value;
            }
        }

        public static Dictionary<int, StageFader> GetSpBgPrefabDic(GameObject prefab)
        {
            Dictionary<int, StageFader> dic = new Dictionary<int, StageFader>();

            GameObject[] cList = prefab.GetChildren();
            foreach (var c in cList)
            {
                // A child named bg_3530 becomes id 3530. Any name that converts to 0 is skipped,
                // since 0 marks no special background.
                int id = c.name.Replace("bg_", string.Empty).ToInt();
                if (id != 0)
                {
                    StageFader fader = new StageFader(c, "bg");
                    dic.AddSafely(id, fader);
                }
            }


            return dic;
        }
    }
}
