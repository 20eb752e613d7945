/*
 * Plays a one-card acquisition presentation on one shared panel. A static call creates or reuses
 * the panel, then a chain of steps runs: a new-card animation, a fade-in of a cover texture,
 * loading of the card's data and assets, a fade-out, and then the stage, status and rarity
 * animations. Each step hands over by assigning the next one to proc.Func, and Update calls
 * proc.Execute once per frame; a step that waits on an animation returns early until the animation
 * stops. Units and captains wait for a character download and get a 3D model controller, while
 * other card types start at once. When the panel is destroyed, OnDestroy clears the shared
 * instance and invokes EndAction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CardObtainView : MonoBehaviour {
	/// <summary>
	/// Presentation data for one rarity. InitData looks it up by rarity in effectDir and applies
	/// raritySprite to the rarity icon.
	/// </summary>
	public class EffectInfo
	{
		public Color  color;
		public string colorSprite;
		public string raritySprite;
		
		public EffectInfo(Color col, string csp, string rsp)
		{
			color        = col;
			colorSprite  = csp;
			raritySprite = rsp;
		}
	}
	
	public Shader RenderTexShader;
	public Shader TexShader;
	
	public Action BeginAction;
	public Action EndAction;
	
	public UIEventListener m_coli_finish;

	/// <summary>
	/// The one shared panel. CallCardObtainAnimationPanel sets it and OnDestroy clears it, so the
	/// other static helpers do nothing, or report false, while it is null.
	/// </summary>
	private static CardObtainView inst = null;

	public static CardObtainView Inst
	{
		get{ return inst; }
	}
	
	private const string Group = "card_obtain";
	private const string cardObtainPath = "Assets/Design/MenuUI/MenuFlow/CardObtain/Prefab/panel_card_obtain.prefab";
	private const string cardObtain3DBase = "Assets/Design/MenuUI/MenuFlow/CardObtain/Prefab/3d_model.prefab";
	private const int CARD_TYPE_PILOT_ELEMENT = 6;
	/// <summary>
	/// Pilot elements have no rarity of their own. This value is stored in rarity so that effectDir
	/// and the sound switch give them their -1 entries.
	/// </summary>
	private const int m_PILOT_ELEMENT_RARITY = -1;
	
	[SerializeField]
	private UILabel hp;
	[SerializeField]
	private UILabel atk;
	[SerializeField]
	private UILabel def;
	[SerializeField]
	private UILabel agi;
	[SerializeField]
	private UILabel pilotName;
	[SerializeField]
	private UILabel robotName;
	[SerializeField]
	private UILabel weaponName;
	[SerializeField]
	private UITexture robotTex;
	[SerializeField]
	private UITexture pilotTex;
	[SerializeField]
	private UISprite m_rarity_icon;

	[SerializeField]
	private Animation m_anim_new;
	[SerializeField]
	private Animation m_anim_stage;
	[SerializeField]
	private Animation m_anim_rarity;
	[SerializeField]
	private Animation m_anim_pilot;
	[SerializeField]
	private Animation m_anim_status;
	[SerializeField]
	private Animation m_anim_next;

	private CardObtainModelController cardModelCtrl;

	/// <summary>
	/// Keyed by the rarity read from the card's base data, plus -1 for pilot elements. A rarity
	/// missing from the table leaves the rarity icon sprite as it was.
	/// </summary>
	private readonly Dictionary<int, EffectInfo> effectDir = new Dictionary<int, EffectInfo>()
	{
        { 0, new EffectInfo(Color.blue, "sprite_sphere_orange", "panel_gachaget_font_new_1") },
        { 1, new EffectInfo(Color.blue, "sphere", "panel_gachaget_font_rank_c") },
        { 2, new EffectInfo(Color.blue, "sphere", "panel_gachaget_font_rank_uc") },
        { 3, new EffectInfo(Color.blue, "sphere_blue", "panel_gachaget_font_rank_r") },
        { 4, new EffectInfo(Color.green, "sphere_green", "panel_gachaget_font_rank_sr") },
        { 5, new EffectInfo(Color.red, "sphere_red", "panel_gachaget_font_rank_ssr") },
        { 6, new EffectInfo(Color.red, "sphere_red", "panel_gachaget_font_rank_ssr") },
        { 7, new EffectInfo(Color.blue, "sphere_blue", "panel_gachaget_font_rank_r_p") },
        { 8, new EffectInfo(Color.blue, "sphere_blue", "panel_gachaget_font_rank_r_pp") },
        { 9, new EffectInfo(Color.green, "sphere_green", "panel_gachaget_font_rank_sr_p") },
        { 10, new EffectInfo(Color.green, "sphere_green", "panel_gachaget_font_rank_sr_pp") },
        { -1, new EffectInfo(Color.blue, "sphere_blue", "panel_gachaget_font_rank_pilot_element") },
	};

	[SerializeField]
	private GameObject m_obj_name_machine;
	[SerializeField]
	private GameObject m_obj_name_chara;

	[SerializeField]
	private GameObject m_obj_name_weapon;

	[SerializeField]
	private GameObject m_obj_hp;
	[SerializeField]
	private GameObject m_obj_atk;
	[SerializeField]
	private GameObject m_obj_def;
	[SerializeField]
	private GameObject m_obj_agi;

	[SerializeField]
	private UILabel m_txt_label_atk;

	[SerializeField]
	private UITexture m_system_tex;

	[SerializeField]
	private GameObject step2Obj;
	[SerializeField]
	private GameObject specificIcon;
	[SerializeField]
	private UISprite m_pilot_chip_skin_new_mark;

	/// <summary>
	/// fadeIn and fadeOut choose whether the cover texture animates in and out; when one is false,
	/// that fade finishes on its first frame. fadeSpeed is the alpha change per second, so a value
	/// of 2 gives a half-second fade.
	/// </summary>
	public bool fadeIn;
	public bool fadeOut;
	public float fadeSpeed;

	private Procedure proc = new Procedure();

	/// <summary>
	/// Set only through CharaQuestOpen. When true, TouchEnd may show the unit quest unlock notices
	/// instead of waiting for a tap.
	/// </summary>
	private bool questOpenFlag = false;
	/// <summary>
	/// When true, OnDestroy leaves the downloaded character assets loaded.
	/// </summary>
	private bool noUnlodFlag = false;
	/// <summary>
	/// Stays -1 until DownLoadChara maps the ID type. An ID type outside that switch keeps the
	/// previous value.
	/// </summary>
	private int cardType = -1;
	private int rarity = 0;
	/// <summary>
	/// Set to false by CallCardObtainAnimationPanel and to true by TouchEnd; IsPanelPlaying reports
	/// its negation.
	/// </summary>
	private bool isAnimEnd = false;
	private bool m_isMaxParam = false;
	private int m_cardID = -1;
	
	// Use this for initialization
	void Awake () 
	{
		// Hide the parts that later steps reveal: step2Obj in StartFadeOutAnim and the status
		// block in StartStatusAnim. The specific icon is set again only for units.
		this.step2Obj.gameObject.SetActive(false);
		this.specificIcon.gameObject.SetActive(false);
		this.m_anim_status.gameObject.SetActive(false);
		SetActivePilotChipSkinNewMark(false);
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Each step advances by replacing proc.Func, so this call runs whichever step is current.
		if(null!=proc){
			proc.Execute();
		}
	}

	void OnDestroy()
	{
		// The 3D model was instantiated as its own root object in DownLoadChara, so it is
		// destroyed here rather than along with the panel.
		if(cardModelCtrl!=null){
			GameObject.Destroy(cardModelCtrl.gameObject);
		}
		if(!noUnlodFlag){
			CharaDownloader.UnLoad(true);
		}
		// Clearing inst lets the next CallCardObtainAnimationPanel build a fresh panel.
		inst = null;
		if(EndAction!=null){ EndAction(); }
	}
	
	/// <summary>
	/// Opens the panel, or reuses the existing one, replaces its begin and end actions, and starts
	/// the chain from StartNewAnim. A call made while the panel is still playing therefore restarts
	/// the chain and overwrites the earlier EndAction. A force_depth above 0 overrides the panel
	/// depth; 0 or -1 keeps the prefab's depth.
	/// </summary>
	public static void CallCardObtainAnimationPanel(int base_id, Action beginAction = null, Action endAction = null, bool noUnloadFlag = false, int force_depth = -1, bool isMaxParam_ = false)
	{
		if(Inst==null)
		{
			// Creating the panel inside this group lets CloseCardObtainAnimationPanel clear it by
			// group name.
			UIManager.BeginGroup(Group);
			CardObtainView go = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(cardObtainPath)).GetComponent<CardObtainView>();

			inst = go;
			UIManager.EndGroup();
		}
		inst.isAnimEnd = false;
		inst.BeginAction = beginAction;
		inst.EndAction = endAction;
		inst.StartNewAnim(base_id);
		// These are set after StartNewAnim, which only plays the first animation and queues a
		// step. InitData and OnDestroy read them only on later frames.
		inst.m_isMaxParam = isMaxParam_;
		inst.noUnlodFlag = noUnloadFlag;
		if(force_depth > 0){
			inst.GetComponent<UIPanel>().depth = force_depth;
		}
	}
	
	public static void CloseCardObtainAnimationPanel()
	{
		UIManager.ClearGroup(Group);
	}

	public static bool IsPanelPlaying(){
		if(inst!=null){
			return !inst.isAnimEnd;
		}
		return false;
	}

	public static void CharaQuestOpen()
	{
		if(inst!=null){
			inst.questOpenFlag = true;
		}
	}

	public static void ActivePilotChipSkinNewMark(bool active)
	{
		if(inst!=null){
			inst.SetActivePilotChipSkinNewMark(active);
		}
	}

	/// <summary>
	/// Maps the base ID to a card type. Support, reinforce and pilot element cards start at once;
	/// units and captains first make sure the 3D model controller exists, and start only when the
	/// character download calls back. No step is queued while the download is pending.
	/// </summary>
	void DownLoadChara(int card_bid)
	{
		m_cardID = card_bid;
		switch(StructDefExtentions.GetIDType(card_bid)){
		case DataStruct.IDType.Unit:
			cardType = GameDef.CARD_TYPE_UNIT;
			break;
		case DataStruct.IDType.Captain:
			cardType = GameDef.CARD_TYPE_CAPTAIN;
			break;
		case DataStruct.IDType.Support:
			cardType = GameDef.CARD_TYPE_SUPPORT;
			break;
		case DataStruct.IDType.Reinforce:
			cardType = GameDef.CARD_TYPE_REINFORCE;
			break;
		case DataStruct.IDType.PilotElement:
			cardType = CARD_TYPE_PILOT_ELEMENT;
			break;
		}

		if(	cardType == GameDef.CARD_TYPE_SUPPORT || 
			cardType == GameDef.CARD_TYPE_REINFORCE ||
			cardType == CARD_TYPE_PILOT_ELEMENT){
			StartAnimation(card_bid);
		}else{
			// Created once and reused across calls; OnDestroy destroys it.
			if(cardModelCtrl==null){
				cardModelCtrl = (Instantiate(ResourceLoader.Load(cardObtain3DBase)) as GameObject).GetComponent<CardObtainModelController>();
			}

			CharaDownloader.DownLoad(new int[]{card_bid}, ()=>{
				StartAnimation(card_bid);
			});
		}
	}

	/// <summary>
	/// Runs BeginAction before InitData so callers can adjust the scene, and refills the step chain
	/// that was emptied before the download.
	/// </summary>
	void StartAnimation(int card_bid){
		if(BeginAction!=null){ BeginAction(); }

		proc.Func = InitData;
	}
	
	/// <summary>
	/// Fills the labels and textures for the current cardType from its base data and records its
	/// rarity, all in one step, then hands over to StartFadeOutAnim. Textures load asynchronously,
	/// so their sizing happens in the loader callbacks.
	/// </summary>
	void InitData()
	{
		// Reset so that a card type matched by none of the branches below uses the rarity 0 effect
		// entry.
		rarity = 0;

		if(cardType == GameDef.CARD_TYPE_UNIT)
		{

			SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(m_cardID);

			robotName.text = unitBaseData.m_name;
			weaponName.text = unitBaseData.w_name;
			pilotName.text = unitBaseData.p_name;

			// In max mode, a fresh SSvUnit holding only the base ID is passed to GetMaxStatus and
			// its returned stats are shown. Otherwise the base data's starting stats are shown.
			if(m_isMaxParam){
				SSvUnit unit = new SSvUnit();
				unit.bid = m_cardID;
				unit = StructDefExtentions.GetMaxStatus(unit);

				hp.text = unit.m_hp.ToString();
				atk.text = unit.m_atk.ToString();
				def.text = unit.m_def.ToString();
				agi.text = unit.m_agi.ToString();
			}else{

				hp.text = unitBaseData.hp_s.ToString();
				atk.text = unitBaseData.atk_s.ToString();
				def.text = unitBaseData.def_s.ToString();
				agi.text = unitBaseData.agi_s.ToString();
			}

			// Units show a rendered 3D model, so the texture takes the 1136x640 size, the render
			// texture shader and a 40-unit upward offset. The other types show a flat icon with
			// TexShader.
			robotTex.width = 1136;
			robotTex.height = 640;
			robotTex.shader = RenderTexShader;
			robotTex.transform.localPosition = Vector3.up*40;
			cardModelCtrl.InstanceUnit(unitBaseData, robotTex);

			specificIcon.SetActive(unitBaseData.IsSpecificAbility(StructDefExtentions.SpecificAbilityType.ALL));

			TextureLoader.SetBasename(pilotTex, TextureUtil.Path.PILOT_M, unitBaseData.img_p, ()=>{
				pilotTex.MakePixelPerfect();
				pilotTex.gameObject.transform.localScale = 1.07f*Vector2.one;
			});
			rarity = unitBaseData.rarity;
		}
		else if(cardType == GameDef.CARD_TYPE_CAPTAIN)
		{
			SSvCaptainBaseData captainBaseData = DataContext.GetCaptainBaseData(m_cardID);
			
			robotName.text = captainBaseData.ship_name;
			pilotName.text = captainBaseData.cap_name;
			hp.text = captainBaseData.hp.ToString();
			// Captains show rec in the atk row, and StatusInfo relabels that row as recover.
			atk.text = captainBaseData.rec.ToString();
			
			robotTex.shader = TexShader;
			TextureLoader.SetID(robotTex, TextureUtil.Path.SHIP_V, captainBaseData.id, ()=>{
				robotTex.MakePixelPerfect();
			});

			TextureLoader.SetBasename(pilotTex, TextureUtil.Path.CAPTAIN_M, captainBaseData.img_c, ()=>{
				pilotTex.MakePixelPerfect();
				pilotTex.gameObject.transform.localScale = 1.07f*Vector2.one;
			});
			rarity = captainBaseData.rarity;
		}
		else if(cardType == GameDef.CARD_TYPE_SUPPORT)
		{
			SSvSupportBaseData supportBaseData = DataContext.GetSupportBaseData(m_cardID);
			
			robotName.text = supportBaseData.name;
			
			robotTex.shader = TexShader;
			TextureLoader.SetID(robotTex, TextureUtil.Path.SUPPORT_ICON, m_cardID, ()=>{
				robotTex.MakePixelPerfect();
				// Support, reinforce and pilot element icons are made visible only once their
				// texture has loaded.
				robotTex.gameObject.SetActive(true);
			});
			rarity = supportBaseData.rarity;
		}
		else if(cardType == GameDef.CARD_TYPE_REINFORCE)
		{
			SSvReinforceCardBaseData reinforceBaseData = DataContext.GetReinforceCardBaseData(m_cardID);
			
			robotName.text = reinforceBaseData.name;

			robotTex.shader = TexShader;
			TextureLoader.SetID(robotTex, TextureUtil.Path.REINFORCE_ICON, m_cardID, ()=>{
				robotTex.MakePixelPerfect();
				robotTex.gameObject.SetActive(true);
			});
			rarity = reinforceBaseData.rarity;
		}
		else if(cardType == CARD_TYPE_PILOT_ELEMENT)
		{
			var baseData = DataContext.GetPilotChipBaseData(m_cardID, true);

			robotName.text = baseData.pilot_chip_name;
	        
	        robotTex.shader = TexShader;
	        TextureLoader.SetID(robotTex, TextureUtil.Path.PILOT_ELEMENT_ICON, m_cardID, ()=>{
				robotTex.MakePixelPerfect();
				robotTex.gameObject.SetActive(true);
			});
			rarity = m_PILOT_ELEMENT_RARITY;
		}

		EffectInfo tmpEffectInfo = null;
		if(effectDir.TryGetValue(rarity, out tmpEffectInfo)){
			m_rarity_icon.spriteName = tmpEffectInfo.raritySprite;
		}
		proc.Func = StartFadeOutAnim;
	}

	/// <summary>
	/// Plays the sound and the opening animation, then polls each frame until the animation stops
	/// before starting the fade-in.
	/// </summary>
	void StartNewAnim(int card_bid)
	{
		SeManager.PlaySE(SECommonDef.CARD_OBTAIN_R_1);
		m_anim_new.Play();
		proc.Func = ()=>{
			if(m_anim_new.isPlaying == true)return;
			StartFadeInAnim(card_bid);
		};
	}
	
	/// <summary>
	/// alpha lives in the closure, so each frame raises it by fadeSpeed times the frame time, up to
	/// 1. With fadeSpeed 2 at 60 fps it gains about 0.033 per frame and ends after about 30 frames.
	/// Once the cover is opaque, one more step clears proc.Func before calling DownLoadChara, so
	/// that step does not repeat.
	/// </summary>
	void StartFadeInAnim(int card_bid)
	{
		m_system_tex.gameObject.SetActive(true);
		float alpha = fadeIn? 0 : 1;
		m_system_tex.alpha = alpha;
		proc.Func = ()=>{
			alpha = Mathf.Min(alpha += fadeSpeed*Time.deltaTime, 1.0f);
			m_system_tex.alpha = alpha;
			if(alpha >= 1)
			{
				proc.Func = ()=>{ 
					proc.Func = null;
					DownLoadChara(card_bid);
				};
			}
		};
	}
	
	/// <summary>
	/// Reveals step2Obj under the cover, then lowers the cover's alpha from 1, or from 0 when
	/// fadeOut is false, which ends at once. At 0 it hides the cover and moves to the stage
	/// animation.
	/// </summary>
	void StartFadeOutAnim()
	{
		step2Obj.gameObject.SetActive(true);
		float alpha = fadeOut ? 1 : 0;
		proc.Func = ()=>{
			alpha = Mathf.Max(alpha -= fadeSpeed*Time.deltaTime, 0);
			m_system_tex.alpha = alpha;
			if(alpha <= 0)
			{
				m_system_tex.gameObject.SetActive(false);
				proc.Func = StartStageAnim;
			}
		};
	}
	
	void StartStageAnim(){
		m_anim_stage.Play();
		proc.Func = StartStatusAnim;
	}
	
	/// <summary>
	/// Waits for the stage animation to finish, then shows the stat rows for the card type, plays
	/// the status animation and plays a sound chosen by rarity.
	/// </summary>
	void StartStatusAnim()
	{
		if(m_anim_stage.isPlaying) return;
		
		StatusInfo();
		m_anim_status.gameObject.SetActive(true);
		m_anim_status.Play();

		// Rarities not listed, such as 0 and 6, play no sound here.
		switch (rarity)
		{
		case 1:
		case 2:
			SeManager.PlaySE(SECommonDef.CARD_OBTAIN_CUC);
			break;
		case -1:
		case 3:
		case 7:
		case 8:
			SeManager.PlaySE(SECommonDef.CARD_OBTAIN_R);
			break;
		case 4:
		case 9:
		case 10:
			SeManager.PlaySE(SECommonDef.CARD_OBTAIN_SR);
			break;
		case 5:
			SeManager.PlaySE(SECommonDef.CARD_OBTAIN_SSR);
			break;
		}
		
		proc.Func = StartEndAnim;
	}
	
	/// <summary>
	/// Acts only on a frame where the status animation is playing. It starts the unit model's
	/// animation 0, the rarity animation and, for units and captains, the pilot animation, then
	/// moves to TouchEnd. On any other frame it does nothing and stays the current step.
	/// </summary>
	void StartEndAnim()
	{
		if(m_anim_status.isPlaying == true)
		{
			if(cardType == GameDef.CARD_TYPE_UNIT){
				cardModelCtrl.DefaultObjAnimCtrl.PlayAnim(0);
			}

			m_anim_rarity.gameObject.SetActive(true);
			m_anim_rarity.Play();
			
			if(cardType == GameDef.CARD_TYPE_UNIT || cardType == GameDef.CARD_TYPE_CAPTAIN)
			{
				m_anim_pilot.gameObject.SetActive(true);
				m_anim_pilot.Play();
			}
			
			proc.Func = TouchEnd;
		}
	}
	
	/// <summary>
	/// Waits for the rarity animation, then marks the panel done and stops the chain. Only if
	/// CharaQuestOpen was called and the card's first unit quest has open_lv 0 does it chain the
	/// unlock notice and the ability notice, closing afterwards. Otherwise the finish collider
	/// closes the panel on tap and the next prompt plays.
	/// </summary>
	void TouchEnd()
	{
		if(m_anim_rarity.isPlaying) return;
		
		isAnimEnd = true;

		SSvQuestUnitBaseData[] quest_list = DataContext.GetUnitQuestBasedata(m_cardID, true);
		if(questOpenFlag && quest_list!=null && quest_list.Length > 0 && quest_list[0] != null && quest_list[0].open_lv==0)
		{
			UnlockNotice.ShowUnitQuestUnlock(Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_TITLE"), Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_MESSAGE"),m_cardID, quest_list[0].drama_id, ()=>{
				UnlockUnitQuestNotification(m_cardID, quest_list[0].drama_id, ()=>{
					OnClickReturn_cb(null);
				});
			});
		}
		else
		{
			m_coli_finish.onClick = OnClickReturn_cb;
			m_anim_next.gameObject.SetActive(true);
			m_anim_next.Play();
		}
		
		proc.Func = null;
	}

	/// <summary>
	/// Shows the ability reward for the quest with this drama. When no such quest exists, the
	/// callback runs directly so the close still happens.
	/// </summary>
	void UnlockUnitQuestNotification(int unitId, int dramaId, Action onFinished)
	{
		SSvQuestUnitBaseData baseData = GetUnitQuestDramaSkill(unitId, dramaId);

		if(baseData != null)
		{
			OpenRewardWindow(baseData, onFinished);
		}
		else if(onFinished != null)
		{
			onFinished();
		}
	}

	/// <summary>
	/// A skill_id of 0 means there is no ability to announce. Either way, onFinished is passed on
	/// to SkillNotice or called here.
	/// </summary>
	static void OpenRewardWindow(SSvQuestUnitBaseData questBase, Action onFinished)
	{
		if(questBase != null && questBase.skill_id != 0)
		{
			SkillNotice.ShowGetAbility(Localization.Get("NOTICE_ABILITY_TITLE"), questBase.unit_id, questBase.skill_id, (int)SKILL_DISPLAY_CATEGORY.UNLOCK_CARD, onFinished);
		}
		else if(onFinished != null)
		{
			onFinished();
		}
	}
	
	/// <summary>
	/// Returns the first unit quest whose drama_id equals dramaId, or null when none matches or
	/// when dramaId is positive and there is no quest data.
	/// </summary>
	SSvQuestUnitBaseData GetUnitQuestDramaSkill(int unitId, int dramaId)
	{
		SSvQuestUnitBaseData[] unit_quest_bd = DataContext.GetUnitQuestBasedata(unitId);
		
		if(dramaId > 0 && unit_quest_bd == null)
		{
			return null;
		}

		return Array.Find(unit_quest_bd, t => t.drama_id == dramaId );
	}
	
	/// <summary>
	/// Closes through the group used at creation rather than by destroying this object directly.
	/// </summary>
	void OnClickReturn_cb(GameObject obj)
	{
		CardObtainView.CloseCardObtainAnimationPanel();
	}

    
	/// <summary>
	/// Units show every row. Captains show the chara name, HP and the atk row relabelled as
	/// recover. Other types hide all of these rows and leave the atk label text as it was.
	/// </summary>
	void StatusInfo()
	{
		m_obj_name_weapon.SetActive(cardType == GameDef.CARD_TYPE_UNIT);
		m_obj_name_chara.SetActive(cardType == GameDef.CARD_TYPE_UNIT || cardType == GameDef.CARD_TYPE_CAPTAIN);
		m_obj_hp.SetActive(cardType == GameDef.CARD_TYPE_UNIT || cardType == GameDef.CARD_TYPE_CAPTAIN);
		m_obj_atk.SetActive(cardType == GameDef.CARD_TYPE_UNIT || cardType == GameDef.CARD_TYPE_CAPTAIN);
		m_obj_def.SetActive(cardType == GameDef.CARD_TYPE_UNIT);
		m_obj_agi.SetActive(cardType == GameDef.CARD_TYPE_UNIT);
		
		if(cardType == GameDef.CARD_TYPE_CAPTAIN){
			m_txt_label_atk.text = Localization.Get("CARD_DETAIL_PARAM_RECOVER");
		}else if(cardType == GameDef.CARD_TYPE_UNIT){
			m_txt_label_atk.text = Localization.Get("CARD_DETAIL_PARAM_ATK");
		}
	}

	/// <summary>
	/// The null check makes this do nothing when the mark is not assigned.
	/// </summary>
	void SetActivePilotChipSkinNewMark(bool active)
	{
		if(m_pilot_chip_skin_new_mark != null){
			m_pilot_chip_skin_new_mark.gameObject.SetActive(active);
		}
	}
}
