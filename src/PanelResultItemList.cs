/*
 * Shows up to five battle result prizes in tabs and opens them one by one. Init or InitVS fills
 * the tabs and sets StartAnim; calling StartAnim then runs ItemOpenIndex, which plays each tab's
 * animation and continues from a callback. A newly obtained unit, reinforce card or pilot element
 * pauses that chain by showing CardObtainView, and the chain resumes from that panel's end action.
 * After the last tab, events are enabled, the OK button is bound to MoveNext and the drop tutorial
 * starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Battle.Sound;

public class PanelResultItemList : MonoBehaviour 
{
	public Action MoveNext;
	public Action StartAnim;

	
	[SerializeField]
	public GameObject[] TabList;
	[SerializeField]
	private UIEventListener okButton;
	

	/// <summary>
	/// Both init methods touch tabs 0 to 4, so TabList needs at least this many entries.
	/// </summary>
	private const int itemMax = 5;
	
	private AnimationController[] animCtrl;
	private SSvEnemyDrop[] dropList = null;
	private SSvQuestResultPrize[] prizeList = null;
	private bool touhaBonus = false;
	private bool raidBouns = false;
	private bool kourinBouns = false;
	int itemNum = 0;

	public PanelResultItemList()
	{
	}

	/// <summary>
	/// Needs a non-empty drop list in BattleDataManager and a prize list. If either is missing it
	/// returns before StartAnim is set, so nothing will open. Each bonus flag is true only for the
	/// value 1.
	/// </summary>
	public void Init(SSvQuestResultPrize[] prizeList, int touhaFever, int touhaBonus, int raidBouns, int kourinBouns, Action moveNext)
	{
		MoveNext = moveNext;
		dropList = BattleDataManager.drop_list;
		if(dropList==null){ return; }
		if(dropList.Length==0){ return; }

		this.prizeList = prizeList;
		if(this.prizeList==null){ return; }
		this.touhaBonus = (touhaBonus==1)?(true):(false);
		this.raidBouns  = (raidBouns==1)?(true):(false);
		this.kourinBouns = (kourinBouns==1)?(true):(false);

		// itemNum counts every prize up to the fifth, including ones with no matching drop, so
		// ItemOpenIndex still visits those indexes.
		itemNum = Math.Min(this.prizeList.Length, itemMax);

		for(int i = 0; i < itemMax; i++){
			if(i < this.prizeList.Length){
				// A prize whose drop_id matches no drop keeps its tab hidden.
				SSvEnemyDrop drop = Array.Find< SSvEnemyDrop >(dropList, t => t.id == prizeList[i].drop_id);
				if( drop == null) {
					TabList[i].SetActive(false);
					continue;
				}
				itemSet(i, this.prizeList[i], touhaFever);
			}
			else{
				TabList[i].SetActive(false);
			}
		}

		animCtrl = new AnimationController[itemMax];
		for(int i = 0; i < itemMax; i++){
			animCtrl[i] = TabList[i].AddComponentOnce<AnimationController>();
		}

		StartAnim = ()=>{
			ItemOpenIndex(0);
		};
	}

	/// <summary>
	/// Works like Init but without the drop list check, so every prize up to the fifth gets a tab.
	/// </summary>
	public void InitVS(SSvQuestResultPrize[] prizeList, int touhaFever, int touhaBonus, int raidBouns, int kourinBouns, Action moveNext)
	{
		MoveNext = moveNext;

		this.prizeList = prizeList;
		if(this.prizeList==null){ return; }
		this.touhaBonus = (touhaBonus==1)?(true):(false);
		this.raidBouns  = (raidBouns==1)?(true):(false);
		this.kourinBouns = (kourinBouns==1)?(true):(false);

		itemNum = Math.Min(this.prizeList.Length, itemMax);

		for(int i = 0; i < itemMax; i++){
			if(i < this.prizeList.Length){
				itemSet(i, this.prizeList[i], touhaFever);
			}
			else{
				TabList[i].SetActive(false);
			}
		}

		animCtrl = new AnimationController[itemMax];
		for(int i = 0; i < itemMax; i++){
			animCtrl[i] = TabList[i].AddComponentOnce<AnimationController>();
		}

		StartAnim = ()=>{
			ItemOpenIndex(0);
		};
	}

	/// <summary>
	/// Opens tab openIdx and continues with the next index from that tab's end callback. With three
	/// prizes it opens 0, 1 and 2; then openIdx 3 exceeds itemNum - 1 and the OK button is wired.
	/// With no prizes it wires the button at once.
	/// </summary>
	public void ItemOpenIndex(int openIdx)
	{
		if(openIdx > itemNum - 1){
			SystemFunction.EnableEvents(gameObject, true);
			okButton.onClick = (go)=>{
				if(MoveNext!=null){
					MoveNext();
				}
			};
			Tutorial.TutorialOperatorMain.StartResultOperator(Tutorial.TutorialOperatorMain.ResultType.Drop);
			return;
		}

		itemOpen(openIdx, ()=>{
			ItemOpenIndex(++openIdx);
		});
	}
	
	/// <summary>
	/// Finds the tab's descendants by name and fills each one it knows; other children are left as
	/// they are.
	/// </summary>
	private void itemSet(int no, SSvQuestResultPrize prize, int fever_type = 0)
	{
		TabList[no].SetActive(true);
		
		List<GameObject> childList = GameObjectExtensions.GetChildListRecursively(TabList[no]);

		foreach(GameObject child in childList)
		{
			if(child.name == "txt_num_number"){

				UILabel label = child.GetComponent<UILabel>();
				label.text = prize.num.ToString();

			}
			
			if(child.name == "txt_num_name"){
				
				UILabel label = child.GetComponent<UILabel>();
				label.text = ItemContext.GetPrizeName(prize.type, prize.id);
				
			}
			
			if(child.name == "tex_item_sample"){
				UITexture item_sample = child.GetComponent<UITexture>();
				ItemContext.LoadTexture(item_sample, prize.type, prize.id);
				
			}

			if(child.name == "tex_specific_icon_simple"){
				child.SetActive(false);
			}

			if(child.name == "spr_itembox")
			{
				UISprite itemboxSpr = child.GetComponent<UISprite>();
				// box_type 3 gives the gold box, 2 the silver box, and any other value the copper
				// box.
				switch(prize.box_type){
				case 3:
					itemboxSpr.spriteName = "result_pattern_itembox_gold_a";
					break;
				case 2:
					itemboxSpr.spriteName = "result_pattern_itembox_silver";
					break;
				default:
				case 1:
					itemboxSpr.spriteName = "result_pattern_itembox_copper";
					break;
				}
			}

			if(child.name == "spr_fever")
			{
				UISprite feverSpr = child.GetComponent<UISprite>();
				bool isCommon   = prize.type == (int)BattleDropBoxType.ITEM;
				// The fever badge shows only on ITEM prizes with id 14 or 17 and a fever type of 1
				// or 2; every other case hides it.
				bool isCalories = (prize.id == 14 || prize.id == 17);
				if(isCommon && isCalories){
					switch (fever_type) {
					case 1:
						feverSpr.spriteName = "ft_fever";
						child.SetActive(true);
						break;
					case 2:
						feverSpr.spriteName = "ft_greatfever";
						child.SetActive(true);
						break;
					default:
						child.SetActive(false);
						break;
					}
				}
				else{
					child.SetActive(false);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Plays the tab's open animation with a sound, and registers a callback with SpecifiedTimeCall
	/// at 0.1 that decides what happens next. New card prizes hand endAction to CardObtainView, so
	/// the chain waits for that panel. Any other prize shows its bonus markers and calls endAction
	/// at once.
	/// </summary>
	private void itemOpen(int no, Action endAction = null){
		animCtrl[no].SpecifiedTimeCall(0.1f, ()=>{
			
			// A set is_new_ps alone is enough, and its value is passed on as the pilot chip skin
			// new mark flag.
			if(prizeList[no].type == (int)BattleDropBoxType.UNIT && (prizeList[no].is_new_u == 1 || prizeList[no].is_new_ps == 1)){
				
				SSvUnitBaseData unitData = DataContext.GetUnitBaseData(prizeList[no].id);
				ShowCardObtain(unitData.id, prizeList[no].is_new_ps == 1, endAction);
				
			}else if(prizeList[no].type == (int)BattleDropBoxType.REINFORCE_CARD && prizeList[no].is_new_u == 1){
				SSvReinforceCardBaseData reinforceCardData = DataContext.GetReinforceCardBaseData(prizeList[no].id);
				ShowCardObtain(reinforceCardData.id, false, endAction);

            }
            else if (prizeList[no].type == (int)BattleDropBoxType.PILOT_ELEMENT_ITEM && prizeList[no].is_new_u == 1)
            {
                SSvPilotChipBaseData pilotChipData = DataContext.GetPilotChipBaseData(prizeList[no].id);
                ShowCardObtain(pilotChipData.pilot_chip_id, false, endAction);
                
            }
            else
            {
				// Each active bonus lights the spr_ability_bonus child for its own item ids.
				if(touhaBonus && (prizeList[no].type == (int)BattleDropBoxType.ITEM))
				{
					if(prizeList[no].id == 14 || prizeList[no].id == 17)
					{
						GameObject childObj = GameObjectExtensions.GetChildListRecursively(animCtrl[no].gameObject).Find(
							t => t.name == "spr_ability_bonus"
						);
						if(childObj != null) childObj.gameObject.SetActive(true);
					}
				}
				if(raidBouns && (prizeList[no].type == (int)BattleDropBoxType.ITEM))
				{
					if(prizeList[no].id == 19 || prizeList[no].id == 40)
					{
						GameObject childObj = GameObjectExtensions.GetChildListRecursively(animCtrl[no].gameObject).Find(
							t => t.name == "spr_ability_bonus"
						);
						if(childObj != null) childObj.gameObject.SetActive(true);
					}
				}
				if(kourinBouns && (prizeList[no].type == (int)BattleDropBoxType.ITEM)){
					if(prizeList[no].id == 41){
						GameObject childObj = GameObjectExtensions.GetChildListRecursively(animCtrl[no].gameObject).Find(
							t => t.name == "spr_ability_bonus"
						);
						if(childObj != null) childObj.gameObject.SetActive(true);
					}
				}
				if(endAction!=null){ endAction(); }
			}
		});
		SeManager.PlaySE(SEBattleDef.DISPLAY_CONTAINER, false);
		animCtrl[no].PlayAnim(0);
	}

	/// <summary>
	/// Passes noUnloadFlag as true, so the downloaded character assets stay loaded. The begin
	/// action shows the new mark and hides the ground background. The end action, run when the
	/// panel is destroyed, resumes the chain and restores the background.
	/// </summary>
	private void ShowCardObtain(int bid, bool isNewPilotChipSkinFlag, Action endAction)
	{
		CardObtainView.CallCardObtainAnimationPanel(bid, ()=>{
			CardObtainView.ActivePilotChipSkinNewMark(isNewPilotChipSkinFlag);
			GroundManager.Get().GetBgPrefab.SetActive(false);
		}, ()=>{
			if(endAction!=null){ endAction(); }
			GroundManager.Get().GetBgPrefab.SetActive(true);
		}, true);
	}
}
