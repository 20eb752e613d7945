using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvPopupBanner
{
	public int index;					// Banner index value
	public int popup_id;				// Bannner ID
	public string image;				// Banner image URL
	public string message;				// Popup message
	public int type;					// Banner type
}
