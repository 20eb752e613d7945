using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvHelpPrize
{
	public int	help_cnt;			// Support acquisition count
	public int	coin_num;			// Single capping 回Acquired number of times（To)
	public string[]	user_name;		// Support applicant name であるlist
}
