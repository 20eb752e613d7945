/*
 * Builds and shows the result panel for a multiplayer battle. SetData creates the panel under the
 * MultiController view's command transform if none exists, fills it from the server response and
 * leaves it inactive. Show then activates it and opens the window. The static inst is the shared
 * handle. OK plays a sound, runs OnClosed and closes the window. The window's closed delegate, and
 * OnDestroy too, clear the UI group and null inst, so the next SetData builds a new panel.
 */
using UnityEngine;
using System;
using System.Linq;
using Battle.Sound;

/// <summary>
/// バトル結果のフォルダ
/// </summary>
public class MultiMapBattleResult : MonoBehaviour
{
    /// <summary>
    /// The same name is passed to InstantiatePanel and to ClearGroup, so ClearGroup removes exactly
    /// the panels created here.
    /// </summary>
    public const string Group = "multi_battle_result";

    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/null_resoult_battle.prefab";

    /// <summary>
    /// Holds the one live panel. It is null before the first SetData and again after the window
    /// closes or the panel is destroyed.
    /// </summary>
    private static MultiMapBattleResult inst = null;

    public Action OnClosed = null;

    [SerializeField]
    private WindowBase winBase = null;

    [SerializeField]
    private UIEventListener okBtn = null;

    [SerializeField]
    private UITexture bossIcon = null;

    [SerializeField]
    private UILabel damegePoint = null;

    [SerializeField]
    private UILabel comboNum = null;

    [SerializeField]
    private UILabel comboPer = null;

    [SerializeField]
    private UILabel comboBounusDamage = null;

    [SerializeField]
    private UILabel totalPoint = null;

    [SerializeField]
    private UILabel addPoint = null;

    [SerializeField]
    private GameObject bossRootObject = null;

    [SerializeField]
    private GameObject bossComboRootObject = null;

    [SerializeField]
    private MultiResultItemView[] itemResultView = null;

    [SerializeField]
    private GameObject coveringInfoRoot = null;

    [SerializeField]
    private UILabel coveringInfoAdd = null;

    [SerializeField]
    private UILabel coveringInfoDamage = null;
    

    public static MultiMapBattleResult Inst
    {
        get { return inst; }
    }

    private void OnDestroy()
    {
        // Goes through OnClosedWindow so inst is cleared even when the object is destroyed without
        // its window closing.
        this.OnClosedWindow(null);
    }

    /// <summary>
    /// Returns without a panel when MultiController.Inst is null, because the panel is parented to
    /// its view's CommandTrans. Later calls reuse the existing instance and fill it again.
    /// </summary>
    public static void SetData(SSvMultiBoss boss_data, GameMultiBattleResultResponse response_data , long enemy_type)
    {
        if (MultiController.Inst == null)
        {
            return;
        }

        if (inst == null)
        {
            MultiMapBattleResult work = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group).GetComponent<MultiMapBattleResult>();
            inst = work;
        }

        inst.Init(boss_data, response_data, enemy_type);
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

        // The guard checks the static inst, not this object, so after OnClosedWindow has run this
        // call does nothing.
        winBase.Close(SECommonDef.NONE, true);
    }

    private void Init(SSvMultiBoss boss_data ,GameMultiBattleResultResponse response_data , long enemy_type)
    {
        this.SetDataInternal(boss_data, response_data, enemy_type);
        this.okBtn.onClick = this.OnClickOK;
        // Both the button handler and the closed delegate are assigned again on every SetData.
        // Assigning replaces the earlier handler instead of adding another.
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
            // The caller's callback runs before the close starts, while the panel and inst still
            // exist.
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
    private void SetDataInternal(SSvMultiBoss boss_data, GameMultiBattleResultResponse response_data, long enemy_type)
    {
        SSvMultiPointResult pointData = response_data.point_result;
        SSvBoxRewardPrize[] bonusData = response_data.reward_list;

        // enemy_type 4 to 7 becomes index 0 to 3. For example, 6 gives 2 (QUEST_RUBY) and shows
        // both boss roots, while 4, 5 and 7 hide them. Any other type leaves the roots as they are
        // in the prefab.
        if (enemy_type >= 4 && enemy_type <= 7)
        {
            const int MATERIAL_RUBY = 0;
            const int BOSS_RUBY = 1;
            const int QUEST_RUBY = 2;
            const int POINT_RUBU = 3;

            switch (enemy_type - 4)
            {
                case MATERIAL_RUBY:
                case POINT_RUBU:

                    this.bossRootObject.SetActive(false);
                    this.bossComboRootObject.SetActive(false);

                    break;

                case BOSS_RUBY:

                    this.bossRootObject.SetActive(false);
                    this.bossComboRootObject.SetActive(false);

                    break;

                case QUEST_RUBY:

                    this.bossRootObject.SetActive(true);
                    this.bossComboRootObject.SetActive(true);

                    break;
            }
        }

        damegePoint.text = response_data.boss_damage.ToString();
        comboNum.text = response_data.combo_cnt.ToString();
        // damage_bns is cut to an int. A positive value such as 25 shows as "（+25%）" along with
        // the bonus damage. Zero or a negative value hides the combo root, even after QUEST_RUBY
        // turned it on.
        int per = (int)response_data.damage_bns;
        if (per > 0)
        {
            comboPer.text = string.Format("（{0}{1}%）", getPrefix(per), per);

            int damage = response_data.bonus_dmg;
            comboBounusDamage.text = string.Format("{0}", damage);
        }
        else
        {
            this.bossComboRootObject.SetActive(false);
        }
        
        totalPoint.text = pointData.pt_my_after.ToString();
        // Only positive values get a plus sign. For example, 120 shows "+120", 0 shows "0", and -5
        // shows "-5" because ToString already adds the minus sign.
        addPoint.text = (pointData.pt_this > 0 ? "+" : string.Empty) +pointData.pt_this.ToString();

        // Fills and shows as many views as there are rewards and hides the rest. With 3 rewards
        // and 5 views, views 0 to 2 are shown and 3 to 4 are hidden. Rewards beyond the number of
        // views are not shown.
        int max = bonusData.Length;
        foreach (var bundle in this.itemResultView.Select((v, i) => new { view = v, index = i }))
        {  
            if (max > bundle.index)
            {
                bundle.view.Setup(bonusData[bundle.index]);
                bundle.view.gameObject.SetActive(true);
            }
            else
            {
                bundle.view.gameObject.SetActive(false);
            }
        }
        // The icon appears only for a positive img id. The parent object is turned on or off, not
        // the texture itself.
        if (boss_data != null && boss_data.img > 0)
        {
            if (this.bossIcon.transform.parent != null)
            {
                this.bossIcon.transform.parent.gameObject.SetActive(true);
            }

            TextureLoader.SetID(this.bossIcon, TextureUtil.Path.UNIT_ICON, boss_data.img, null, false);
        }
        else
        {
            if (this.bossIcon.transform.parent != null)
            {
                this.bossIcon.transform.parent.gameObject.SetActive(false);
            }
        }

        // The covering block is optional in the prefab. Zero or more shows the damage: 150 shows
        // "+" and "150", and 0 shows "0" with no prefix. A negative value hides the block.
        if (this.coveringInfoRoot != null)
        {
            this.coveringInfoRoot.SetActive(true);
            long covering_damage = response_data.assist_dmg;
            if (0 <= covering_damage)
            {
                this.coveringInfoDamage.text = covering_damage.ToString();
                this.coveringInfoAdd.text = getPrefix(covering_damage);
            }
            else
            {
                this.coveringInfoRoot.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns only a sign: "+" for positive values, "-" for negative values, and an empty string
    /// for zero.
    /// </summary>
    private string getPrefix(long point)
    {
        string attachStr = string.Empty;
        if (point > 0)
        {
            attachStr = "+";
        }
        else if (point < 0)
        {
            attachStr = "-";
        }
        return attachStr;
    }
}
