/*
 * Runs a single popup that announces a newly learned pilot skill, a skill level-up, or a new unit
 * ability, each shown beside its arena (VS) version. Every Show method follows one order. First,
 * Create instantiates the panel into the skill_notice group when no instance exists and fills the
 * shared unit and pilot fields. Next, the matching Init fills the texts and sets OpenedDelegate,
 * and then a sound plays and the window opens. On open the chosen section appears and
 * contentsTrans animates. Update drives proc, which waits for that animation before playing the
 * finish sound and showing the icon. Closing clears the group, and onCloseAction fires from
 * OnSingletonDestroy.
 */
using UnityEngine;
using System;

public class SkillNotice : SingletonBase<SkillNotice>
{
	/// <summary>
	/// This name is used both to instantiate the panel and to clear it, so the two uses must match.
	/// </summary>
	private const string Group = "skill_notice";
	private const string WinPrefabPath = "Assets/Resources/Prefabs/Common/PopSkillRelated/panel_skill_related.prefab";
	/// <summary>
	/// Appended to every arena-side name.
	/// </summary>
	private const string VsText = "(VS)";

	/// <summary>
	/// Called from OnSingletonDestroy, not directly by the close handler.
	/// </summary>
	public Action onCloseAction;
	public UIEventListener okBtn;

	[SerializeField] private ObjectTransformer contentsTrans;
	[SerializeField] private WindowBase winBase;
	[SerializeField] private UILabel title;
	[SerializeField] private UITexture pilotTex;
	[SerializeField] private GameObject iconAnimObj;
	[SerializeField] private UILabel iconTxt;
	[SerializeField] private UITexture unitTex;
	[SerializeField] private UITexture unitPilotChipTex;
	[SerializeField] private UILabel unitName;
	[SerializeField] private UILabel weaponName;

	[Serializable]
	public class AbilityNotice
	{
		public GameObject obj;
		public UILabel abilityName;
		public UITexture abilityTex;

		public GameObject vsObj;
		public UILabel vsAbilityName;
		public UITexture vsAbilityTex;
	}
	[SerializeField] private AbilityNotice abilityNotice;

	[Serializable]
	class GetSkillNotice
	{
		public GameObject obj;
		public UILabel skilName; // 習得
		public GameObject vsObj;
		public UILabel vsSkilName; // 習得
	}
	[SerializeField] private GetSkillNotice getSkillNotice;

	[Serializable]
	class SkillLvUp
	{
		public GameObject obj;

		public UILabel beforeSkillName; // 変更前
		public UILabel afterSkillName; // 変更後

		public GameObject vsObj;

		public UILabel vsBeforeSkillName; // 変更前
		public UILabel vsAfterSkillName; // 変更後
	}
	[SerializeField] private SkillLvUp skillLvUpNotice;

	[SerializeField] private UILabel skillDetail; // 能力・アビリティ詳細
	[SerializeField] private UILabel vsSkillDetail; // VS能力・アビリティ詳細

	/// <summary>
	/// Its Func is set by ContentsTransforming and polled once per frame from Update.
	/// </summary>
	Procedure proc = new Procedure();

	/// <summary>
	/// All six sections start hidden. When the window opens, the Init for the notice being shown
	/// turns on only its own pair.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		abilityNotice.obj.SetActive(false);
		abilityNotice.vsObj.SetActive(false);
		getSkillNotice.obj.SetActive(false);
		getSkillNotice.vsObj.SetActive(false);
		skillLvUpNotice.obj.SetActive(false);
		skillLvUpNotice.vsObj.SetActive(false);

		contentsTrans.SetPosToDefault_cb();
		iconAnimObj.SetActive(false);
	}

	protected override void OnSingletonDestroy()
	{
		if (onCloseAction != null)
		{
			onCloseAction();
		}
	}

	void Update()
	{
		if (proc != null)
		{
			proc.Execute();
		}
	}

	public static void ShowGetSkill(string title, int unitID, int mindID, int pilot_chip_bid, Action onCloseAction)
	{
		// Create has to run first: it makes sure an instance exists and sets the shared fields
		// before GetSkillInit is called on Instance.
		Create(title, unitID, pilot_chip_bid, onCloseAction);
		SingletonBase<SkillNotice>.Instance.GetSkillInit(mindID);
		SeManager.PlaySE(SECommonDef.QUEST_OPEN);
		SingletonBase<SkillNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
	}

	public static void ShowSkillLvUp(string title, int unitID, int mindID, int mindID2, int pilot_chip_bid, Action onCloseAction)
	{
		Create(title, unitID, pilot_chip_bid, onCloseAction);
		// mindID is the skill before the level-up and mindID2 the one after. The detail texts
		// describe mindID2.
		SingletonBase<SkillNotice>.Instance.SkillLvUpInit(mindID, mindID2);
		SeManager.PlaySE(SECommonDef.QUEST_OPEN);
		SingletonBase<SkillNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
	}

	public static void ShowGetAbility(string title, int unitID, int abilityID, int pilot_chip_bid, Action onCloseAction)
	{
		var skill = Create(title, unitID, pilot_chip_bid, onCloseAction);
		SingletonBase<SkillNotice>.Instance.GetAbilityInit(abilityID);
		SeManager.PlaySE(SECommonDef.QUEST_OPEN);
		SingletonBase<SkillNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
	}

	// window終了時にDetroy
	public static void DestoryNotice()
	{
		// CommonInit wires this to the window's close, so closing the notice clears its whole
		// group.
		UIManager.ClearGroup(Group);
	}

	static SSvUnitBaseData Create(string title, int unitID, int pilot_chip_bid, Action onCloseAction)
	{
		// The panel is instantiated only when no instance exists. An existing panel is reused and
		// initialised again.
		if (SingletonBase<SkillNotice>.Instance == null)
		{
			// 画面生成
			UIManager.InstantiatePanel(WinPrefabPath, Group); 
		}
		return SingletonBase<SkillNotice>.Instance.CommonInit(title, unitID, pilot_chip_bid, onCloseAction);
	}

	SSvUnitBaseData CommonInit(string title, int unitID, int pilot_chip_bid, Action onCloseAction)
	{
		this.onCloseAction = onCloseAction;
		this.title.text = title;

		// pilot_chip_bidがあれば顔変える
		var unit = DataContext.GetUnitBaseData(unitID);
		var chip = DataContext.GetPilotChipBaseData(pilot_chip_bid, true);
		string img_p = unit.img_p;
		// When a pilot chip has an image, that image replaces the unit's pilot face and the chip
		// face goes into unitPilotChipTex. A chip without an image clears that texture. With no
		// chip, unitPilotChipTex is left as it was.
		if (chip != null)
		{
			if (chip.image != string.Empty)
			{
				img_p = chip.image;
				TextureLoader.SetID(unitPilotChipTex, TextureUtil.Path.PILOT_ELEMENT_FACE, pilot_chip_bid);
			}
			else
			{
				unitPilotChipTex.mainTexture = null;
			}
		}
		
		TextureLoader.SetID(unitTex, TextureUtil.Path.UNIT_ICON, unitID);
		unitName.text = unit.m_name;
		weaponName.text = unit.w_name;

		// MakePixelPerfect runs in the load callback, so the size follows the texture that was
		// loaded.
		TextureLoader.SetBasename(pilotTex, TextureUtil.Path.PILOT_M, img_p, () =>
		{
			pilotTex.MakePixelPerfect();
		});

		// Assigning ClosedDelegate and okBtn.onClick on every init keeps only the handlers from
		// the latest Show call.
		winBase.ClosedDelegate = delegate (WindowBase wBase)
		{
			DestoryNotice();
		};

		okBtn.onClick = delegate (GameObject self)
		{
			winBase.Close(SECommonDef.NONE);
		};

		return unit;
	}

	void GetSkillInit(int mindID)
	{
		// The normal and arena entries are looked up by the same mindID.
		var skill = DataContext.GetSkillMindBaseData(mindID);
		getSkillNotice.skilName.text = skill.name;
		skillDetail.text = skill.detail;
		iconTxt.text = Localization.Get("NOTICE_LEARNING_ICON");
		var vsSkill = DataContext.GetSkillMindArenaBaseData(mindID);
		getSkillNotice.vsSkilName.text = vsSkill.name + VsText;
		vsSkillDetail.text = vsSkill.detail;

		// Sections are shown only once the window reports that it has opened.
		winBase.OpenedDelegate = delegate (WindowBase wBase)
		{
			getSkillNotice.obj.SetActive(true);
			getSkillNotice.vsObj.SetActive(true);

			ContentsTransforming(contentsTrans, delegate ()
			{
				SeManager.PlaySE(SECommonDef.MISSION_CLEAR);
				iconAnimObj.gameObject.SetActive(true);
			});
		};
	}

	void SkillLvUpInit(int mindID, int mindID2)
	{
		var skill = DataContext.GetSkillMindBaseData(mindID);
		skillLvUpNotice.beforeSkillName.text = skill.name;
		var skill2 = DataContext.GetSkillMindBaseData(mindID2);
		skillLvUpNotice.afterSkillName.text = skill2.name;
		skillDetail.text = skill2.detail;
		iconTxt.text = Localization.Get("NOTICE_POWER_MIND_ICON");
		var vsSkill = DataContext.GetSkillMindArenaBaseData(mindID);
		skillLvUpNotice.vsBeforeSkillName.text = vsSkill.name + VsText;
		var vsSkill2 = DataContext.GetSkillMindArenaBaseData(mindID2);
		skillLvUpNotice.vsAfterSkillName.text = vsSkill2.name + VsText;
		vsSkillDetail.text = vsSkill2.detail;

		winBase.OpenedDelegate = delegate (WindowBase wBase)
		{
			skillLvUpNotice.obj.SetActive(true);
			skillLvUpNotice.vsObj.SetActive(true);

			ContentsTransforming(contentsTrans, delegate ()
			{
				SeManager.PlaySE(SECommonDef.MISSION_CLEAR);
				iconAnimObj.gameObject.SetActive(true);
			});
		};
	}

	 void GetAbilityInit(int abilityID)
	{
		// Ability icons are loaded by basename from the icon field rather than by id.
		var ability = DataContext.GetSkillUnitBaseData(abilityID);
		TextureLoader.SetBasename(abilityNotice.abilityTex, TextureUtil.Path.ABILITY_ICON, ability.icon);
		abilityNotice.abilityName.text = ability.name;
		skillDetail.text = ability.detail;
		iconTxt.text = Localization.Get("NOTICE_ABILITY_ICON");
		var vsAbility = DataContext.GetSkillUnitArenaBaseData(abilityID, true);
		TextureLoader.SetBasename(abilityNotice.vsAbilityTex, TextureUtil.Path.ABILITY_ICON, vsAbility.icon);
		abilityNotice.vsAbilityName.text = vsAbility.name + VsText;
		vsSkillDetail.text = vsAbility.detail;
		iconTxt.text = Localization.Get("NOTICE_ABILITY_ICON");

		winBase.OpenedDelegate = delegate (WindowBase wBase)
		{
			abilityNotice.obj.SetActive(true);
			abilityNotice.vsObj.SetActive(true);

			ContentsTransforming(contentsTrans, delegate ()
			{
				SeManager.PlaySE(SECommonDef.MISSION_CLEAR);
				iconAnimObj.gameObject.SetActive(true);
			});
		};
	}

	/// <summary>
	/// With a null trans nothing animates and onFinshed never runs. Otherwise proc.Func checks
	/// IsTransforming each frame. Once it returns false, Func runs onFinshed and clears itself, so
	/// the callback fires once.
	/// </summary>
	void ContentsTransforming(ObjectTransformer trans, Action onFinshed)
	{
		if (trans != null)
		{
			trans.gameObject.SetActive(true);
			trans.TransformToTarget_cb(true);
			proc.Func = delegate ()
			{
				if (trans.IsTransforming()) return;
				if (onFinshed != null) { onFinshed(); }
				proc.Func = null;
			};
		}
	}
}
