/*
 * Keeps a boolean toggle that flips on click and tints each element's widget with its on or off
 * colour. Awake takes startState and wires the click. Start repaints once when startUpInitialize
 * is set. ChangeState repaints and raises onChangeState only on a real change. The forced path
 * repaints even with no change, but still raises the event only when the value differs.
 */
using UnityEngine;

/// <summary>
/// トグルボタンの表示設定
/// </summary>
[RequireComponent(typeof(UIEventListener))]
public class ToggleSwitchView : MonoBehaviour
{
	[SerializeField]
	private bool startState = true;
	[SerializeField]
	private Element[] elements;
	[SerializeField]
	private bool startUpInitialize;

	private UIEventListener listener;

	/// <summary>イベントハンドラ</summary>
	public System.Action<bool> onChangeState;

	[System.Serializable]
	class Element
	{
		public UIWidget widget;
		public Color on = Color.white;
		public Color off = Color.gray;
	}

	/// <summary> 現在のステート </summary>
	private bool state = true;

	/// <summary>状態</summary>
	public bool State
	{
		get { return state; }
		set { ChangeState(value); }
	}

	/// <summary>状態(見た目も強制的に更新して変更)</summary>
	public bool StateForce { set { ChangeState(value, true); } }

	void Awake()
	{
		state = startState;
		this.listener = GetComponent<UIEventListener>();
		// Assigning replaces any earlier onClick handler on the listener instead of adding to it.
		listener.onClick = (go) => {
			ChangeState(!state);
		};
	}

	void Start()
	{
		if(startUpInitialize)
		{
			ChangeState(state, true);
		}
	}

	public void ChangeState(bool state)
	{
		ChangeState(state, false);
	}

	private void ChangeState(bool state, bool force)
	{
		if(force || this.state != state)
		{
			// 見た目だけ変更
			foreach(var elem in elements)
			{
				if(elem.widget != null)
				{
					elem.widget.color = state ? elem.on : elem.off;
				}
			}
			if(this.state != state)
			{
				this.state = state;
				if(onChangeState != null)
				{
					onChangeState(state);
				}
			}
		}
	}
		
}
