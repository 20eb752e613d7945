/*
 * One row of a drum-roll picker. Setup copies the row's position, data id and display name, and
 * the picker reads these back when the user confirms a choice.
 */
using System;

using UnityEngine;

public class GuildDrumrollContainer : MonoBehaviour {

#pragma warning disable 0649
	// 名前
	[SerializeField] private UILabel labelName = null;
#pragma warning restore 0649

	private int index = 0;
	public int Index { get { return index; } }

	private int dataId = 0;
	public int DataID { get { return dataId; } }

	public string ItemName { get { return labelName.text; } }

	public class InitParam {
		public int			index	= 0;
		public int			id		= 0;
		public string	name	= null;
	}

	public void Setup(InitParam _initParam) {
		labelName.text	= _initParam.name;
		index			= _initParam.index;
		dataId			= _initParam.id;
	}
}
