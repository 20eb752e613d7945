using UnityEngine;

/// <summary>
/// A common button made from the prefab of its colour: Create sets its label and click handler,
/// SetParent places it under a locator.
/// </summary>
public class CommonButton : MonoBehaviour
{
	private const string PrefabPathFormat = "Assets/Resources/Prefabs/System/common_button_{0}.prefab";

	[SerializeField]
	private UIButton m_button;

	[SerializeField]
	private UILabel m_label;

	public UIButton ButtonAccessor
	{
		get { return m_button; }
	}

	public UILabel LabelAccesser
	{
		get { return m_label; }
	}

	/// <summary>
	/// Makes a button of the given colour with the label text; onClick, when given, is hooked to
	/// the button's UIEventListener.
	/// </summary>
	public static CommonButton Create(ButtonColor color, string label, UIEventListener.VoidDelegate onClick = null)
	{
		GameObject prefab = ResourceLoader.Load(string.Format(PrefabPathFormat, color.ToString().ToLower())) as GameObject;
		GameObject go = (prefab != null) ? Object.Instantiate(prefab) : new GameObject("common_button_" + color.ToString().ToLower());
		CommonButton button = go.GetComponent<CommonButton>();
		if (button == null)
		{
			button = go.AddComponent<CommonButton>();
		}
		if (button.m_label != null)
		{
			button.m_label.text = label;
		}
		if (onClick != null)
		{
			UIEventListener.Get(go).onClick += onClick;
		}
		return button;
	}

	/// <summary>
	/// Places the button under parent, keeping its local position, rotation and scale.
	/// </summary>
	public void SetParent(Transform parent)
	{
		Vector3 pos = transform.localPosition;
		Quaternion rot = transform.localRotation;
		Vector3 scale = transform.localScale;
		transform.parent = parent;
		transform.localPosition = pos;
		transform.localRotation = rot;
		transform.localScale = scale;
		if (parent != null)
		{
			gameObject.layer = parent.gameObject.layer;
		}
	}
}
