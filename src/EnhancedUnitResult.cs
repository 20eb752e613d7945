#define RECORD_ACTION_LOG
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#if RECORD_ACTION_LOG
using Heaven;
#endif

public class EnhancedUnitResult : ObjectGroupTransformerBaseView {


    public const string Group = "unit_result";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynResult/Prefab/panel_syn_result_unit.prefab";

    public enum SkillIndex
    {
        FIRST,
        SECOND,
        THIRD
    }
    private enum AfterSkillType
    {
        NONE,
        LV_UP,
        LV_MAX
    }

    public enum LimitType
    {
        GREEN,
        ORIANGE,
        NONE
    }

    [System.Serializable]
    public class CardParam
    {
        public UILabel before;
        public UILabel after;
    }

    [System.Serializable]
    public class SkillParam : CardParam
    {
        public GameObject beforeMax;
        public GameObject afterMax;
    }

    [System.Serializable]
    public class EnhancedResultSkillInfo
    {
        public UILabel skillName;
        public UIWidget arrow;
        public SkillParam skillLv;
        public Animation lvUpAnim;
        public UIWidget arrow_arena;
        public SkillParam skillLv_arena;
        public Animation lvUpAnim_arena;
        public UILabel skillLv_after_crossomega;
        public UILabel skillLv_arena_after_crossomega;
    }
    public System.Action<EnhancedUnitResult> closeAction;
    public UIEventListener okBtn;

    [SerializeField]
    Transform topMenuParent;
    [SerializeField]
    Transform bottomMenuParent;
    [SerializeField]
    Transform iconParent;
    [SerializeField]
    GameObject iconPrefab;
    [SerializeField]
    UILabel beforeLv;
    [SerializeField]
    UILabel afterLv;
    [SerializeField]
    UILabel lvMax;
    [SerializeField]
    UILabel robotName;
    [SerializeField]
    UILabel weaponName;
    [SerializeField]
    CardParam total;
    [SerializeField]
    CardParam hp;
    [SerializeField]
    CardParam atk;
    [SerializeField]
    CardParam def;
    [SerializeField]
    CardParam agi;
    [SerializeField]
    UILabel neededExp;
    [SerializeField]
    UIProgressBar expBar;
    [SerializeField]
    EnhancedResultSkillInfo[] skillInfo;
    [SerializeField]
    UISprite[] baseLimit;
    [SerializeField]
    private GameObject limitBreakMask;

    readonly public Dictionary<LimitType, string> remitBrakeSpriteName = new Dictionary<LimitType, string> {
        { LimitType.ORIANGE, "shynsesyzetion_cristal" }, // オレンジ
		{ LimitType.GREEN, "unitsynthesize_detail_cristal" }, // 緑
		{ LimitType.NONE, string.Empty }, // なし
	};

    [SerializeField]
    GameObject[] resultTypeObj;
    [SerializeField]
    UILabel rate2Txt;
    [SerializeField]
    UILabel rate3Txt;


    [SerializeField]
    GameObject[] crossOmegaBaseGameObjectDispList;
    [SerializeField]
    GameObject[] crossOmegaBaseGameObjectHideList;

    private List<AnimationController> lvUpAnimCtrl = new List<AnimationController>();
    private List<AnimationController> lvUpArenaAnimCtrl = new List<AnimationController>();

    GameObject icon;
    AnimationController limitAnimCtrl;

    int[] unlockedMind;
    int[] unlockedUnitQuestDramaID;
    int cardBid;
    int cardPilotChipBid;
    bool backLock = false;

    int resultType;
    int dramaId;
    bool is_cross_omega;

    LimitBreakAnim limitAnim = new LimitBreakAnim();

    List<Tuple<int, AfterSkillType>> afterSkillValueList = new List<Tuple<int, AfterSkillType>>();
    List<Tuple<int, AfterSkillType>> afterArenaSkillValueList = new List<Tuple<int, AfterSkillType>>();

    private void Awake()
    {
        StaticManager.Push(gameObject);
        // アイコン生成
        icon = Instantiate(iconPrefab) as GameObject;
        if (icon != null)
        {
            icon.transform.parent = iconParent;
            icon.transform.localPosition = Vector3.zero;
        }
        foreach (var skill in skillInfo)
        {
            skill.arrow.gameObject.SetActive(false);
            skill.arrow_arena.gameObject.SetActive(false);
        }
    }

    protected override void _Destroy()
    {
        StaticManager.Pop(this.gameObject);
    }

    public static void OpenUnitResult(SSvCard card, int resultType,
                                      int total, int hp, int atk, int def, int agi,
                                      int lv, int f1, int f2, int f3,
                                      int fa1, int fa2, int fa3,
                                      int lb, int[] mind, int qid, int[] did, float rate_2, float rate_3, bool omega_awaken, int[] learnSkill, System.Action<EnhancedUnitResult> closeAction)
    {

        var com = UIManager.InstantiatePanel(WinPrefabPath, Group).GetComponent<EnhancedUnitResult>();
        com.SetResultData(card, resultType, total, hp, atk, def, agi, lv, f1, f2, f3, fa1, fa2, fa3, lb, mind, qid, did, rate_2, rate_3, omega_awaken, learnSkill, closeAction, false);
    }

    public static void OpenCrossOmegaUnitResult(SSvCard card, int resultType,
                                      int total, int hp, int atk, int def, int agi,
                                      int lv, int f1, int f2, int f3,
                                      int fa1, int fa2, int fa3,
                                      int lb, int[] mind, int qid, int[] did, float rate_2, float rate_3, bool omega_awaken, int[] learnSkill, System.Action<EnhancedUnitResult> closeAction)
    {

        var com = UIManager.InstantiatePanel(WinPrefabPath, Group).GetComponent<EnhancedUnitResult>();
        com.SetResultData(card, resultType, total, hp, atk, def, agi, lv, f1, f2, f3, fa1, fa2, fa3, lb, mind, qid, did, rate_2, rate_3, omega_awaken, learnSkill, closeAction, true);
    }

    public void SetResultData(SSvCard card, int resultType,
                              int beforeTotal, int beforeHp, int beforeAtk, int beforeDef, int beforeAgi,
                              int beforeLv, int before_skill1, int before_skill2, int before_skill3,
                              int before_skilla1, int before_skilla2, int before_skilla3,
                              int beforeLb, int[] unlockMind, int unlockQuestID, int[] unitQuestDramaID, 
                              float rate_2, float rate_3, bool omega_awaken, int[] learnSkill, System.Action<EnhancedUnitResult> closeAction, bool is_cross_omega)
    {
        this.resultType = resultType;
        unlockedMind = unlockMind;
        unlockedUnitQuestDramaID = unitQuestDramaID;
        cardBid = card.bid;
        cardPilotChipBid = card.p_chip_bid;
        this.backLock = true;
        this.closeAction = closeAction;
        this.is_cross_omega = is_cross_omega;
        SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(card.bid);
        robotName.text = unitBase.m_name;
        weaponName.text = unitBase.w_name;
        okBtn.onClick = (GameObject go) =>
        {
#if RECORD_ACTION_LOG
            ToolLog.SetLogAction(LogActionDef.SYNTHESIZATION_RESULT_OK_BUTTON);
#endif
            BackAction();
        };
        MenuBarManager.CreateMenuBar(topMenuParent, bottomMenuParent, Localization.Get("ENHANCE_TITLE"),
                                     Localization.Get("TOP_BAR_SUB_MESSAGE_SYNTHESIZATION_RESULT"),
                                     BackAction, ChangeMyPage);

        // アイコン設定
        IconBaseManager iconBase = icon.GetComponent<IconBaseManager>();
        if (iconBase != null)
        {
            iconBase.Setup(card);
            iconBase.UpdateLockType(card.is_lock);
        }

        // レベル
        SetParam(this.beforeLv, beforeLv);
        SetParam(this.afterLv, card.lv, (card.lv > beforeLv));
        SetParam(this.lvMax, card.GetMaxLv(), (card.limit > beforeLb));

        this.lvMax.text = card.GetMaxLv().ToString();
        // カードパラメータ
        SetParam(this.total.before, beforeTotal);
        SetParam(this.total.after, card.total, (card.total > beforeTotal));
        SetParam(this.hp.before, beforeHp);
        SetParam(this.hp.after, card.hp, (card.hp > beforeHp));
        SetParam(this.atk.before, beforeAtk);
        SetParam(this.atk.after, card.atk, (card.atk > beforeAtk));
        SetParam(this.def.before, beforeDef);
        SetParam(this.def.after, card.def, (card.def > beforeDef));
        SetParam(this.agi.before, beforeAgi);
        SetParam(this.agi.after, card.agi, (card.agi > beforeAgi));

        // 経験値
        if (beforeLv == card.GetMaxLv() || card.lv == card.GetMaxLv())
        {
            neededExp.text = "-";
            expBar.value = 0;
        }
        else
        {
            neededExp.text = (DataContext.GetPilotCaptainExpTable(unitBase.exp_type, card.lv + 1).exp - card.exp).ToString();
            expBar.value = (float)(card.exp - DataContext.GetPilotCaptainExpTable(unitBase.exp_type, card.lv).exp) /
                           (float)(DataContext.GetPilotCaptainExpTable(unitBase.exp_type, card.lv + 1).exp -
                                    DataContext.GetPilotCaptainExpTable(unitBase.exp_type, card.lv).exp);
            if (expBar.value == 1)
            {
                expBar.value = 0;
            }
        }

        // 特技
        lvUpAnimCtrl.Clear();
        lvUpArenaAnimCtrl.Clear();

        bool omega = !(card.skl_omega == 0);
        SetSkillData((int)SkillIndex.FIRST, unitBase.skl_f1, before_skill1, card.f1_lv, omega);
        SetArenaSkillData((int)SkillIndex.FIRST, unitBase.skl_f1, before_skilla1, card.fa1_lv, omega);
        SetSkillData((int)SkillIndex.SECOND, unitBase.skl_f2, before_skill2, card.f2_lv, omega);
        SetArenaSkillData((int)SkillIndex.SECOND, unitBase.skl_f2, before_skilla2, card.fa2_lv, omega);
        SetSkillData((int)SkillIndex.THIRD, unitBase.skl_f3, before_skill3, card.f3_lv, omega);
        SetArenaSkillData((int)SkillIndex.THIRD, unitBase.skl_f3, before_skilla3, card.fa3_lv, omega);

        // リミットブレイク表示更新
        var isOpenLimitBreakGauge = card.IsUnitLimitBreakOK();
        for (var i = 0; i < baseLimit.Length; i++)
        {
            var spriteName = string.Empty;
            var limitType = LimitType.NONE;

            if (i < beforeLb)
            {
                limitType = LimitType.ORIANGE;
            }
            else if (i < card.limit)
            {
                limitType = LimitType.GREEN;
            }

            if (remitBrakeSpriteName.TryGetValue(limitType, out spriteName))
            {
                if (string.IsNullOrEmpty(spriteName))
                {
                    baseLimit[i].gameObject.SetActive(false);
                }
                else
                {
                    baseLimit[i].gameObject.SetActive(true);
                    baseLimit[i].spriteName = spriteName;
                }
            }

            if (baseLimit[i].parent != null)
            {
                baseLimit[i].parent.gameObject.SetActive(isOpenLimitBreakGauge);
            }
		}

        if (card.limit > beforeLb && isOpenLimitBreakGauge)
        {
            limitAnimCtrl = limitAnim.Create();
        }

        if(limitBreakMask != null)
        {
            limitBreakMask.SetActive(!isOpenLimitBreakGauge);
        }
        
        if (is_cross_omega)
        {
            resultTypeObj[0].SetActive(false);
            resultTypeObj[1].SetActive(false);
            resultTypeObj[2].SetActive(false);

            SetCrossOmegaView(is_cross_omega);
            SystemFunction.DisableEvents(gameObject, true);
            MoveWindowIn(false, () =>
            {
                if (limitAnimCtrl != null)
                {
                    SeManager.PlaySE(SECommonDef.GET_FULL_REMODELING_BONUS, false);
                    limitAnimCtrl.gameObject.SetActive(true);
                    limitAnimCtrl.PlayAnim(0, -1.0f, null, (animSelf) =>
                    {
                        limitAnim.Destory();
                        if (omega_awaken)
                        {
                            ShowOmegaAwakeInfo(unitBase, card, beforeLb);
                        }
                        else
                        {
                            LimitBreakEnd(unitBase, card, beforeLb);
                        }

                    }, true, 1.0f);

                }
                else if (omega_awaken)
                {
                    ShowOmegaAwakeInfo();
                }
                else
                {
                    ShowCrossOmegaInfo();
                }
            });
            return;
        }


        // 変化演出
        SystemFunction.DisableEvents(gameObject, true);
        MoveWindowIn(false, () =>
        {
            // レベルアップ演出
            PlayLvUpAnim(0, () =>
            {
                // マインド機能解放
                UnlockMindNotification(0, () =>
                {
                    // ユニットクエスト解放
                    UnlockUnitQuestNotification(0, () =>
                    {
                        var learnSkills = new Stack<int>();
                        foreach (var skill in learnSkill)
                        {
                            learnSkills.Push(skill);
                        }
                        // 取得スキル
                        OpenRewardWindow(learnSkills, () =>
                            {
                                if (limitAnimCtrl != null)
                                {
                                    SeManager.PlaySE(SECommonDef.GET_FULL_REMODELING_BONUS, false);
                                    limitAnimCtrl.gameObject.SetActive(true);
                                    limitAnimCtrl.PlayAnim(0, -1.0f, null, (animSelf) =>
                                    {
                                        limitAnim.Destory();
                                        if (omega_awaken)
                                        {
                                            ShowOmegaAwakeInfo(unitBase, card, beforeLb);
                                        }
                                        else
                                        {
                                            LimitBreakEnd(unitBase, card, beforeLb);
                                        }

                                    }, true, 1.0f);

                                }
                                else if (omega_awaken)
                                {
                                    ShowOmegaAwakeInfo();
                                }
                                else
                                {
                                    ResultEnd();
                                }
                            });
                    });
                });
            });
        });

        // 合成率演出
        resultTypeObj[0].SetActive(resultType == 0);
        resultTypeObj[1].SetActive(resultType == 1);
        resultTypeObj[2].SetActive(resultType == 2);
        switch (resultType)
        {
            case 1:
                rate2Txt.text = string.Format(Localization.Get("ENHANCE_RESULT_RATE"), rate_2);
                break;
            case 2:
                rate3Txt.text = string.Format(Localization.Get("ENHANCE_RESULT_RATE"), rate_3);
                break;
        }
        SetCrossOmegaView(is_cross_omega);
    }

    private void ShowOmegaAwakeInfo(SSvUnitBaseData unitBase = null, SSvCard card = null, int beforeLb = 0)
    {
        LimitBreakAnim omegaAnim = new LimitBreakAnim();
        var omegaAnimCtrl = omegaAnim.Create(LimitBreakAnim.Type.OmegaAwake);
        SeManager.PlaySE(SECommonDef.GET_FULL_REMODELING_BONUS, false);
        omegaAnimCtrl.gameObject.SetActive(true);
        omegaAnimCtrl.PlayAnim(0, -1.0f, null, (animSelf) =>
        {
            omegaAnim.Destory();
            if(unitBase != null)
            {
                LimitBreakEnd(unitBase, card, beforeLb);
            }
            else if (is_cross_omega)
            {
                ShowCrossOmegaInfo();
            }
            else
            {
                ResultEnd();
            }

        }, true, 1.0f);
        
    }

    private void LimitBreakEnd(SSvUnitBaseData unitBase , SSvCard card , int beforeLb)
    {

        var messageStr = Localization.Get("ENHANCE_ADD_LIMIT_WIN_MESASGE");

        // EX解放数の登録
        UnitParamArenaBaseData unitParamArenaBaseData = DataContext.GetArenaUnitParam(card.bid, true);
        if (unitParamArenaBaseData != null &&
            ((beforeLb < unitParamArenaBaseData.ex_limit_1 && card.limit >= unitParamArenaBaseData.ex_limit_1) ||
             (beforeLb < unitParamArenaBaseData.ex_limit_2 && card.limit >= unitParamArenaBaseData.ex_limit_2) ||
             (beforeLb < unitParamArenaBaseData.ex_limit_3 && card.limit >= unitParamArenaBaseData.ex_limit_3) ||
             (beforeLb < unitParamArenaBaseData.ex_limit_4 && card.limit >= unitParamArenaBaseData.ex_limit_4)))
        {
            messageStr = Localization.Get("ENHANCE_ADD_LIMIT_WIN_MESASGE_EX_OPEN");
        }

        System.Action nextFunc = () => ResultEnd();
        if(is_cross_omega)
        {
            nextFunc = () => ShowCrossOmegaInfo();
        }

        if (unitBase.ss > 0 && card.limit == 4)
        {
            SSRFullLimitConfirm.OpenWin(
                                null,
                                string.Format(messageStr, (card.limit - beforeLb) * 5, card.limit - beforeLb),
                                Localization.Get("ENHANCE_ADD_LIMIT_SSR_FULL"),
                                Localization.Get("ENHANCE_ADD_LIMIT_WIN_BUTTON"),
                                nextFunc
                            );
        }
        else
        {
            CommonDialog.ShowOKDialog(
                                null,
                                string.Format(messageStr, (card.limit - beforeLb) * 5, card.limit - beforeLb),
                                Localization.Get("ENHANCE_ADD_LIMIT_WIN_BUTTON"),
                                null,
                                nextFunc);
        }
    }

    private void ShowCrossOmegaInfo()
    {
        LimitBreakAnim omegaAnim = new LimitBreakAnim();
        var omegaAnimCtrl = omegaAnim.Create(LimitBreakAnim.Type.CrossOmega);
        SeManager.PlaySE(SECommonDef.GET_FULL_REMODELING_BONUS, false);
        omegaAnimCtrl.gameObject.SetActive(true);
        omegaAnimCtrl.PlayAnim(0, -1.0f, null, (animSelf) =>
        {
            omegaAnim.Destory();
            ResultEnd();
        }, true, 1.0f);
    }


    private void ResultEnd()
    {
        SystemFunction.EnableEvents(gameObject);
        backLock = false;
    }

    public void DestoryResult()
    {
        UIManager.ClearGroup(Group);
    }

    void SendMessageBack()
    {
        if (!backLock)
        {
 #if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
 #endif
            BackAction();
        }
    }

    private void BackAction()
    {
        if (!backLock && closeAction != null)
        {
            closeAction(this);
        }
    }

    private void ChangeMyPage()
    {
        SceneManager.ReturnToScene(SceneManager.SceneList.MyPage,
                                   SceneManager.Type.Object, true,
                                   0.3f, true);
        UIManager.ClearGroup(Group);
    }

    private void UnlockMindNotification(int index, System.Action onFinished)
    {
        if (index > unlockedMind.Length - 1)
        {
            if (onFinished != null)
            {
                onFinished();
            }
            return;
        }

        SkillNotice.ShowGetSkill(Localization.Get("NOTICE_LEARNING_MIND_TITLE"), cardBid, unlockedMind[index], cardPilotChipBid, () =>
                UnlockMindNotification(++index, onFinished));
    }

    private void UnlockUnitQuestNotification(int index, System.Action onFinished)
    {
        if (unlockedUnitQuestDramaID != null && index < unlockedUnitQuestDramaID.Length)
        {
			dramaId = unlockedUnitQuestDramaID[index];
            UnlockNotice.ShowUnitQuestUnlock(Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_TITLE"),
                                             Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_MESSAGE"),
                cardBid,
                                             dramaId,
                () => UnlockUnitQuestNotification(index + 1, onFinished));
        }
        else if (onFinished != null)
        {
            onFinished();
        }
    }

    private void OpenRewardWindow(Stack<int> ability, System.Action onFinished)
    {
        if (ability.Count > 0)
        {
            int abilityId = ability.Pop();
            SkillNotice.ShowGetAbility(Localization.Get("NOTICE_ABILITY_TITLE"), cardBid, abilityId, 0, ()=>
                {
                    // アビリティの報酬が残っていたら、表示
                    if (ability.Count > 0)
                    {
                        OpenRewardWindow(ability, onFinished);
                    }
                    // アビリティの報酬が無いなら、順次表示完了
                    else if (onFinished != null)
                    {
                        onFinished();
                    }
                });
        }
        else if (onFinished != null)
        {
            onFinished();
        }
    }
    /// <summary>
    /// ユニットクエストの開放で使われたスキルのIDを取得
    /// </summary>
    private int GetUnitQuestDramaSkill(int index)
    {
        var unitQuests = System.Array.FindAll<SSvQuestUnitBaseData>(DataContext.unit_quest_base, t => t.unit_id == cardBid);
        if (unlockedUnitQuestDramaID.Length == 0 || unitQuests.Length == 0)
        {
            return 0;
        }

        SSvQuestUnitBaseData res = System.Array.Find<SSvQuestUnitBaseData>(unitQuests, a => a.drama_id == unlockedUnitQuestDramaID[index]);
        return res.skill_id;
    }


    private void PlayLvUpAnim(int index, System.Action onFinished)
    {
        if (index > lvUpAnimCtrl.Count - 1)
        {
            if (onFinished != null)
            {
                onFinished();
            }
            return;
        }
        var type = afterSkillValueList.Find(t => t.Item1 == index).Item2;
        var arena_type = afterArenaSkillValueList.Find(t => t.Item1 == index).Item2;

        if (type == AfterSkillType.NONE && arena_type == AfterSkillType.NONE)
        {
            PlayLvUpAnim(++index, onFinished);
        }
        else
        {
            var isPlayed = false;

            if (type != AfterSkillType.NONE)
            {
                lvUpAnimCtrl[index].gameObject.SetActive(true);

                lvUpAnimCtrl[index].PlayAnim(0, -1.0f, (animObj) =>
                    {
                        skillInfo[index].arrow.gameObject.SetActive(true);
                        skillInfo[index].skillLv.after.gameObject.SetActive(type == AfterSkillType.LV_UP);
                        skillInfo[index].skillLv.afterMax.gameObject.SetActive(type == AfterSkillType.LV_MAX);
                        SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP, false);
                    }, (animObj) =>
                    {
                        PlayLvUpAnim(++index, onFinished);

                    }, true, 1.0f);
                isPlayed = true;
            }

            if (arena_type != AfterSkillType.NONE)
            {
                lvUpArenaAnimCtrl[index].gameObject.SetActive(true);

                if (!isPlayed)
                {
                    lvUpArenaAnimCtrl[index].PlayAnim(0, -1.0f, (animObj) =>
                        {
                            skillInfo[index].arrow_arena.gameObject.SetActive(true);
                            skillInfo[index].skillLv_arena.after.gameObject.SetActive(arena_type == AfterSkillType.LV_UP);
                            skillInfo[index].skillLv_arena.afterMax.gameObject.SetActive(arena_type == AfterSkillType.LV_MAX);
                            SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP, false);
                        }, (animObj) =>
                        {
                            PlayLvUpAnim(++index, onFinished);

                        }, true, 1.0f);
                }
                else
                {
                    lvUpArenaAnimCtrl[index].PlayAnim(0, -1.0f, (animObj) =>
                    {
                        skillInfo[index].arrow_arena.gameObject.SetActive(true);
                        skillInfo[index].skillLv_arena.after.gameObject.SetActive(arena_type == AfterSkillType.LV_UP);
                        skillInfo[index].skillLv_arena.afterMax.gameObject.SetActive(arena_type == AfterSkillType.LV_MAX);

                    }, (animObj) =>
                    {
                    }, true, 1.0f);
                }
            }            
        }
    }

    private void SetSkillData(int index, int skillID, int beforeLv, int afterLv, bool omega)
    {
        EnhancedResultSkillInfo skill = skillInfo[(int)index];
        if (skillID == 0)
        {
            // スキルがない時は、スキルをラベルを「―」表示にしているので、
            // 個別にスキルレベルも「―」表示にしておく
            skill.skillName.text = "-";
            skill.skillLv.before.text = "-";
            skill.skillLv.after.text = "-";
            skill.skillLv.beforeMax.SetActive(false);
            skill.skillLv.afterMax.SetActive(false);
            skill.arrow.gameObject.SetActive(true);
            skill.skillLv_after_crossomega.text = "-";
            afterSkillValueList.Add(new Tuple<int, AfterSkillType>(index, AfterSkillType.NONE));
            lvUpAnimCtrl.Add(skill.lvUpAnim.gameObject.AddComponentOnce<AnimationController>());
            return;
        }
        SSvSkillFinisherBaseData itemData = DataContext.GetSkillFinisherBaseData(skillID);

        if(omega)
        {
            var omegaItemData = DataContext.GetSkillFinisherOmegaBaseData(skillID, true);
            if (omegaItemData != null)
                itemData = omegaItemData;
            else
                omega = false;
        }

        if (itemData != null)
        {
            skill.skillName.text = itemData.name;
            if (omega)
            {
                skill.skillName.color = Color.yellow;
            }

            skill.skillLv.before.gameObject.SetActive(beforeLv < 6);
            skill.skillLv.beforeMax.SetActive(beforeLv >= 6);
            skill.skillLv.before.text = string.Format(Localization.Get("ENHANCE_SKILL_LV"), beforeLv);

            if (afterLv > beforeLv)
            {
                skill.skillLv.after.text = string.Format("{0}", afterLv);
                if (afterLv == 6)
                {
                    afterSkillValueList.Add(new Tuple<int, AfterSkillType>(index, AfterSkillType.LV_MAX));
                }
                else
                {
                    afterSkillValueList.Add(new Tuple<int, AfterSkillType>(index, AfterSkillType.LV_UP));
                }
            }
            else
            {
                afterSkillValueList.Add(new Tuple<int, AfterSkillType>(index, AfterSkillType.NONE));

            }
            if (afterLv >= 6)
            {
                skill.skillLv_after_crossomega.text = string.Format(Localization.Get("ENHANCE_SKILL_LV_TO"), Localization.Get("ENHANCE_SKILL_LV_MAX"));
            }
            else
            {
                skill.skillLv_after_crossomega.text = string.Format(Localization.Get("ENHANCE_SKILL_LV_TO"), afterLv);

            }
            skill.skillLv.after.gameObject.SetActive(false);
            skill.skillLv.afterMax.SetActive(false);
            skill.skillLv.after.GetComponent<UIWidget>().color = afterLv > beforeLv ? Color.green : Color.white;
            skill.arrow.color = afterLv > beforeLv ? Color.green : Color.white;
            skill.lvUpAnim.gameObject.SetActive(false);
            lvUpAnimCtrl.Add(skill.lvUpAnim.gameObject.AddComponentOnce<AnimationController>());
        }
    }    

    private void SetArenaSkillData(int index, int skillID, int beforeLv, int afterLv, bool omega)
    {
        EnhancedResultSkillInfo skill = skillInfo[(int)index];
        if (skillID == 0)
        {
            // スキルがない時は、スキルをラベルを「―」表示にしているので、
            // 個別にスキルレベルも「―」表示にしておく
            skill.skillLv_arena.before.text = "-";
            skill.skillLv_arena.after.text = "-";
            skill.skillLv_arena.beforeMax.SetActive(false);
            skill.skillLv_arena.afterMax.SetActive(false);
            skill.arrow_arena.gameObject.SetActive(true);
            skill.skillLv_arena_after_crossomega.text = "-";
            afterArenaSkillValueList.Add(new Tuple<int, AfterSkillType>(index, AfterSkillType.NONE));
            lvUpArenaAnimCtrl.Add(skill.lvUpAnim_arena.gameObject.AddComponentOnce<AnimationController>());
            return;
        }
        SSvSkillFinisherArenaBaseData itemData = DataContext.GetSkillFinisherArenaBaseData(skillID);

        if (omega)
        {
            var omegaItemData = DataContext.GetSkillFinisherOmegaArenaBaseData(skillID, true, true);
            if (omegaItemData != null)
                itemData = omegaItemData;
            else
                omega = false;
        }

        if (itemData != null)
        {
            if (skill.skillName.text == "-")
            {   // アリーナ前スキルが設定されていない場合、アリーナ後プレフィックスの名称
                skill.skillName.text = itemData.name;
            }
            if (omega)
            {
                skill.skillName.color = Color.yellow;
            }

            skill.skillLv_arena.before.gameObject.SetActive(beforeLv < 6);
            skill.skillLv_arena.beforeMax.SetActive(beforeLv >= 6);
            skill.skillLv_arena.before.text = string.Format(Localization.Get("ENHANCE_SKILL_LV"), beforeLv);

            if (afterLv > beforeLv)
            {
                skill.skillLv_arena.after.text = string.Format("{0}", afterLv);
                if (afterLv == 6)
                {
                    afterArenaSkillValueList.Add(new Tuple<int, AfterSkillType>(index, AfterSkillType.LV_MAX));
                }
                else
                {
                    afterArenaSkillValueList.Add(new Tuple<int, AfterSkillType>(index, AfterSkillType.LV_UP));
                }
            }
            else
            {
                afterArenaSkillValueList.Add(new Tuple<int, AfterSkillType>(index, AfterSkillType.NONE));
            }
            if (afterLv >= 6)
            {
                skill.skillLv_arena_after_crossomega.text = string.Format(Localization.Get("ENHANCE_SKILL_LV_TO"), Localization.Get("ENHANCE_SKILL_LV_MAX"));
            }
            else
            {
                skill.skillLv_arena_after_crossomega.text = string.Format(Localization.Get("ENHANCE_SKILL_LV_TO"), afterLv);
            }
            skill.skillLv_arena.after.gameObject.SetActive(false);
            skill.skillLv_arena.afterMax.SetActive(false);
            skill.skillLv_arena.after.GetComponent<UIWidget>().color = afterLv > beforeLv ? Color.green : Color.white;
            skill.arrow_arena.color = afterLv > beforeLv ? Color.green : Color.white;
            skill.lvUpAnim_arena.gameObject.SetActive(false);
            lvUpArenaAnimCtrl.Add(skill.lvUpAnim_arena.gameObject.AddComponentOnce<AnimationController>());
        }
    }

    void SetParam(UILabel label, int value, bool useColor = false)
    {
        label.text = value.ToString();
        UIWidget[] widgets = label.GetComponentsInChildren<UIWidget>();
        if (widgets != null)
        {
            System.Array.ForEach(widgets, t => t.color = useColor ? Color.green : Color.white);
        }
    }

    void SetCrossOmegaView(bool hasCrossOmega)
    {
        if(crossOmegaBaseGameObjectDispList != null && crossOmegaBaseGameObjectDispList.Length > 0)
        {
            foreach (var itemData in crossOmegaBaseGameObjectDispList)
            {
                itemData.SetActive(hasCrossOmega);
            }
        }
        if (crossOmegaBaseGameObjectHideList != null && crossOmegaBaseGameObjectHideList.Length > 0)
        {
            foreach (var itemData in crossOmegaBaseGameObjectHideList)
            {
                itemData.SetActive(!hasCrossOmega);
            }
        }
    }


    private class LimitBreakAnim
    {
        public enum Type
        {
            LimitBreak,
            OmegaAwake,
            CrossOmega
        }

        private const string LimitBreakPrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynResult/Prefab/panel_limitbreak_anim.prefab";
        private const string OmegaAwakePrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynResult/Prefab/panel_omega_awake_anim.prefab";
        private const string CrossOmegaPrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynResult/Prefab/panel_crossomega_anim.prefab";
        private const string AnimGroup = "rebirth_anim";

        int touchIndex;

        public AnimationController Create(Type type = Type.LimitBreak, System.Action<GameObject> onFinished = null)
        {
            string loadPath = LimitBreakPrefabPath;
            switch (type)
            {
                case Type.LimitBreak:
                    loadPath = LimitBreakPrefabPath;
                    break;
                case Type.OmegaAwake:
                    loadPath = OmegaAwakePrefabPath;
                    break;
                case Type.CrossOmega:
                    loadPath = CrossOmegaPrefabPath;
                    break;
                default:
                    break;
            }
                var animCtrl = UIManager.InstantiatePanel(loadPath, AnimGroup).AddComponent<AnimationController>();
            animCtrl.gameObject.GetComponentInChildren<BoxCollider>().GetComponent<UIEventListener>().onClick = (self) =>
        {
            switch (touchIndex)
            {
                case 0:
                    // 中断アニメ
                    if (animCtrl.AnimCurrentTime(0) < animCtrl.AnimMaxTime(0) * 0.3f)
                    {
                        animCtrl.SetCurrentTime(animCtrl.AnimMaxTime(0) * 0.3f);
                        touchIndex++;
                    }
                    else
                    {
                        animCtrl.StopAnim();
                    }
                    break;
                case 1:

                    animCtrl.StopAnim();
                    break;
                default:
                    break;
            }
        };

        animCtrl.gameObject.SetActive(false);
        return animCtrl;
    }

    public void Destory()
    {
        UIManager.ClearGroup(AnimGroup);
    }

}

}
