using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// mission list
public class SSvMissionList
{
	public int		m_id;		// Mission ID
	public int		mtype;		// Mission classification
	public int		cnt;		// 経過Number of days
	/// <summary>
	/// 0 means in progress and 1 means achieved.
	/// </summary>
	public int		status;		// Accomplishment status:0:in progress / 1: achieved
	public string	topic;		// Mission text
	public string	hint;		// Mission Heading
	public int		attr;		// Mission type identification:1:Event
	public SSvPrizepack[]	pp;	// Accomplishment Prize Pack
	public int premium;
	public int premium_num;
}
