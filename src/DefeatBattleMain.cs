#define RECORD_ACTION_LOG
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SceneList = SceneManager.SceneList;

public class DefeatBattleMain : SingletonBase<DefeatBattleMain>
{
	public const string Group = "event_defeat";

	public const string MainPrefabPath = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_repulsion_battle.prefab";

	private DefeatBattleView view;
	private GameObject skip;

	private bool endscene = false;
    private const string waitFunc = "Wait";

    protected override void OnSingletonAwake()
    {
        BgmManager.StartByType(BGMType.BGM_G02);
        StartCoroutine(waitFunc);

#if RECORD_ACTION_LOG
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_DEFEAT_BATTLE);	// アクション設定：【バトル開始】(レプキャン戦闘開始)
#endif			// RECORD_ACTION_LOG
	}

	protected override void OnSingletonDestroy()
    {
        DestroyView();
		UIManager.ClearGroup(Group);
	}

	private void DestroyView()
    {
		if (view != null)
        {
			GameObject.Destroy(view.gameObject);
			view = null;
		}
		if (skip != null)
        {
			GameObject.Destroy(skip);
			skip = null;
		}
	}

	private void BattleEnd()
    {
		if (!endscene)
        {
			endscene = true;
			SceneManager.ReturnToScene(SceneList.DefeatResult, SceneManager.Type.Object);
		}
	}

	private void CreateView(string path, bool isPanel, List<BattleData> data)
    {
		DestroyView();

		if (isPanel)
        {
			view = UIManager.InstantiatePanel(path, Group).GetComponent<DefeatBattleView>();
		}
        else
        {
			view = (Instantiate(ResourceLoader.Load(path)) as GameObject).GetComponent<DefeatBattleView>();

			var skipListener = skip.GetComponentInChildren<UIEventListener>();
			view.btnSkip = skipListener;
		}
		view.SetData(data);

        //スキップボタン
		view.btnSkip.onClick = (go) => {
            StopCoroutine(waitFunc);
            BattleEnd();
        };
    }

    private IEnumerator Wait()
    {
        var data = DefeatEventData.Instance;
        yield return new WaitUntil(() => { return data.BattleData != null; });

        CreateView(MainPrefabPath, true, data.BattleData);

        Fade.Start(Color.clear, 0.2f);

        yield return new WaitUntil(() => { return view.isFinished; });

        BattleEnd();
    }

	public class CutInData
	{
		public long uniq_id;
		public int card_id;
		public JOB_TYPE jobType;
		public string pilotName;
		public string skillName;
		public string skillText;
		public string pilotTextureName;
		public string pilotLive2dName;
		public string movieName;
		public int voice_id;
		public string voice_name;
		public bool omega;
	}

	public class AbilityInfo
	{
		public string icon;
		public string txt;
		public AbilityInfo(string _icon, string _txt)
		{
			icon = _icon;
			txt = _txt;
		}
	}

	public class BattleData
	{
	    public string damage_player = "0";
		public string damage_enemy = "0";
		public SSvGekitaiHelpUnit[] friends;
		public List<AbilityInfo>[] ability;
        private int ability_id;
        public List<CutInData> cutin;
		public int heal;

		public BattleData(){
			ability = new List<AbilityInfo>[3];
			ability[0] = new List<AbilityInfo>();
			ability[1] = new List<AbilityInfo>();
			ability[2] = new List<AbilityInfo>();
			cutin = new List<CutInData>();
		}

		public void AddAbility(AbilityInfo info){
			ability[ability_id].Add(info);
		}
		public void StartEnemyAttack(){
			ability_id = 1;
		}
		public void EndEnemyAttack(){
			ability_id = 2;
		}

		public void AddCutIn(CutInData data) {
            cutin.Add(data);
        }
	}
}
