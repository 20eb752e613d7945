using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiSeniki
{
	public long id;             // Event identification ID
    public int u_num; // Number of users
    public int m_num; // 参加Number of units
    /// <summary>
    /// Number of guilds involved.
    /// </summary>
    public int g_num; // Guild number（It is multi, so less than 1.）
    public int f_num; // Number of friends
    public int pt; // PP value
    public int boss; // Boss ID
    public int is_warn; // 威圧 presence
    /// <summary>
    /// Null when no guild is registered.
    /// </summary>
    public string g_name; // Guild name（Null if not registered）
    public long g_time; // Time since registration
    public int r_cnt; // Number of ticker reads
}
