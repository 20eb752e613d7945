/*
 * Holds an item's index and reads or writes its label text, giving null when no label is set.
 */
using UnityEngine;

public class DrumSelectItem : MonoBehaviour {

	public UILabel label;

	public int Index { get; set; }
	public string Label {
		get { return label != null ? label.text : null; }
		set { if(label != null) label.text = value; }
	}
}
