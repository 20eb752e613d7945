using System.Collections.Generic;

/// <summary>
/// Counts of unreceived presents, unseen gacha entries and unseen friend requests.
/// </summary>
public class SSvUserNewStock
{
    // RESPONCE
    public int present = 0; // 未受け取りプレゼントBOX数
    public int gacha = 0; // 未閲覧プレゼントガチャ数
    public int friend = 0; // 未閲覧フレンド申請数
}
