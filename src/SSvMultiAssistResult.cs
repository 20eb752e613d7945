using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiAssistResult
{
	public string[]	assist_user_list = null;	// Use item name list
	public int	assist_num;		// Amount of use item count
	public int	assist_point;	// The number of points earned from other businesses
}
