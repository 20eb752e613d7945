/*
 * Shows a single command panel beside a multiplayer battle on the map, filled with that battle's
 * situation data, with a sortie button and an outside-touch close. Both Show overloads reuse or
 * create the static instance and call Init. Init stores the close callback, raises a captain's
 * draw order when one is given, places the panel, fills the labels and opens the WindowBase.
 * Pressing sortie sets sortie to true and closes the window. The close delegate restores the draw
 * order and clears the group, and OnDestroy then clears inst and passes sortie to OnClosed. For
 * combo battles, a coroutine counts down to the combo end time on the panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// マルチ 出撃コマンド
/// </summary>
/*!
 * @class   MultiSortieCommand
 * @brief   マルチ 出撃コマンド
 */
public class MultiSortieCommand : MonoBehaviour
{
    /** プレハブパス */
    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/multi_sortie_command.prefab";
    /** ウインドウグループ */
    public const string Group = "multi_sortie_command";

    private static MultiSortieCommand inst;
    /// <summary>
    /// Null whenever no panel exists; OnDestroy resets it.
    /// </summary>
    public static MultiSortieCommand Inst { get { return inst; } }

    public System.Action<bool> OnClosed;

	[SerializeField] private WindowBase winBase;

	[SerializeField] private UIEventListener sortieBtn;						///< 攻略開始
	[SerializeField] private UILabel title;									///< 対決項目名
	[SerializeField] private UITexture iconTex;								///< アイコン
	[SerializeField] private UILabel waveNum;								///< 全ウェーブ数
	[SerializeField] private UILabel hpInfo;								///< HP情報
	[SerializeField] private UILabel atkCoreRule;							///< 積極攻撃条件
	[SerializeField] private UILabel deadCoreRule;							///< 死亡条件
	[SerializeField] private UILabel redCoreNum;							///< 赤コア数
	[SerializeField] private UILabel blueCoreNum;							///< 青コア数
	[SerializeField] private UILabel yellowCoreNum;							///< 黄コア数
	[SerializeField] private UILabel rainbowCoreNum;						///< 虹コア数
	[SerializeField] private UIProgressBar hpBar;							///< HPバー
	[SerializeField] private UnityEngine.GameObject[] rewardIcons;			///< 報酬開封数アイコン
	[SerializeField] private UnityEngine.GameObject comboNode;				///< コンボ情報のノード
	[SerializeField] private UILabel comboNumLabel;							///< コンボ数
	[SerializeField] private UILabel comboBonusLabel;						///< ダメージボーナス値
	[SerializeField] private UILabel comboTimeLabel;						///< 終了までの時間
	[SerializeField] private UILabel LabelCostMP = null;					///< コスト
	[SerializeField] private UIEventListener closeTouchCollider = null;		///< 画面外タッチ押下判定

	private Vector3 pos;
	private Vector2 chipPos;
	private bool sortie;

    //===================================================================================
    //
    //	MonoBehaviour
    //
    //===================================================================================
	private void Awake()
	{
	}

	private void Start()
	{
	}

    private void Update()
    {
        if (inst == null)
        {
            return;
        }

        UpdateUIPos();
    }

    private void OnDestroy()
    {
        // The callback runs on destruction rather than on window close, so it receives sortie as
        // set by the last Init and button press.
        inst = null;

        if (OnClosed != null)
        {
            OnClosed(sortie);
        }
    }

    //===================================================================================
    //
    //	ユーティリティ
    //
    //===================================================================================
    /**
     * @brief   コマンドを表示する（マップ）
     * @param[in] pos         コマンドを表示する場所
     * @param[in] st          対決状況データ
     * @param[in] OnClosed    コマンドを閉じた時に呼ばれるコールバック関数
     */
    public static void Show(Vector3 pos, SSvMultiBattleSituation st, System.Action<bool> OnClosed = null)
    {
        if (MultiController.Inst == null)
        {
            return;
        }

        if (inst == null)
        {
	        // A panel that is already showing is reused, so calling Show again re-runs Init and
	        // replaces its OnClosed.
	        GameObject obj = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group);
	        inst = obj.GetComponent<MultiSortieCommand>();
		}

        inst.Init(pos, st, OnClosed);
    }

    /**
     * @brief   コマンドを表示する（戦略）
     * @param[in] fieldCap    戦略マップ上のキャプテン
     * @param[in] st          対決状況データ
     * @param[in] OnClosed    コマンドを閉じた時に呼ばれるコールバック関数
     */
    public static void Show(FieldMapCaptain fieldCap, SSvMultiBattleSituation st, System.Action<bool> OnClosed = null)
    {
        if (MultiController.Inst == null)
        {
            return;
        }

        if (inst == null)
        {
	        GameObject obj = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group);
	        inst = obj.GetComponent<MultiSortieCommand>();
		}

        // This overload uses the captain's current position and also passes the captain, so Init
        // can change that captain's draw order.
        inst.Init(fieldCap.CurrentPos, st, OnClosed, fieldCap);
    }

    /**
     * @brief   ウインドウを閉じる
     */
    public void CloseWindow()
    {
        // Guards against calls after the instance has been destroyed and inst cleared.
        if (inst == null)
        {
            return;
        }

        winBase.Close(SECommonDef.NONE, true);
    }

    /**
     * @bref    初期化
     * @param[in] pos         コマンドを表示する場所
     * @param[in] st          対決状況データ
     * @param[in] OnClosed    コマンドを閉じた時に呼ばれるコールバック関数
     * @param[in] cap         戦略マップ上のキャプテン
     */
    private void Init(Vector3 pos, SSvMultiBattleSituation st, System.Action<bool> OnClosed = null, FieldMapCaptain cap = null)
    {
        this.OnClosed = OnClosed;

        // Stored so that OnClosedWindow can reset the draw order at the same chip after the window
        // closes.
        chipPos = FieldMapChip.WorldPosToChipPos(pos);

        if (cap != null)
        {
            // 戦略マップの場合はキャプテンの描画順を変更する
            FieldMapManager.Inst.OrderManager.UpdateDispOrder((int)chipPos.x, (int)chipPos.y, true, cap);
        }

        this.pos = pos;
        // The panel sits 32 units below the given position.
        this.pos.y -= 32;
        // Reset on each Init so a reused panel reports false unless sortie is pressed again.
        this.sortie = false;

        UpdateUIPos();

        SetData(st);

		sortieBtn.onClick	= this.OnClickSortie;
        winBase.ClosedDelegate = OnClosedWindow;
        // The outside-touch close handler is attached only once the window has opened.
        winBase.OpenedDelegate = (w) => { closeTouchCollider.onClick = (go) => { winBase.Close(); }; };
        winBase.Open(SECommonDef.NONE, true);
		SeManager.PlaySE(Battle.Sound.SEBattleDef.DISPLAY_CONTAINER, false );
    }

    /**
     * @brief   出撃ボタン押下
     * @param[in] btnSefl 出撃ボタンGameObject（使用しない）
     */
    private void OnClickSortie(GameObject btnSefl)
    {
        this.sortie = true;
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

        this.CloseWindow();
    }

    /**
     * @brief   ウインドウが閉じられた時のコールバック関数
     * @param[in] w ウインドウのWindowBase
     */
    private void OnClosedWindow(WindowBase w)
    {
        // キャプテンの描画順を元に戻す
        FieldMapManager.Inst.OrderManager.UpdateDispOrder((int)chipPos.x, (int)chipPos.y, true, null);

        UIManager.ClearGroup(Group);
    }

    /**
     * @brief UIの位置更新
     */
    private void UpdateUIPos()
    {
        this.transform.position = FieldMapChip.FieldPosToNguiPos(this.pos);
    }

    /**
     * @brief UIの情報更新
     */
    private void SetData(SSvMultiBattleSituation st)
    {
        title.text = st.name;
        waveNum.text = string.Format(Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_WAVE"), st.wave_max);
        atkCoreRule.text = Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_CORE_DROP_NORMAL_TITLE") + ((st.core_drop_atk == 1) ? Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_EXIST") : Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_NOT_EXIST"));
        deadCoreRule.text = Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_CORE_DROP_KILL_TITLE") + ((st.core_drop_death == 1) ? Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_EXIST") : Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_NOT_EXIST"));

        // ボス戦か魔獣戦ならHP表示
        if (st.enemy_type == 5 || st.enemy_type == 6)
        {
            hpInfo.gameObject.SetActive(true);
            hpInfo.text = string.Format("HP: {0}/{1}", st.boss_hp, st.boss_hp_max);
            hpBar.gameObject.SetActive(true);
            // The bar shows the remaining fraction of HP, so 300 of 1200 gives 0.25; the HP row
            // and bar appear only for enemy types 5 and 6.
            hpBar.value = (float)st.boss_hp / (float)st.boss_hp_max;
        }
        else
        {
            hpInfo.gameObject.SetActive(false);
            hpBar.gameObject.SetActive(false);
        }
        redCoreNum.text = st.red_core.ToString();
        blueCoreNum.text = st.blue_core.ToString();
        yellowCoreNum.text = st.yellow_core.ToString();
        rainbowCoreNum.text = st.rainbow_core.ToString();
        if (LabelCostMP != null)
        {
	        LabelCostMP.text		= st.stamina.ToString();
        }

        // アイコン読み込み
        TextureLoader.SetID(iconTex, TextureUtil.Path.UNIT_ICON, st.leader_icon_id);

        // 報酬開封数アイコンON/OFF
        for (int i = 0; i < rewardIcons.Length; ++i)
        {
            // Icon i is shown only while i is below box_num, so box_num 2 lights the first two
            // icons and 0 hides them all.
            rewardIcons[i].SetActive(i < st.box_num);
        }

        // コンボ情報
        if (st.enemy_type == 6)
        {
            // The combo block applies only to enemy type 6 and stays hidden when the combo count
            // is zero or below.
            if (st.combo_cnt <= 0)
            {
                // 誰もコンボしていないなら非表示
                comboNode.SetActive(false);
            }
            else
            {
                comboNode.SetActive(true);
                comboNumLabel.text = st.combo_cnt.ToString();
                if (st.damage_bns > 0)
                {
                    // The bonus is truncated to a whole percent, and values that are not positive
                    // show +0%.
                    comboBonusLabel.text = string.Format("+{0}%", (int)st.damage_bns);
                }
                else
                {
                    comboBonusLabel.text = "+0%";
                }
                // Started by name, with the situation passed so the coroutine can read
                // combo_end_tm.
                StartCoroutine("UpdateComboTime", st);
            }
        }
        else
        {
            comboNode.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the remaining combo time every half second until it is no longer positive, then
    /// shows zero for one second and hides the combo block. If the end time has already passed, the
    /// loop is skipped and the coroutine goes straight to showing zero.
    /// </summary>
    private IEnumerator UpdateComboTime(SSvMultiBattleSituation st)
    {
        long startTime = TimeManager.CurrentTime;
        long endTime = st.combo_end_tm;
        long remainTime = endTime - startTime;
        comboTimeLabel.text = Localization.Get("DOMINATION_VS_ATACK_SETTING_INFO_NEXT") + TimeUtil.Time2String(remainTime, TimeUtil.TIME_TYPE.MMSS);
        while (remainTime > 0)
        {
            // Recomputed from the current time on each pass rather than counted down, so the label
            // follows the clock even when frames are delayed.
            remainTime = endTime - TimeManager.CurrentTime;
            comboTimeLabel.text = Localization.Get("DOMINATION_VS_ATACK_SETTING_INFO_NEXT") + TimeUtil.Time2String(remainTime, TimeUtil.TIME_TYPE.MMSS);
            yield return new WaitForSeconds(0.5f);
        }
        comboTimeLabel.text = TimeUtil.Time2String(0, TimeUtil.TIME_TYPE.MMSS);
        yield return new WaitForSeconds(1.0f);
        comboNode.SetActive(false);
    }

}
