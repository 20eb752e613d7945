/*
 * Shows a confirmation panel for combining one energy type into another. It displays held counts
 * before and after, the gold cost, and buttons to change how many are made. Open builds the panel,
 * sets both icons, makes closing clear the whole UI group, creates the execute button and fills
 * the numbers for a count of 1. The caller then hooks up the buttons with SetButton, and calls
 * SetParam again each time the count changes. Execute stays disabled unless both the source energy
 * and the gold cover the chosen count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace EvolveMenu
{
	public class EnergyConfirmWin : MonoBehaviour
	{
		/// <summary>
		/// UI group name under which the panel is instantiated; clearing this group is how the
		/// window is destroyed.
		/// </summary>
		public const string UiGroup = "element_confirm";
		private const string panelPath = "Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu/Prefab/panel_energy_comfirm.prefab";

		//----UIオブジェクト----
		[SerializeField] public WindowBase WinBase;
		[SerializeField] public UILabel ConfirmMessage;

		/// <summary>
		/// Serializable so the inspector can assign the four widgets of each side: the consumed
		/// source energy (MatWin) and the produced energy (GenWin).
		/// </summary>
		[Serializable]
		public class EnergyWin
		{
			public UITexture EnergyIconTex;
			public UILabel BeforeNum;
			public UILabel AfterNum;
			public UILabel DiffNum;

		}
		[SerializeField] public EnergyWin MatWin;
		[SerializeField] public EnergyWin GenWin;
		[SerializeField] public UIButton ButtonDown;
		[SerializeField] public UIButton ButtonUp;
		[SerializeField] public UILabel NeedGold;
		[SerializeField] public UILabel Gold;
		[SerializeField] public Transform ButtonExecParent;
		/// <summary>
		/// Created in code in Open rather than serialized, so SetParam checks it for null and
		/// SetButton needs Open to have run first.
		/// </summary>
		private CommonButton ButtonExec;

		//----メソッド----
		public static EnergyConfirmWin Open(SSvCombineEnergyBaseData energyBase, int gold, List<SSvInventory> energyList)
		{
			// Instantiates the prefab inside UiGroup, so destroyWin's ClearGroup removes it again.
			EnergyConfirmWin win = UIManager.InstantiatePanel(panelPath, UiGroup).GetComponent<EnergyConfirmWin>();

			//エネルギー設定
			TextureLoader.SetID(win.MatWin.EnergyIconTex, TextureUtil.Path.ITEM_ICON, energyBase.m_type, null, false);
			TextureLoader.SetID(win.GenWin.EnergyIconTex, TextureUtil.Path.ITEM_ICON, energyBase.g_type, null, false);

			//windowBase設定
			win.WinBase.ClosedDelegate      = (wBase)=>{win.destroyWin();};
			//× ClosedDelegateが伝播しないので、CloseButtonも設定
			win.WinBase.CloseButtonDelegate = (wBase)=>{win.destroyWin();};

			//実行ボタン作成
			win.ButtonExec = CommonButton.Create(ButtonColor.Green, Localization.Get("UNIT_EVOLVE_ELEMENT_COMBINE_BUTTON"));
			win.ButtonExec.SetParent(win.ButtonExecParent);


			// The first display always uses a count of 1; later counts come from the caller's own
			// SetParam calls.
			win.SetParam(energyBase, gold, energyList, 1);
			return win;
		}


		//----破棄処理----
		private void destroyWin()
		{
			UIManager.ClearGroup(UiGroup);
		}
		/// <summary>
		/// Adds onClose to both close delegates rather than replacing them, so destroyWin, set in
		/// Open, still runs before or alongside it.
		/// </summary>
		public void Close(Action onClose)
		{
			WinBase.ClosedDelegate += (wbase)=>{
				if(onClose != null)onClose();
			};
			//× ClosedDelegateが伝播しないので、CloseButtonも設定
			WinBase.CloseButtonDelegate += (wbase)=>{
				if(onClose != null)onClose();
			};
			// Starts the close with no sound; onClose runs through whichever delegate WindowBase
			// invokes.
			WinBase.Close(SECommonDef.NONE);

		}


		//----パラメーター----
		public void SetParam(SSvCombineEnergyBaseData energyBase, int gold, List<SSvInventory> energyList, int genNum)
		{
			//要求エネルギー数
			int needEnergyNum = energyBase.m_num * genNum;

			//所持エネルギー数、エネルギー生成後の数
			int haveMat = 0;
			// Counts default to 0 when the list is null or the type is missing from it.
			int haveGen = 0;
			if(energyList != null)
			{
				SSvInventory invenMat = energyList.Find(t=> t.id == energyBase.m_type);
				if(invenMat != null)haveMat = invenMat.num;
				SSvInventory invenGen = energyList.Find(t=> t.id == energyBase.g_type);
				if(invenGen != null)haveGen = invenGen.num;
			}

			//エネルギー不足フラグ
			var needEnLack = false;
			// Example: m_num=3 and genNum=2 need 6; holding 5 sets the lack flag.
			if(haveMat < needEnergyNum)
			{
				needEnLack = true;
			}

			//確認メッセージ
			var conText = Localization.Get("UNIT_EVOLVE_ELEMENT_CONFIRM_MESSAGE");
			if(needEnLack)
			{
				conText += "\n"+Localization.Get("UNIT_EVOLVE_ELEMENT_DISABLE_MESSAGE");
			}
			// Formatted before the values are zeroed, so the message still shows the requested
			// amounts even when they are unaffordable.
			ConfirmMessage.text = string.Format(conText, EvolveUtility.GetGradeName(energyBase.m_type), needEnergyNum, EvolveUtility.GetGradeName(energyBase.g_type), genNum);


			//不足している場合、所持数を0として数値表示する
			if(needEnLack)
			{
				// Zeroing here makes the after values equal the before values, shows both diffs as
				// "0", and makes the gold cost below 0, so goldLack stays false and only
				// needEnLack disables execute.
				genNum = 0;
				needEnergyNum = 0;
			}

			//必要エネルギー設定
			MatWin.BeforeNum.text = haveMat.ToString();
			// Example: holding 10, needing 6 shows 10 -> 4 with diff "-6".
			MatWin.AfterNum.text = (haveMat-needEnergyNum).ToString();
			if(genNum == 0)
			{
				MatWin.DiffNum.text = "0";
			}
			else
			{
				MatWin.DiffNum.text = "-" + needEnergyNum.ToString();
			}
			//生成エネルギー設定
			GenWin.BeforeNum.text = haveGen.ToString();
			GenWin.AfterNum.text = (haveGen+genNum).ToString();
			if(genNum == 0)
			{
				GenWin.DiffNum.text = "0";
			}
			else
			{
				GenWin.DiffNum.text = "+" + genNum.ToString();
			}
			//ダウンボタン制御
			setButtonEnable(ButtonDown, null, true);
			// The down button is disabled at count 1, and also at 0 after a shortage.
			if(genNum <= 1)
			{
				setButtonEnable(ButtonDown, null, false);
			}
			//アップボタン制御
			setButtonEnable(ButtonUp, null, true);
			// The up button stays enabled only if the next count is affordable. Example: m_num=3,
			// genNum=3, holding 10: 10 < 12, so it is disabled.
			if(haveMat < energyBase.m_num * (genNum+1))
			{
				setButtonEnable(ButtonUp, null, false);
			}


			//所持ゴールド等ゴールド
			Gold.text = gold.ToString();
			// Example: 100 gold per unit and a count of 3 needs 300; holding 250 turns the label
			// red and blocks execute.
			var needGold = energyBase.gold * genNum;
			NeedGold.text = needGold.ToString();
			var goldLack = false;
			NeedGold.color = Color.white;
			if(gold < needGold)
			{
				NeedGold.color = Color.red;
				goldLack = true;
			}

			//実行ボタン制御
			//# 必要ゴールド、エネルギー数が不足している時はボタンを押せなくしています
			if(ButtonExec != null)
			{
				setButtonEnable(ButtonExec.ButtonAccessor, ButtonExec.LabelAccesser, !(needEnLack || goldLack));
			}

		}
		/// <summary>
		/// Replaces any earlier click handlers on the three buttons. Each plays a sound before
		/// calling its callback; null callbacks only play the sound.
		/// </summary>
		public void SetButton(UIEventListener.VoidDelegate onDown, UIEventListener.VoidDelegate onUp, UIEventListener.VoidDelegate onExec)
		{
			UIEventListener eventDown = ButtonDown.GetComponent<UIEventListener>();
			UIEventListener eventUp = ButtonUp.GetComponent<UIEventListener>();
			eventDown.onClick = delegate(GameObject go) {
				SeManager.PlaySE(SECommonDef.SELECT);
				if(onDown != null)onDown(go);
			};
			eventUp.onClick = delegate(GameObject go) {
				SeManager.PlaySE(SECommonDef.SELECT);
				if(onUp != null)onUp(go);
			};

			UIEventListener eventExec = ButtonExec.GetComponent<UIEventListener>();
			eventExec.onClick = delegate(GameObject go) {
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				if(onExec != null)onExec(go);
			};
		}
		/// <summary>
		/// Turning off the collider is what actually blocks taps; the button state and the grey
		/// label colour only change the look. Either argument may be null.
		/// </summary>
		private void setButtonEnable(UIButton button, UILabel text, bool flag)
		{
			UIButtonColor.State state = UIButtonColor.State.Normal;
			Color textColor = Color.white;
			if(!flag)
			{
				state = UIButtonColor.State.Disabled;
				textColor = Color.gray;
			}
			if(button != null)
			{
				button.GetComponent<Collider>().enabled = flag;
				button.state = state;
			}
			if(text != null)
			{
				text.color = textColor;
			}
		}

	}
}
