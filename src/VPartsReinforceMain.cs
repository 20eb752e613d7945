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
	/// The part's last estimate: the success rates of the reinforcement it shows and the cp way's cost.
	/// </summary>
	private GameArenaPartsStrengthSelectResponse estimate;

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
			else if (action == VPartsReinforceView.ACTION.CLICK_REINFORCE)
			{
				Reinforce(0);
			}
			else if (action == VPartsReinforceView.ACTION.CLICK_REINFORCE_CP)
			{
				// too little cp for the estimate's cp cost: the game's offer to buy cp instead
				if (estimate != null && UserInfo.Inst.Cp < estimate.cp_use)
				{
					CommonDialog.ShowYesNoDialog(null, string.Format(Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE2"), Localization.Get("CP")), Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_NO"), Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_OK"), null, () =>
					{
						CommonDialog.ClosePeekDialog(false);
						PurchaseCpMain.CreateAdditiveScene(null);
					});
					return;
				}
				Reinforce(1);
			}
		};
		// the estimate (ArenaPartsStrengthSelect) gives the cost, success rate and next figures
		new VPartsSelectEnhanceLevel.VPartsEnhanceConecter().RequestStrengthSelect(ReinforceParts.uniq_id, (estimate) =>
		{
			this.estimate = estimate;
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

	/// <summary>
	/// The view's reinforce buttons: one level for money (cp 0) or for cp at the cp way's rate
	/// (cp 1; ArenaPartsStrengthExec to the next level), its success or failure played by the view
	/// with the figures after it, then the part's next estimate drawn and the view given back to
	/// the player's taps.
	/// </summary>
	private void Reinforce(int cp)
	{
		view.SetEnable(false);
		VPartsSelectEnhanceLevel.VPartsEnhanceConecter connecter = new VPartsSelectEnhanceLevel.VPartsEnhanceConecter();
		Action<int, SSvUnit, SSvArenaPartsStrength[]> onExec = (err, unit, steps) =>
		{
			connecter.RequestStrengthSelect(ReinforceParts.uniq_id, (next) =>
			{
				bool success = steps != null && steps.Length > 0 && steps[0].flg == 1;
				if (success)
				{
					ReinforceParts.lv = steps[0].lv;
				}
				if (OnExecReinforce != null)
				{
					OnExecReinforce(success, unit);
				}
				int prob = estimate != null ? (cp == 0 ? estimate.prob : estimate.cp_prob) : 0;
				estimate = next;
				view.PlayResult(success, prob, -1, ReinforceParts.lv >= ArenaDef.V_PARTS_MAX_LV, (result) =>
				{
					if (result == VPartsReinforceView.PLAY_RESULT.SHOW_RESULT)
					{
						view.DrawVPartsInfoMainUp(ReinforceParts, next, -1, success);
						return;
					}
					view.Init(ReinforceParts, next, true);
					StartCoroutine(WaitTap());
				}, (result) =>
				{
					view.DrawVPartsInfoSubUp(ReinforceParts, next, -1, success);
				});
			});
		};
		if (cp == 0)
		{
			connecter.RequestConnect(ReinforceParts.uniq_id, ReinforceParts.lv + 1, onExec);
			return;
		}
		// the cp way: the same request in its cp mode, the estimate's cp cost taken off the cp held
		int cpUse = estimate != null ? estimate.cp_use : 0;
		connecter.Request(GameArenaPartsStrengthExecRequest.Create(ReinforceParts.uniq_id, cp, ReinforceParts.lv + 1), (success, response) =>
		{
			GameArenaPartsStrengthExecResponse res = response as GameArenaPartsStrengthExecResponse;
			if (success && res != null)
			{
				VPartsCache.AddInfos(ReinforceParts.uniq_id);
				if (res.list != null && res.list.Length > 0)
				{
					UserInfo.Inst.Cp -= cpUse;
				}
				onExec(res.err, res.unit, res.list);
			}
		});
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
