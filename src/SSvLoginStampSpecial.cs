using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvLoginStampSpecial
{
    /// <summary>
    /// Count of limited-period stamps acquired.
    /// </summary>
    public int special_stamp_day; // 期間限定スタンプ取得数
    /// <summary>
    /// Image URL for the limited-period stamp.
    /// </summary>
    public string special_stamp_image; // 期間限定の スタンプ画像URL
    public long sp_stamp_st; // Period start time
    public long sp_stamp_en; // Period end time
    /// <summary>
    /// Title of the limited stamp screen.
    /// </summary>
    public string title; // 限定スタンプ画面タイトル
    /// <summary>
    /// Limited-period stamp list by design; null when absent.
    /// </summary>
    public SSvLoginStampDetail[] special_stamp_detail = null; // 期間限定スタンプ絵柄別一覧
    public long sp_stamp_next;
}
