/*
 * Shows a window summarising the player's holdings: unit and parts capacity, crystals, gold,
 * fragments, job change sheets, energy pieces and support tickets. OpenWin instantiates the panel
 * under the userinfo_win group, fills every label once from UserInfo.Inst through SetValue, and
 * opens its WindowBase. Closing the window runs the caller's callback and then clears the group.
 * SetValue is private and runs only from OpenWin, so the labels hold the values read at open time.
 * When the singleton awakes, it wires the crystal order button to CpOrderWin.
 */
using System;
using UnityEngine;

/// <summary>
/// Instance comes from the singleton base, and it is what CloseWin checks before clearing the
/// group.
/// </summary>
public class UserInfoWin : SingletonBase<UserInfoWin>
{
    /// <summary>
    /// 表示名のグループ名
    /// </summary>
    private const string Group = "userinfo_win";
    /// <summary>
    /// Prefab instantiated by OpenWin; its root must carry UserInfoWin for the window to be filled
    /// and opened.
    /// </summary>
    private const string UserInfoWinPath = "Assets/Design/MenuUI/MenuFlow/UserInfo/Prefab/panel_player_info.prefab";


    /// <summary>
    /// WindowBase
    /// </summary>
    [SerializeField]
    WindowBase winBase;

    /// <summary>
    /// ユニットの数
    /// </summary>
    [SerializeField]
    private UILabel unit;

    /// <summary>
    /// インポートパーツの数
    /// </summary>
    [SerializeField]
    private UILabel parts;

    /// <summary>
    /// v限定パーツの数
    /// </summary>
    [SerializeField]
    private UILabel vparts;

    /// <summary>
    /// クリスタル数
    /// </summary>
    [SerializeField]
    private UILabel crystal;

    /// <summary>
    /// フリーのクリスタル数
    /// </summary>
    [SerializeField]
    private UILabel freeCrystal;

    /// <summary>
    /// クリスタル欠片の数
    /// </summary>
    [SerializeField]
    private UILabel crystal_fragment;

    /// <summary>
    /// お金数
    /// </summary>
    [SerializeField]
    private UILabel gold;

    /// <summary>
    /// フレンドコイン
    /// </summary>
    [SerializeField]
    private UILabel firendCoin;

    /// <summary>
    /// 合金の数
    /// </summary>
    [SerializeField]
    private UILabel enforce;

    /// <summary>
    /// SSユニット欠片の数
    /// </summary>
    [SerializeField]
    private UILabel ssChip;

    /// <summary>
    /// Sユニット欠片の数
    /// </summary>
    [SerializeField]
    private UILabel sChip;

    /// <summary>
    /// レイドユニット欠片の数
    /// </summary>
    [SerializeField]
    private UILabel raidChip;

    /// <summary>
    /// 東方ユニットかけら
    /// </summary>
    [SerializeField]
    private UILabel touhaChip;

    /// <summary>
    /// コラボコンプリート入手記念ユニットのかけら
    /// </summary>
    [SerializeField]
    private UILabel kourinChip;

    /// <summary>
    /// ジョブチェンジシート（全職のカケラ）
    /// </summary>
    [SerializeField]
    private UILabel lb_fragment_all;

    /// <summary>
    /// ジョブチェンジシート（アタッカー）
    /// </summary>
    [SerializeField]
    private UILabel lb_fragment_atacker;

    /// <summary>
    /// ジョブチェンジシート（タンク）
    /// </summary>
    [SerializeField]
    private UILabel lb_fragment_tank;

    /// <summary>
    /// ジョブチェンジシート（シューター）
    /// </summary>
    [SerializeField]
    private UILabel lb_fragment_shooter;

    /// <summary>
    /// ジョブチェンジシート（ファイター）
    /// </summary>
    [SerializeField]
    private UILabel lb_fragment_fighter;

    /// <summary>
    /// ジョブチェンジシート（ブラスター）
    /// </summary>
    [SerializeField]
    private UILabel lb_fragment_blaster;
    /// <summary>
    /// Xoharburgのかけら・α
    /// </summary>
    [SerializeField]
    private UILabel materialAlpha;

    /// <summary>
    /// ガーゲットのかけら・β
    /// </summary>
    [SerializeField]
    private UILabel materialBeta;

    /// <summary>
    /// デルタ・ヤークトのかけら・γ
    /// </summary>
    [SerializeField]
    private UILabel materialGamma;

    /// <summary>
    /// フェニックス・リンドブルムのかけら・δ
    /// </summary>
    [SerializeField]
    private UILabel materialDelta;
    /// <summary>
    /// S紅エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel sEnergyRed;
    /// <summary>
    /// M紅エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel mEnergyRed;
    /// <summary>
    /// L紅エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel lEnergyRed;
    /// <summary>
    /// S藍エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel sEnergyBlue;
    /// <summary>
    /// M藍エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel mEnergyBlue;
    /// <summary>
    /// L藍エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel lEnergyBlue;
    /// <summary>
    /// S金エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel sEnergyYellow;
    /// <summary>
    /// M金エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel mEnergyYellow;
    /// <summary>
    /// L金エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel lEnergyYellow;
    /// <summary>
    /// S碧エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel sEnergyPurple;
    /// <summary>
    /// M碧エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel mEnergyPurple;
    /// <summary>
    /// L碧エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel lEnergyPurple;
    /// <summary>
    /// S蒼エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel sEnergyGray;
    /// <summary>
    /// M蒼エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel mEnergyGray;
    /// <summary>
    /// L蒼エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel lEnergyGray;
    /// <summary>
    /// S桃エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel sEnergyPink;
    /// <summary>
    /// M桃エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel mEnergyPink;
    /// <summary>
    /// L桃エネルギーかけら
    /// </summary>
    [SerializeField]
    private UILabel lEnergyPink;
    /// <summary>
    /// Button wired in OnSingletonAwake to open the crystal order window.
    /// </summary>
    [SerializeField]
    private UIEventListener cpOrderBtn;
    /// <summary>
    /// This label and the ones below show support ticket counts, each filled from GetItemCount in
    /// SetValue.
    /// </summary>
    [SerializeField]
    private UILabel pDiamond;
    [SerializeField]
    private UILabel pSapphire;
    /// <summary>
    /// Emerald labels are split by rank, from SSR down to C, and each reads its own
    /// SUPPORT_TICKET_S item type.
    /// </summary>
    [SerializeField]
    private UILabel pEmeraldSSR;
    [SerializeField]
    private UILabel pEmeraldSR;
    [SerializeField]
    private UILabel pEmeraldR;
    [SerializeField]
    private UILabel pEmeraldUC;
    [SerializeField]
    private UILabel pEmeraldC;


    /// <summary>
    /// Runs when the singleton awakes; the assignment replaces any handler already set in onClick.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        cpOrderBtn.onClick = OpenCpOrderWin;
    }
    protected override void OnSingletonDestroy()
    {
    }

    /// <summary>
    /// 表示名ウィンドウ表示
    /// </summary>
    public static void OpenWin(Action delegate_on_close = null)
    {
        // Every call instantiates a new panel into the group; nothing here checks for a window
        // that is already open.
        var userinfowin_obj = UIManager.InstantiatePanel(UserInfoWinPath, Group);
        // Looks only on the panel root; a UserInfoWin on a child object would not be found.
        var user_info_win = userinfowin_obj.GetComponent<UserInfoWin>();

        // If the prefab lacks UserInfoWin, the panel is still instantiated but is never filled or
        // opened.
        if (user_info_win != null)
        {
            // Filled before winBase.Open so the labels already hold values when the window
            // appears.
            user_info_win.SetValue();

            // The delegate receives the closing window as self, which it ignores.
            user_info_win.winBase.ClosedDelegate = (self) =>
            {
                if (delegate_on_close != null)
                {
                    // The caller's callback runs before the group is cleared, so it executes while
                    // the panel still exists.
                    delegate_on_close();
                }

                // Clearing the group is what removes the panel after the window closes.
                UIManager.ClearGroup(Group);
                return;
            };

            // Opened only after the close handler is in place, so any close from this point on
            // reaches it.
            user_info_win.winBase.Open(SECommonDef.WINDOW_OPEN, true);
        }
    }

    /// <summary>
    /// 表示名ウィンドウ非表示
    /// </summary>
    public static void CloseWin()
    {
        // Does nothing when Instance is null.
        if (Instance != null)
        {
            // Unlike the close handler set in OpenWin, this path does not call delegate_on_close
            // itself.
            UIManager.ClearGroup(Group);
        }
    }

    /// <summary>
    /// ユーザー情報セット
    /// </summary>
    private void SetValue()
    {
        // Capacity pairs render as count/max; for example, CardNum 120 and CardMax 200 give
        // "120/200".
        unit.text = string.Format("{0}/{1}", UserInfo.Inst.CardNum, UserInfo.Inst.CardMax);
        // Parts and V-limited parts use the same count/max format.
        parts.text = string.Format("{0}/{1}", UserInfo.Inst.PartsNum, UserInfo.Inst.PartsMax);
        vparts.text = string.Format("{0}/{1}", UserInfo.Inst.VPartsNum, UserInfo.Inst.VPartsMax);

        // CpAccounting and CPFree fill separate labels as plain numbers.
        crystal.text = UserInfo.Inst.CpAccounting.ToString();
        freeCrystal.text = UserInfo.Inst.CPFree.ToString();
        // The denominator is fixed at 10 in the format string, so a fragment count of 7 shows as
        // "7/10".
        crystal_fragment.text = string.Format("{0}/10", UserInfo.Inst.CPFragment.ToString());

        gold.text = UserInfo.Inst.Gold.ToString();
        // The friend coin label shows UserInfo.Inst.Dp.
        firendCoin.text = UserInfo.Inst.Dp.ToString();

        // The alloy label, enforce, shows MaterialRemodel.
        enforce.text = UserInfo.Inst.MaterialRemodel.ToString();
        // Unit chip counts come from dedicated UserInfo properties, not from GetItemCount.
        ssChip.text = UserInfo.Inst.SSChip.ToString();
        sChip.text = UserInfo.Inst.SChip.ToString();
        raidChip.text = UserInfo.Inst.RaidChip.ToString();
        touhaChip.text = UserInfo.Inst.TouhaChip.ToString();
        kourinChip.text = UserInfo.Inst.KourinChip.ToString();

        //ジョブチェンジシート用（all:分割数、各カテゴリ：必要数）
        lb_fragment_all.text = string.Format("{0}/{1}", UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.JOB_ALL_PIECE)
                                                        , DataContext.GetItemConvertBaseData((int)ItemMaster.ITEM_TYPE.JOB_ALL_PIECE, false).num );
        // Each job sheet label shows the owned count over the num field of that type's conversion
        // base data; for example, 3 held and num 5 give "3/5". The false argument is passed
        // unchanged for every type.
        lb_fragment_atacker.text = string.Format("{0}/{1}", UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.JOB_ATTACKER_PIECE)
                                                          , DataContext.GetItemConvertBaseData((int)ItemMaster.ITEM_TYPE.JOB_ATTACKER_PIECE, false).num);
        lb_fragment_tank.text = string.Format("{0}/{1}", UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.JOB_TANK_PIECE)
                                                       , DataContext.GetItemConvertBaseData((int)ItemMaster.ITEM_TYPE.JOB_TANK_PIECE, false).num);
        lb_fragment_shooter.text = string.Format("{0}/{1}", UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.JOB_SHOOTER_PIECE)
                                                          , DataContext.GetItemConvertBaseData((int)ItemMaster.ITEM_TYPE.JOB_SHOOTER_PIECE, false).num);
        lb_fragment_fighter.text = string.Format("{0}/{1}", UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.JOB_FIGHTER_PIECE)
                                                          , DataContext.GetItemConvertBaseData((int)ItemMaster.ITEM_TYPE.JOB_FIGHTER_PIECE, false).num);
        // The blaster label reads JOB_BRASTER_PIECE, spelled as the enum member is.
        lb_fragment_blaster.text = string.Format("{0}/{1}", UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.JOB_BRASTER_PIECE)
                                                          , DataContext.GetItemConvertBaseData((int)ItemMaster.ITEM_TYPE.JOB_BRASTER_PIECE, false).num);
        // The four named unit materials come from properties; the labels are assigned in alpha,
        // beta, delta, gamma order, which does not change what they show.
        materialAlpha.text = UserInfo.Inst.MaterialAlpha.ToString();
        materialBeta.text = UserInfo.Inst.MaterialBeta.ToString();
        materialDelta.text = UserInfo.Inst.MaterialDelta.ToString();
        materialGamma.text = UserInfo.Inst.MaterialGamma.ToString();
        // Energy pieces come in six colours and three sizes, giving eighteen labels, each filled
        // from GetItemCount with its own ITEM_TYPE and converted with ToString.
        sEnergyRed.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_RED_S).ToString();
        mEnergyRed.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_RED_M).ToString();
        lEnergyRed.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_RED_L).ToString();
        sEnergyBlue.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_BLUE_S).ToString();
        mEnergyBlue.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_BLUE_M).ToString();
        lEnergyBlue.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_BLUE_L).ToString();
        sEnergyYellow.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_YELLOW_S).ToString();
        mEnergyYellow.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_YELLOW_M).ToString();
        lEnergyYellow.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_YELLOW_L).ToString();
        sEnergyPurple.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_PURPLE_S).ToString();
        mEnergyPurple.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_PURPLE_M).ToString();
        lEnergyPurple.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_PURPLE_L).ToString();
        sEnergyGray.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_GRAY_S).ToString();
        mEnergyGray.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_GRAY_M).ToString();
        lEnergyGray.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_GRAY_L).ToString();
        sEnergyPink.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_PINK_S).ToString();
        mEnergyPink.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_PINK_M).ToString();
        lEnergyPink.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.ENERGY_PINK_L).ToString();
        // Support tickets follow the same GetItemCount pattern: diamond, sapphire, then five S
        // ticket ranks.
        pDiamond.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.SUPPORT_TICKET_DIAMOND).ToString();
        pSapphire.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.SUPPORT_TICKET_SAPPHIRE).ToString();
        pEmeraldSSR.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.SUPPORT_TICKET_S_SSR).ToString();
        pEmeraldSR.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.SUPPORT_TICKET_S_SR).ToString();
        pEmeraldR.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.SUPPORT_TICKET_S_R).ToString();
        pEmeraldUC.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.SUPPORT_TICKET_S_UC).ToString();
        // No label is hidden for a zero count; an integer zero is written as "0".
        pEmeraldC.text = UserInfo.Inst.GetItemCount((int)ItemMaster.ITEM_TYPE.SUPPORT_TICKET_S_C).ToString();
    }

    /// <summary>
    /// Click handler for cpOrderBtn; it ignores the clicked GameObject and opens the window through
    /// CpOrderWin.Open.
    /// </summary>
    private void OpenCpOrderWin(GameObject obj)
    {
        CpOrderWin.Open();
    }
}
