using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvLoginStamp
{
    /// <summary>
    /// Continuous login count, not included in the judgement of the total login count.
    /// </summary>
    public int day_continue; // 継続ログイン（判定には含まない総ログイン回数）
    public int day_total; // Total login
    public int[] day_total_bonus = null; // Total login bonus
    public int continue_stamp_day; // Continue login stamp get number
    public int awake_stamp_day; // Awake log-in stamp acquisition count
    public string continue_stamp_image; // Continuous login stamp image URL
    public string awake_stamp_image; // Awake stamp image URL
    public SSvLoginStampTotal[] stamp_total = null; // Total login stamp list
    public SSvLoginStampDetail[] continue_stamp_detail = null; // Continuous login stamp detail list
    public SSvLoginStampDetail[] awake_stamp_detail = null; // Awake login stamp detail list
    /// <summary>
    /// 1 means the bonus has been received and 0 means it has not.
    /// </summary>
    public int is_comeback; // The login bonus received flag(1：It has been acquired / 0:Has not been acquired)
    public SSvPrizepack[] daily_pp = null; // One-day login bonus
    public int mdm_day; // Moe Dictionary Day Count
    public int mdm_pty; // Moe Dictionary Type
    public int mdm_pid; // Moe Dictionary ID
    public int mdm_pnm; // Moe Dictionary Quantity
    /// <summary>
    /// List of limited-period stamps; null when none are running.
    /// </summary>
    public SSvLoginStampSpecial[] special_stamp = null; // 期間限定スタンプリスト
}
