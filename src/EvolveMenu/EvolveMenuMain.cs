/*
 * Builds the evolve menu scene once its prerequisites are ready, and tears it down on destroy. A
 * coroutine started on awake waits for the scene manager and for the connect-complete flag. It
 * then instantiates four prefab panels into the "evolve" UI group and passes three of their views
 * to a newly added EvolveMenuController. Back-key handling and the BackLock property both forward
 * to that controller, and do nothing while it is still null.
 */
using System.Collections;
using Heaven;
using UnityEngine;

namespace EvolveMenu
{
	public class EvolveMenuMain : SingletonBase<EvolveMenuMain>
	{
		private const string uiGroup = "evolve";

		private const string evolveTopPanelPath = "Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_evolve_top.prefab";

		private const string evolvePanelPath = "Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_evolve_unit.prefab";

		private const string energyMenuPanelPath = "Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_energy_menu.prefab";

		private const string evolveBGPath = "Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_evolve_bg.prefab";

		private EvolveMenuController controller;

		private bool isCompleteConnect;

		public bool BackLock
		{
			get
			{
				if (this.controller == null)
				{
					return false;
				}
				return this.controller.BackLock;
			}
			set
			{
				if (this.controller == null)
				{
					return;
				}
				this.controller.BackLock = value;
			}
		}

		protected override void OnSingletonAwake()
		{
			// Started by name so that OnSingletonDestroy can stop it with the matching string
			// overload of StopCoroutine.
			base.StartCoroutine("BuildScene");
		}

		protected override void OnSingletonDestroy()
		{
			base.StopCoroutine("BuildScene");
			this.controller = null;
			// Removes the panels BuildScene placed in "evolve", along with the "element_confirm"
			// and "evolve_anim" groups.
			UIManager.ClearGroup("evolve");
			UIManager.ClearGroup("element_confirm");
			UIManager.ClearGroup("evolve_anim");
			Launcher.Manager.Clear();
		}

		private void SendCompleteFadein()
		{
		}

		/// <summary>
		/// The only place shown that sets isCompleteConnect; BuildScene stays suspended in its
		/// second wait loop until this runs.
		/// </summary>
		private void SendCompleteConnect()
		{
			this.isCompleteConnect = true;
		}

		private void SendCompleteAssetBundle()
		{
		}

		private void SendCompleteFadeout()
		{
		}

		private void SendMessageBack()
		{
			if (this.controller == null)
			{
				return;
			}
			// While a PickupGashaIntroduction instance exists, back input is ignored entirely: no
			// log action, no callback and no sound.
			if (PickupGashaIntroduction.m_Instance != null)
			{
				return;
			}
			ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
			// The controller's back callback may be unset; the OK sound still plays either way.
			if (this.controller.OnClickAndroidBackKey != null)
			{
				this.controller.OnClickAndroidBackKey();
			}
			SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		}

		private IEnumerator BuildScene()
		{
			while (SceneManager.Instance == null)
			{
				yield return null;
			}
			while (!this.isCompleteConnect)
			{
				yield return null;
			}
			ToolLog.SetLogAction(LogActionDef.SCENE_EVOLVE_MENU);
			GameObject goEvolveTop = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_evolve_top.prefab", "evolve");
			EvolveMenuViewTop viewTop = goEvolveTop.GetComponent<EvolveMenuViewTop>();
			GameObject goEvolve = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_evolve_unit.prefab", "evolve");
			EvolveMenuView viewEvolve = goEvolve.GetComponent<EvolveMenuView>();
			GameObject goEnergy = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_energy_menu.prefab", "evolve");
			EnergyMenuView viewEnergy = goEnergy.GetComponent<EnergyMenuView>();
			UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_evolve_bg.prefab", "evolve");
			// The controller is added only after every panel exists, so Setup receives live view
			// components; until then BackLock and SendMessageBack take their null-controller
			// paths.
			this.controller = base.gameObject.AddComponent<EvolveMenuController>();
			this.controller.Setup(viewTop, viewEvolve, viewEnergy);
			Launcher.Manager.Setup(null);
			Launcher.Manager.SetDepth(23);
			yield break;
		}
	}
}
