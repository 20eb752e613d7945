/*
 * Shows the result panel for a multiplayer boss fight. It has the same lifecycle as the battle
 * result panel: it is created inactive, Show opens it, and a static inst is cleared on close or
 * destroy. SetDataInternal stores the data, clears the number labels, fills the reward views and
 * boss icon, and queues StartEffect in m_func. Update runs m_func only while the object is active,
 * so the SetNumber coroutine starts after Show. SetNumber counts the damage up over about thirty
 * frames, then reveals the other figures one by one with short delays and scale tweens.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Battle.Sound;

/// <summary>
/// バトル結果のフォルダ
/// </summary>
public class MultiMapBossBattleResult : MonoBehaviour
{
    public const string Group = "multi_boss_battle_result";

    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/null_resoult_boss.prefab";

    private static MultiMapBossBattleResult inst = null;

    public Action OnClosed = null;

    [SerializeField]
    private WindowBase winBase = null;

    [SerializeField]
    private UIEventListener okBtn = null;

    [SerializeField]
    private UITexture bossIcon = null;

    [SerializeField]
    private UILabel damagePoint = null;

    [SerializeField]
    private UILabel totalBattleNum = null;

    [SerializeField]
    private UILabel maxBattleDamegePoint = null;

    [SerializeField]
    private UILabel totalPoint = null;

    [SerializeField]
    private UILabel addPoint = null;

    [SerializeField]
    private TweenScale totalScaleTween = null;
    [SerializeField]
    private TweenScale battleNumScaleTween = null;
    [SerializeField]
    private TweenScale damegeScaleTween = null;

    [SerializeField]
    private MultiResultItemView[] itemResultView = null;

    /// <summary>
    /// Stored so the coroutine, which starts frames after SetData, reads the data that was passed
    /// in.
    /// </summary>
    private SSvMultiBoss boss_data;
    private SSvMultiBossResult boss_result_data;

    /// <summary>
    /// A one-shot action run by Update. StartEffect clears it, so each SetData starts the coroutine
    /// only once.
    /// </summary>
    private Action m_func = null;

    [SerializeField]
    private UILabel totalRecoverNum = null;

    [SerializeField]
    private TweenScale totalRecoverNumScaleTween = null;

    [SerializeField]
    private UILabel maxRecoverDamage = null;

    [SerializeField]
    private TweenScale maxRecoverDamageScaleTween = null;

    public static MultiMapBossBattleResult Inst
    {
        get { return inst; }
    }

    private void Update()
    {
        if (m_func != null)
        {
            m_func();
        }
    }

    private void OnDestroy()
    {
        this.OnClosedWindow(null);
    }

    /// <summary>
    /// Reuses an existing instance. Calling again before Show replaces the data and queues
    /// StartEffect again.
    /// </summary>
    public static void SetData(SSvMultiBoss boss_data , SSvMultiBossResult boss_result_data)
    {
        if (inst == null)
        {
            MultiMapBossBattleResult work = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group).GetComponent<MultiMapBossBattleResult>();
            inst = work;
        }

        inst.Init(boss_data ,boss_result_data);
    }

    public static void Show(Action OnClosed = null)
    {
        if (inst == null)
        {
            return;
        }

        inst.ShowInternal(OnClosed);
    }

    public void CloseWindow()
    {
        if (inst == null)
        {
            return;
        }

        winBase.Close(SECommonDef.NONE, true);
    }

    private void Init(SSvMultiBoss boss , SSvMultiBossResult boss_result)
    {
        this.SetDataInternal(boss , boss_result);
        this.okBtn.onClick = this.OnClickOK;
        this.winBase.ClosedDelegate = new Action<WindowBase>(this.OnClosedWindow);

        //最後に必ずOFFにする
        this.gameObject.SetActive(false);
    }

    private void ShowInternal(Action OnClosed)
    {
        //ここでONにする
        this.gameObject.SetActive(true);
        this.OnClosed = OnClosed;
        this.winBase.Open(SECommonDef.NONE, true);
        SeManager.PlaySE(SEBattleDef.DISPLAY_CONTAINER, false);
    }

    /// <summary>
    /// OKボタンが押された際に呼ばれる関数
    /// </summary>
    private void OnClickOK(GameObject btnSefl)
    {
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        if (this.OnClosed != null)
        {
            this.OnClosed();
        }
        this.CloseWindow();
    }

    /// <summary>
    /// ウィンドウが閉じた際に呼ばれる関数
    /// </summary>
    private void OnClosedWindow(WindowBase w)
    {
        UIManager.ClearGroup(Group);
        inst = null;
    }

    /// <summary>
    /// 内部処理として使用するSetData
    /// </summary>
    private void SetDataInternal(SSvMultiBoss boss , SSvMultiBossResult boss_result)
    {
        this.boss_data = boss;
        this.boss_result_data = boss_result;

        // The labels start empty so no stale value shows before the count-up writes them.
        damagePoint.text = string.Empty;
        totalBattleNum.text = string.Empty;
        maxBattleDamegePoint.text = string.Empty;

        int num = 0;
        // A null reward_list counts as zero rewards, which hides every item view.
        if (boss_result.reward_list != null)
        {
            num = boss_result.reward_list.Length;
        }

        foreach (var bundle in this.itemResultView.Select((v, i) => new { view = v, index = i }))
        {
            if (num > bundle.index)
            {
                bundle.view.Setup(boss_result.reward_list[bundle.index]);
                bundle.view.gameObject.SetActive(true);
            }
            else
            {
                bundle.view.gameObject.SetActive(false);
            }
        }
        if (this.boss_data != null && this.boss_data.img > 0)
        {
            if (this.bossIcon.transform.parent != null)
            {
                this.bossIcon.transform.parent.gameObject.SetActive(true);
            }

            TextureLoader.SetID(this.bossIcon, TextureUtil.Path.UNIT_ICON, this.boss_data.img , null , false);
        }
        else
        {
            if (this.bossIcon.transform.parent != null)
            {
                this.bossIcon.transform.parent.gameObject.SetActive(false);
            }
        }

        // Starting here instead of directly delays the coroutine until Update runs, and Update
        // runs only after Show activates the object.
        this.m_func = this.StartEffect;
    }

    //エフェクトの開始処理
    private void StartEffect()
    {
        // Started by name, so it can also be stopped by name with StopCoroutine("SetNumber").
        this.StartCoroutine("SetNumber");

        m_func = null;
    }

    private IEnumerator SetNumber()
    {
        SSvMultiBossResult boss_result = boss_result_data;

        // Step per frame. For example, damage_total 9000 gives 300 per frame and reaches the total
        // in 30 frames. A total under 30 divides to 0 and is raised to 1 so the loop still ends.
        long div = boss_result.damage_total / 30;
        if (div < 1) div = 1;
        long total_damage = 0;
        if (total_damage < 0) total_damage = 0;
        this.damagePoint.text = total_damage.ToString();
        yield return new WaitForEndOfFrame();

        while (true)
        {
            total_damage += div;
            this.damagePoint.text = total_damage.ToString();
            
            // The last step can overshoot. For example, 9001 with a step of 300 reaches 9300 on
            // step 31, so the label is set back to the exact total.
            if (total_damage >= boss_result.damage_total)
            {
                this.damagePoint.text = boss_result.damage_total.ToString();
                break;
            }

            yield return new WaitForEndOfFrame();
        }

        this.damagePoint.text = boss_result.damage_total.ToString();

        // After a 0.4 s pause the attack count appears, after another 0.2 s the highest single
        // hit, and after another 0.2 s the assist figures.
        yield return new WaitForSeconds(0.4f);
        this.totalBattleNum.text = boss_result.attack_count.ToString();
        this.battleNumScaleTween.PlayForward();

        yield return new WaitForSeconds(0.2f);
        this.maxBattleDamegePoint.text = boss_result.damage_one_max.ToString();
        this.damegeScaleTween.PlayForward();

        yield return new WaitForSeconds(0.2f);

        string recover_num = boss_result.assist_count.ToString();
        string recover_damage = boss_result.assist_damage.ToString();

        // A negative assist_count shows dash placeholders. It also skips the 0.2 s pause, so both
        // assist labels appear together.
        if (boss_result.assist_count < 0)
        {
            recover_num = "-";
            recover_damage = "--------";
        }

        // The assist labels and tweens are optional in the prefab. A null field skips that step.
        if (totalRecoverNum != null)
        {
            totalRecoverNum.text = recover_num;

            if (totalRecoverNumScaleTween != null)
            {
                totalRecoverNumScaleTween.PlayForward();
            }
        }

        if (boss_result.assist_count >= 0)
        {
            yield return new WaitForSeconds(0.2f);
        }

        if (maxRecoverDamage != null)
        {
            maxRecoverDamage.text = recover_damage.ToString();

            if (maxRecoverDamageScaleTween != null)
            {
                maxRecoverDamageScaleTween.PlayForward();
            }
        }
        
    }

}
