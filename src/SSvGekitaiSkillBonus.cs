using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiSkillBonus
{
	public int	group_id;					// Omega skill group ID
	public string	key_skill;				// Main skill ID
	public SSvGekitaiSkillBonusDetail[]	detail_list = null;	// Detailed data list
}
