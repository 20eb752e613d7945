/*
 * Singleton popup listing up to three mind details of a pilot. CreateWindow instantiates the
 * prefab inside its group and makes the window's close clear that group. OpenMind then fills one
 * slot for each nonzero mind id of the pilot and opens the window. All slots start hidden, so a
 * mind id of 0 leaves its slot hidden.
 */
using UnityEngine;

public class PilotElementWindowMindDetail : SingletonBase<PilotElementWindowMindDetail> 
{
	private const string Group = "skill_change_window";
	
	public enum SkillType
	{
		TOP,
		CENTER,
		BOTTOM,
	}
	
	[SerializeField]
	private WindowBase winBase;
	public WindowBase WinBase { get { return winBase; } }
	
	[SerializeField]
	private CardDetailSkillDetail[] mindSlot;
	
	[SerializeField]
	private UILabel txtTitle;
	
	protected override void OnSingletonAwake()
	{
		foreach(var detail in mindSlot)
		{
			detail.gameObject.SetActive(false);
		}
	}
	
	protected override void OnSingletonDestroy()
	{
	}
	
	/// <summary>
	/// Static because it is assigned from the static CreateWindow; it does nothing when no instance
	/// exists.
	/// </summary>
	private static void OnClickClose(WindowBase win)
	{
		if (SingletonBase<PilotElementWindowMindDetail>.Instance != null)
		{
			SingletonBase<PilotElementWindowMindDetail>.Instance.Close();
		}
	}
	
	private void Close()
	{
		UIManager.ClearGroup(Group);
	}
	
	// マインド詳細をセット
	private void SetMindDetailData(ref CardDetailSkillDetail skillCase, int mindId)
	{		
		txtTitle.text = Localization.Get("PILOT_CHIP_DETAIL_MIND_WINDOW_TXT_TITLE");
		
		skillCase.gameObject.SetActive(true);
		
		var mind = DataContext.GetSkillMindBaseData(mindId);
		
		// Minds are shown with level 0, and the title text is set again for each slot filled.
		skillCase.SkillLv = 0;
		skillCase.SkillName = mind.name;
		skillCase.SkillDetail = mind.detail;
		skillCase.SetNormalRangeType(mind.range);
	}
	
	public static PilotElementWindowMindDetail CreateWindow()
	{
		UIManager.BeginGroup(Group);
		var instance = UIManager.InstantiatePanel("Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_window_pilot_element_detail_mind.prefab").GetComponent<PilotElementWindowMindDetail>();
		UIManager.EndGroup();
		
		instance.WinBase.ClosedDelegate = OnClickClose;
		
		return instance;
	}
	
	public void OpenMind(int pilot_chip_bid)
	{
		var pilot = DataContext.GetPilotChipBaseData(pilot_chip_bid, true);
		if(pilot != null)
		{
			// Slot indices 0, 1 and 2 match TOP, CENTER and BOTTOM, so mindSlot needs at least
			// three entries.
			if(pilot.m_skill_id1 != 0)
			{
				SetMindDetailData(ref mindSlot[0], pilot.m_skill_id1);
			
				var skillMind 					= DataContext.GetSkillMindBaseData(pilot.m_skill_id1);
				
				mindSlot[(int)SkillType.TOP].SetMind( 0, false, 0, true );
				mindSlot[(int)SkillType.TOP].gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(true);
			}
			
			if(pilot.m_skill_id2 != 0)
			{
				SetMindDetailData(ref mindSlot[1], pilot.m_skill_id2);
			
				var mind = DataContext.GetSkillMindBaseData(pilot.m_skill_id2);
				
				mindSlot[(int)SkillType.CENTER].SetMind( 0, false, 0, true );
				mindSlot[(int)SkillType.CENTER].gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(true);
			}
			
			if(pilot.m_skill_id3 != 0)
			{
				SetMindDetailData(ref mindSlot[2], pilot.m_skill_id3);
			
				var mind = DataContext.GetSkillMindBaseData(pilot.m_skill_id3);
				
				mindSlot[(int)SkillType.BOTTOM].SetMind( 0, false, 0, true );
				mindSlot[(int)SkillType.BOTTOM].gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(true);
			}
			
			// The window opens only when base data was found for the id.
			winBase.Open(SECommonDef.NONE, true);
		}
	}
}
