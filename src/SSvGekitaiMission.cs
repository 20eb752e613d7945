using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiMission
{
	public int	m_id;					// Mission ID
	public int	cnt;					// Mission progress
	/// <summary>
	/// 0 means in progress and 1 means achieved.
	/// </summary>
	public int	status;					// Accomplishment status: 0-In progress / 1-Achieved
	public string	topic;				// Mission text
	public string	hint;				// Mission Heading
	public int	attr;					// Mission type identification: 1-Event
	public SSvPrizepack[]	pp;			// Mission Prize List
}
