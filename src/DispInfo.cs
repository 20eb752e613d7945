/*
 * Holds inspector-set flags that decide whether one configurable item is shown for a given screen
 * mode and kind of card. IsEnable is the entry point: it requires the master enable flag, then
 * asks IsDispMode, which maps each DispMode to one disp* field, and the instance IsShowTarget,
 * which walks the bits of a ShowTarget value and succeeds on the first bit whose is* field is set.
 * The static IsShowTarget stands apart and maps a single ShowTarget to an integer type code.
 */
using System;
using UnityEngine;

[Serializable]
public class DispInfo
{
    /// <summary>表示モード</summary>
    public enum DispMode
    {
        /// <summary>
        /// IsDispMode reads exactly one disp* field for each of these nine modes; a value outside
        /// them returns false.
        /// </summary>
        POSSESSION_LIST,
        NORMAL_FORMATION,

        VS_FORMATION,
        NORMAL_HELPER,
        VS_HELPER,
        FRIEND,
        FAVOLITE,
        PILOT_UNIT,
        MAINBATTLE_UNIT,
    }
    
    /// <summary>表示対象</summary>
    public enum ShowTarget
    {
        /// <summary>
        /// Each value is a single bit (UNIT 1, SHIP 2, SUPPORT 4, PILOT 8, REINFORCE 16), so
        /// targets can be combined with | and split again in the instance IsShowTarget.
        /// </summary>
        UNIT      = 1 << 0,
        SHIP      = 1 << 1,
        SUPPORT   = 1 << 2,
        PILOT     = 1 << 3,
        REINFORCE = 1 << 4,
        // the synthesis materials' list (BATTLE | LEVEL): the battle units and the level-up cards
        BATTLE    = UNIT,
        LEVEL     = REINFORCE,
        EVO_UNIT  = 1 << 7,
        /// <summary>
        /// ALL is 15 and covers only the four bits that have an is* flag; REINFORCE and EVO_UNIT
        /// lie outside it.
        /// </summary>
        ALL       = 1 << 0 | 1 << 1 | 1 << 2 | 1 << 3,
    }

    /// <summary>
    /// Master switch: IsEnable short-circuits on it, so when it is false no mode or target flag is
    /// read.
    /// </summary>
    [Tooltip("有効にする場合、チェック")]
    public bool enable;                     // 有効にするか

    [Tooltip("所持一覧で表示する場合、チェック")]
    public bool dispPossessionList;         // 所持一覧で表示するか

    [Tooltip("ノーマル編成で有効にする場合、チェック")]
    public bool dispNormalFormation;        // ノーマル編成で有効にするか

    [Tooltip("VS関連編成で表示する場合、チェック")]
    public bool dispVsFormation;            // VS関連編成で有効にするか

    [Tooltip("ノーマルヘルパーで有効にする場合、チェック")]
    public bool dispNormalHelper;           // ノーマルヘルパーで有効にするか

    [Tooltip("VSヘルパーで表示する場合、チェック")]
    public bool dispVsHelper;               // VSヘルパーで有効にするか

    [Tooltip("フレンド関連で表示する場合、チェック")]
    public bool dispFriend;                 // フレンド関連で有効にするか

    [Tooltip("お気に入り関連で表示する場合、チェック")]
    public bool dispFavorite;               //　お気に入り関連で有効にするか

    [Tooltip("バトルユニットで表示する場合、チェック")]
    public bool dispPilotUnit;              // バトルユニットで有効にするか

    [Tooltip("メインバトルユニットで有効にする場合、チェック")]
    public bool dispMainBattleUnit;         // メインバトルユニットで有効にするか

    /// <summary>
    /// The four is* flags back the UNIT, SUPPORT, SHIP and PILOT cases of the instance
    /// IsShowTarget; REINFORCE and EVO_UNIT have no flag and never match there.
    /// </summary>
    [Tooltip("ユニットで表示する場合、チェック")]
    public bool isUnit;                     // ユニットは表示するか

    [Tooltip("サポートで表示する場合、チェック")]
    public bool isSupport;                  // サポートユニットは表示するか

    [Tooltip("戦艦で表示する場合、チェック")]
    public bool isShip;                     // 戦艦は表示するか

    [Tooltip("パイロットで表示する場合、チェック")]
    public bool isPilot;                    // パイロットを表示するか

    /// <summary>
    /// 表示するかを判定する関数
    /// </summary>
    /// <param name="dispMode">表示モード</param>
    /// <param name="showTarget">表示対象</param>
    /// <returns></returns>
    public bool IsEnable(DispInfo.DispMode dispMode, DispInfo.ShowTarget showTarget)
    {
        return this.enable && this.IsDispMode(dispMode) && this.IsShowTarget(showTarget);
    }

    /// <summary>
    /// 指定された表示モードがこのダイアログの表示モードと一致するかを判定する関数
    /// </summary>
    /// <param name="dispMode"></param>
    /// <returns></returns>
    private bool IsDispMode(DispInfo.DispMode dispMode)
    {
        switch (dispMode)
        {
            case DispInfo.DispMode.POSSESSION_LIST:
                return this.dispPossessionList;

            case DispInfo.DispMode.NORMAL_HELPER:
                return this.dispNormalHelper;

            case DispInfo.DispMode.VS_HELPER:
                return this.dispVsHelper;

            case DispInfo.DispMode.FRIEND:
                return this.dispFriend;

            case DispInfo.DispMode.NORMAL_FORMATION:
                return this.dispNormalFormation;

            case DispInfo.DispMode.VS_FORMATION:
                return this.dispVsFormation;

            case DispInfo.DispMode.FAVOLITE:
                return this.dispFavorite;

            case DispInfo.DispMode.PILOT_UNIT:
                return this.dispPilotUnit;

            case DispInfo.DispMode.MAINBATTLE_UNIT:
                return this.dispMainBattleUnit;
        }

        return false;
    }

    /// <summary>
    /// 指定された表示対象がこのダイアログの表示対象と一致するかを判定する関数
    /// </summary>
    /// <param name="showTarget"></param>
    /// <returns></returns>
    private bool IsShowTarget(DispInfo.ShowTarget showTarget)
    {
        var isMatch = false;
        // Each flag that BitFlgEnumParse yields from the combined value is checked in turn, and
        // isMatch is overwritten for each one. Example: UNIT | SHIP with only isShip set returns
        // true, whichever bit is checked first.
        foreach (var target in SoartAndFilterBaseExtention.BitFlgEnumParse<DispInfo.ShowTarget>((int)showTarget))
        {
            // 表示対象と設定毎の状態を比較
            switch (target)
            {
                case DispInfo.ShowTarget.UNIT:
                    isMatch = this.isUnit;
                    break;
                case DispInfo.ShowTarget.SHIP:
                    isMatch = this.isShip;
                    break;
                case DispInfo.ShowTarget.SUPPORT:
                    isMatch = this.isSupport;
                    break;
                case DispInfo.ShowTarget.PILOT:
                    isMatch = this.isPilot;
                    break;
            }

            // 表示対象がマッチしていたら
            if (isMatch)
            {
                // Stopping here keeps the true result; continuing would let a later flag whose
                // setting is false overwrite it.
                break;
            }
        }

        // The result is false when no checked flag matched, including when the value holds only
        // bits that have no case here.
        return isMatch;
    }

    /// <summary>
    /// 指定された表示対象と指定された種別が一致するかを判定する関数
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsShowTarget(DispInfo.ShowTarget target, int type)
    {
        var result = false;
        // The switch compares against exact enum values, so a combined value such as ALL matches
        // no case and gives false.
        switch (target)
        {
            // The codes are UNIT 0, SHIP 1, SUPPORT 2, REINFORCE 3 and PILOT 4. For example,
            // (SUPPORT, 2) is true and (SUPPORT, 4) is false.
            case DispInfo.ShowTarget.UNIT:
                result = type == 0;
                break;
            case DispInfo.ShowTarget.REINFORCE:
                result = type == 3;
                break;
            case DispInfo.ShowTarget.SUPPORT:
                result = type == 2;
                break;
            case DispInfo.ShowTarget.PILOT:
                result = type == 4;
                break;
            case DispInfo.ShowTarget.SHIP:
                result = type == 1;
                break;
        }

        return result;
    }
}
