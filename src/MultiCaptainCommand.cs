/*
 * Shows a move/cancel command panel beside a captain. It reuses the existing singleton instance if
 * there is one, or instantiates the prefab under the command transform. Setup writes the MP label,
 * stores an offset position and wires the buttons; each button runs its callback and then clears
 * the UI group. Update keeps the panel following the stored field position every frame.
 */
using UnityEngine;
using System;

public class MultiCaptainCommand : SingletonBase<MultiCaptainCommand>
{
	public const string Group = "captain_command";

	private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/multi_captain_command.prefab";

	[SerializeField]
	UIEventListener moveBtn;

	[SerializeField]
	UIEventListener cancelBtn;

	[SerializeField]
	UIEventListener cancelTouch;
	
	[SerializeField]
	UILabel mpLabel;

	private Vector3 capPos;
	
	protected override void OnSingletonAwake ()
	{
	}
	
	protected override void OnSingletonDestroy ()
	{
	}

	void Update()
	{
		UpdateUIPos();
	}

	public static void OpenUI (int mp, int now_mp, Vector3 capPos, System.Action<int> moveDecision, System.Action moveCancel)
	{
		// Returns before the field status is changed when there is no MultiController.
		if(MultiController.Inst == null)
			return;

        FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.SEARCH_COMMAND;


		if(SingletonBase<MultiCaptainCommand>.Instance != null)
		{
			SingletonBase<MultiCaptainCommand>.Instance.Setup(mp, now_mp, capPos, moveDecision, moveCancel);
		}
		else
		{
			var obj = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group);
			var com = obj.GetComponent<MultiCaptainCommand>();
			com.Setup (mp, now_mp, capPos, moveDecision, moveCancel);
		}
	}

	public static void Close()
	{
		UIManager.ClearGroup (Group);
	}
	
	private void Setup(int mp, int now_mp, Vector3 capPos, System.Action<int> moveDecision, System.Action moveCancel)
	{
		//MP
		mpLabel.text = mp.ToString();

		//座標
		this.capPos = capPos;
		//エネミーキャラと被らないように少し右下に
		this.capPos.x += 96f;
		// Moves the panel 96 units right and down from the captain. Update keeps reusing this
		// offset position.
		this.capPos.y -= 96f;

		UpdateUIPos();

		//移動or闘いコマンド
        moveBtn.onClick = delegate(GameObject go)
        {
			if(moveDecision != null)
			{
				// The move callback receives now_mp as captured at OpenUI, not the mp value shown
				// on the label.
				moveDecision(now_mp);
			}
			Close ();
		};

		//移動キャンセル
		cancelTouch.onClick = cancelBtn.onClick = delegate(GameObject go)
        {
			if(moveCancel != null)
			{
				moveCancel();
			}
			Close ();
		};
	}

	private void UpdateUIPos()
	{
		transform.position = FieldMapChip.FieldPosToNguiPos(capPos);
	}
}
