/*
 * Opens a singleton window that offers three ways to use recovery: CP and two items, each showing
 * the amount owned. OpenSelectUseRecovery instantiates the prefab under its UI group when no
 * instance exists, rebinds the close delegates, fills the entries through Init and then opens the
 * window. Closing the window clears the whole group.
 */
using UnityEngine;
using System;

public class PvpFormationUseRecovery : SingletonBase<PvpFormationUseRecovery>
{
	private const string Group = "ep_recovery_window";
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/PvP/PvpFormation/Prefab/panel_ep_recovery_window.prefab";

	[SerializeField]
	private RecoveryItemInfo cp;

	[SerializeField]
	private RecoveryItemInfo item;

	[SerializeField]
	private RecoveryItemInfo itemSmall;

    [SerializeField]
    private WindowBase winBase;

	[Serializable]
	public class RecoveryItemInfo
	{
		public UITexture tex;
		public UILabel name;
		public UILabel num;
		public UIEventListener useEvent;
	}

	public static void OpenSelectUseRecovery(Action onUseCp, Action<int> onUseItem, Action onClosedButton = null){
		if (Instance == null){
			UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<PvpFormationUseRecovery>();
		}
		// The delegates are reassigned on every open, so they capture this call's onClosedButton
		// rather than one from an earlier call.
		Instance.winBase.ClosedDelegate = (WindowBase wBase)=>{
			UIManager.ClearGroup(Group);
		};
		Instance.winBase.CloseButtonDelegate = (GameObject go)=>{
			// The window closes before the caller's callback runs.
			Instance.winBase.Close(SECommonDef.NONE, true);
			if(onClosedButton != null){
				onClosedButton();
			}
		};
		Instance.Init(onUseCp, onUseItem);
		Instance.winBase.Open(SECommonDef.NONE, true);
	}

	private void Init(Action onUseCp, Action<int> onUseItem){

		//cp
		this.cp.name.text = Localization.Get("CP");
		this.cp.num.text = UserInfo.Inst.Cp.ToString();
		TextureLoader.Set(this.cp.tex, TextureUtil.Path.OTHER, "stone.png");
		// Each use button closes the window and then calls its callback. For the two items, the
		// callback receives the same item id used for that entry's name and icon.
		this.cp.useEvent.onClick = (self)=>{
			this.winBase.Close(SECommonDef.NONE, false);
			if(onUseCp != null){
				onUseCp();
			}
		};
		// The button is switched on only when the player owns at least one. A count of 0 disables
		// it.
		this.cp.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.Cp > 0, false);

		//item
		this.item.name.text = ItemContext.GetItemName(4);
		this.item.num.text = UserInfo.Inst.PotEp.ToString();
		TextureLoader.SetID(this.item.tex, TextureUtil.Path.ITEM_ICON, 4);
		this.item.useEvent.onClick = (self)=>{
			this.winBase.Close(SECommonDef.NONE, false);
			if(onUseItem != null){
				onUseItem(4);
			}
		};
		this.item.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.PotEp > 0, false);


		//smallItem
		this.itemSmall.name.text = ItemContext.GetItemName(401);
		this.itemSmall.num.text = UserInfo.Inst.EpRecover5.ToString();
		TextureLoader.SetID(this.itemSmall.tex, TextureUtil.Path.ITEM_ICON, 401);
		this.itemSmall.useEvent.onClick = (self)=>{
			this.winBase.Close(SECommonDef.NONE, false);
			if(onUseItem != null){
				onUseItem(401);
			}
		};
		this.itemSmall.useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.EpRecover5 > 0, false);
	}
}
