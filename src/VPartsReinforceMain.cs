using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Additive scene of the V parts reinforcement (SceneList.VPartsReinforce), opened over the
/// screen that shows the part. Its view (VPartsReinforceView) runs the reinforcement and reports
/// each one through OnExecReinforce; the scene ends when the view's window has closed.
/// </summary>
public class VPartsReinforceMain : SingletonBase<VPartsReinforceMain>
{
	private static SceneManager.SceneList sceneName = SceneManager.SceneList.VPartsReinforce;

	/// <summary>
	/// Called after each reinforcement with its success and the unit the part is fitted to.
	/// </summary>
	public Action<bool, SSvUnit> OnExecReinforce;

	/// <summary>
	/// The part being reinforced, replaced by the view with the inventory entry after each step.
	/// </summary>
	public SSvInventoryArenaParts ReinforceParts;

	private Action OnEndScene;
	private Action OnLeaveScene;
	private VPartsReinforceView view;
	private bool isEnded = false;

	/// <summary>
	/// Opens the scene for parts. onEnd runs when the window closes; onLeave when the scene is
	/// taken away by a change of screen before that.
	/// </summary>
	public static VPartsReinforceMain CreateAdditiveScene(SSvInventoryArenaParts parts, Action<bool, SSvUnit> onExec, Action onEnd, Action onLeave)
	{
		VPartsReinforceMain result = SceneManager.LoadAdditiveWithAttachCurrentScene(sceneName).GetComponent<VPartsReinforceMain>();
		result.ReinforceParts = parts;
		result.OnExecReinforce = onExec;
		result.OnEndScene = onEnd;
		result.OnLeaveScene = onLeave;
		result.Initialize();
		return result;
	}

	private void Initialize()
	{
		view = GetComponentInChildren<VPartsReinforceView>(true);
		if (view == null)
		{
			return;
		}
		view.OnAction = (action) =>
		{
			if (action == VPartsReinforceView.ACTION.CLOSED)
			{
				ExitScene();
			}
		};
		// the estimate (ArenaPartsStrengthSelect) gives the cost, success rate and next figures
		new VPartsSelectEnhanceLevel.VPartsEnhanceConecter().RequestStrengthSelect(ReinforceParts.uniq_id, (estimate) =>
		{
			view.Init(ReinforceParts, estimate, false);
		});
		view.Open();
	}

	/// <summary>
	/// Run by the view once a reinforcement's results are drawn: gives the view (disabled while they
	/// play) back to the player's taps.
	/// </summary>
	public IEnumerator WaitTap()
	{
		yield return null;
		view.SetEnable(true);
	}

	private void ExitScene()
	{
		if (isEnded)
		{
			return;
		}
		isEnded = true;
		if (OnEndScene != null)
		{
			OnEndScene();
		}
		SceneManager.RemoveScene(sceneName);
	}

	protected override void OnSingletonDestroy()
	{
		StopAllCoroutines();
		base.OnSingletonDestroy();
		if (!isEnded && OnLeaveScene != null)
		{
			OnLeaveScene();
		}
	}
}
