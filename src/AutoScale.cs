/*
 * At Start, adds manualHeight minus 640 to the height of every active UIWidget on this object and
 * its children, so 740 adds 100 and 600 subtracts 40.
 */
using UnityEngine;

/// <summary>
/// IvCharViewのSpriteのサイズを可変に使いよう
/// </summary>
public class AutoScale : MonoBehaviour {
    private UIWidget[] widgets;

    private void Start() {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        widgets = transform.GetComponentsInChildren<UIWidget>();
        foreach (var widget in widgets) {
            widget.height += (int)(root.manualHeight - 640);
        }
    }
}
