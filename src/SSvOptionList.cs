using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvOptionList
{
	/// <summary>
	/// Key of a setting item.
	/// </summary>
	public string	key;	// 設定Item key
	public int	val;	// In setting items
}
