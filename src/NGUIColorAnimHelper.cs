/*
 * Watches a required UIWidget's colour every frame, in the editor as well as at runtime, and keeps
 * the last colour it saw.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Custom/ColorAnimHelper")]
public class NGUIColorAnimHelper : MonoBehaviour
{
	UIWidget _widget;
	Color _lastColor;
	bool _updateColor;

	/// <summary>
	/// Per-frame work is switched on only when a UIWidget is found on the same object.
	/// </summary>
	void OnEnable() {
		_widget = GetComponent<UIWidget>();
		_lastColor = _widget.color;
		
		if(_widget == null) {
			_updateColor = false;
			enabled = false;
		} else {
			_updateColor = true;
			enabled = true;
		}
	}
	
	void Update() {
		if(!_updateColor || _widget == null) {
			return;
		}

		Color c = _widget.color;
		if(!_lastColor.Equals(c)) {
		}

		_lastColor = c;
	}
}
