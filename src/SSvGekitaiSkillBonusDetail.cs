using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiSkillBonusDetail
{
	public int skill_id;		// Omega Skill ID
	public int border;			// Criteria of generation
	public string name;			// Omega skill display name
	public string image;		// Image
	public string icon;			// Icon
	public string detail;		// Detail
}
