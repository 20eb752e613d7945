/*
 * Static helpers for UI objects found by name through UIManager. They attach click handlers to a
 * UIEventListener and enable or disable buttons and box colliders. A null object from a lookup, or
 * a null argument, makes a helper do nothing.
 */
using System;
using UnityEngine;

public class WindowUtility
{
	public static void SetupEventListener(string name, UIEventListener.VoidDelegate voidDelegate)
	{
		SetupEventListener(name, voidDelegate, null);
	}

	public static void SetupEventListener(string name, UIEventListener.VoidDelegate voidDelegate,
		Action<GameObject> getAction)
	{
		// The wrapper adds voidDelegate to onClick with Delegate.Combine, so setting it up twice
		// on one object fires the handler twice. getAction still runs when the object has no
		// UIEventListener.
		var action = new Action<GameObject>(delegate (GameObject go)
		{
			var component = go.GetComponent<UIEventListener>();
			if (component != null)
			{
				var uieventListener2 = component;
				uieventListener2.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(uieventListener2.onClick, voidDelegate);
			}
			if (getAction != null)
			{
				getAction(go);
			}
		});
		GetGameObject(name, action);
	}

	public static void GetGameObject(string name, Action<GameObject> getAction)
	{
		GameObject gameObject = UIManager.GetUIObject(name);
		if (gameObject != null)
		{
			if (getAction != null)
			{
				getAction(gameObject);
			}
		}
	}

	public static void SetButtonStatus(UIButton button, bool enable)
	{
		if (button != null)
		{
			button.isEnabled = enable;
			// A disabled button also turns every child UILabel gray; an enabled one turns them
			// white.
			Color color = enable ? Color.white : Color.gray;
			var UILabels = button.GetComponentsInChildren<UILabel>();
			foreach (var uiLabel in UILabels)
			{
				uiLabel.color = color;
			}
		}
	}

	public static void SetBoxColliderStatus(BoxCollider boxCollider, bool enable)
	{
		if (boxCollider != null)
		{
			boxCollider.enabled = enable;
		}
	}

	public static void ResetButton(GameObject go)
	{
	}

	public static void ResetButtonPlayAnimation(GameObject go)
	{
	}
}
