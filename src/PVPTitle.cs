/*
 * Drives the intro title panel at the start of a battle. CreateTitle instantiates the prefab into
 * the battle_title UI group. ShowTitle picks the PvP or quest layout from the vs type, fills in
 * its labels or leader portraits and starts the matching animation. WaitTitle is then polled until
 * the player taps skip or a three-second countdown runs out, and HideTitle clears the group. The
 * countdown only advances when WaitTitle is called, because WaitTitle is the only caller of the
 * closure ShowTitle installs.
 */
using UnityEngine;
using Battle;

using Emblem;

using System;

//タイトル
public class PVPTitle : MonoBehaviour
{
    /// <summary>
    /// The serialized widgets for one side of the PvP header: a name label, a leader portrait
    /// texture and an emblem controller.
    /// </summary>
    [Serializable]
    public class CharaInfo
    {
        public UILabel useName;
        public UITexture leaderTex;
        public Emblem.Controller emblemCtrl;
    }

    private const string PrefabPath = "Assets/Design/Prefabs/Battle/panel_pvp_title.prefab";
    private const string Group = "battle_title";
    private Func<bool> SkipCountAction = null;
    private Action ClearTitleAtion = null;
    [SerializeField]
    private GameObject pvpParentObj;
    [SerializeField]
    private GameObject questParentObj;
    [SerializeField]
    private Animation pvpAnim;
    [SerializeField]
    private Animation questAnim;
    [SerializeField]
    private UIEventListener skipTitle;
    [SerializeField]
    private CharaInfo playerInfo;
    [SerializeField]
    private CharaInfo enemyInfo;

    [SerializeField]
    private UILabel questTitle;
    [SerializeField]
    private UILabel questSubTitle;
    [SerializeField]
    private UILabel questEpisodeTitle;

    /// <summary>
    /// Set to 3 seconds only in Awake, which is also the only place skip is cleared. Calling
    /// ShowTitle again on the same panel continues from whatever time remains.
    /// </summary>
    private float skipTitleCount;
    private bool skip;


    private void Awake()
    {
        skip = false;
        skipTitleCount = 3.0f;
        // Tapping only raises the flag. The next WaitTitle call sees it and returns true.
        skipTitle.onClick = (self) => 
        {
            skip = true;
        };
    }
    private void Update()
    {
        if(ClearTitleAtion != null)
        {
            ClearTitleAtion();
        }
    }
    //タイトル用プレハブを生成
    public static PVPTitle CreateTitle()
    {
        var panel = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<PVPTitle>();
        return panel;
    }

    public static void ClearTitle()
    {
        UIManager.ClearGroup(Group);
    }

    public void ShowTitle()
    {
        // BATTLE, RIVAL, REVENGE and GUILD show the PvP header, while SEIHA_QUEST and MULTI show
        // the quest header. Any other vs type leaves both objects as the prefab set them.
        switch (BattleDataManager.vs_data.vs_type)
        {
            case VsDataManager.VSType.BATTLE:
            case VsDataManager.VSType.RIVAL:
            case VsDataManager.VSType.REVENGE:
                pvpParentObj.SetActive(true);
                questParentObj.SetActive(false);
                break;
            case VsDataManager.VSType.SEIHA_QUEST:
            case VsDataManager.VSType.MULTI:
                pvpParentObj.SetActive(false);
                questParentObj.SetActive(true);
                break;
            case VsDataManager.VSType.GUILD:
                pvpParentObj.SetActive(true);
                questParentObj.SetActive(false);
                break;
        }
        if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST)
        {
            questTitle.text = Localization.Get("PVP_ARENA_SEIHA_TITLE");
            questSubTitle.text =  BattleDataManager.vs_data.VsSeihaQuestBase.name;
            questEpisodeTitle.text = string.Format(Localization.Get("PVP_ARENA_SEIHA_WAVE_INFO"),BattleDataManager.vs_data.waveCount);
            questAnim.Play();
        }
        else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST) {
            SSvQuestBaseData quest = BattleDataManager.vs_data.VsQuestBase;
            SSvQuestStoryBaseData story = DataContext.GetQuestStoryBaseData(quest.story_id);
            // When no story data is found, the three labels keep their prefab text, but the quest
            // animation still plays.
            if(story != null) {
                questTitle.text = story.title;
                questSubTitle.text = story.name;
                questEpisodeTitle.text = quest.name;
            }
            questAnim.Play();
        }
        else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
        {
            questTitle.text = Localization.Get("PVP_MULTI_TITLE");
            questSubTitle.text = BattleDataManager.vs_data.MultiSituation.name;
            questEpisodeTitle.text = string.Format(Localization.Get("PVP_MULTI_WAVE_INFO"), BattleDataManager.vs_data.waveCount);
            // MULTI fills in the quest labels and plays the quest animation, matching the quest
            // panel activated by the switch above.
            questAnim.Play();
        }
        else
        {
            // Every vs type other than SEIHA_QUEST, QUEST and MULTI fills the PvP header with both
            // names and leader portraits.
            enemyInfo.useName.text = BattleDataManager.vs_data.enemyName;
            SSvUnit ene_u = BattleDataManager.vs_data.enemyLeader;
            // A non-empty skin name loads the portrait by basename from PILOT_SS. Otherwise it
            // loads by ID from PILOT_S through GetPilotID, so a pilot chip can replace the unit's
            // own ID. The player's leader below follows the same rule.
            string skinName= PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin(ene_u);
            if (!string.IsNullOrEmpty(skinName))
            {
                TextureLoader.SetBasename(enemyInfo.leaderTex, TextureUtil.Path.PILOT_SS, skinName);
            }
            else
            {
                TextureLoader.SetID(enemyInfo.leaderTex, TextureUtil.Path.PILOT_S, GetPilotID(BattleDataManager.vs_data.enemyLeader));
            }            


            playerInfo.useName.text = UserInfo.Inst.Name;
            SSvUnit my_u = BattleDataManager.vs_data.myLeader;
            skinName = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin(my_u);
            if (!string.IsNullOrEmpty(skinName))
            {
                TextureLoader.SetBasename(playerInfo.leaderTex, TextureUtil.Path.PILOT_SS, skinName);
            }
            else
            {
                TextureLoader.SetID(playerInfo.leaderTex, TextureUtil.Path.PILOT_S, GetPilotID(BattleDataManager.vs_data.myLeader));
            }
            pvpAnim.Play();
        }
        SkipCountAction = () =>
        {
            skipTitleCount -= BattleManagerCommon.GetDeltaTime();
            // Clamping to 0 lets the exact == 0.0f test succeed; without it the count could step
            // past zero and never equal it. Example: if each poll subtracts 1/60, the title ends
            // after about 180 polls.
            skipTitleCount = Mathf.Max(0.0f, skipTitleCount);
            //スキップされるか時間切れになったら次に進む
            return skip || (skipTitleCount == 0.0f);
        };
    }

    //PVPTitle.ShowTitle(); の後に呼ぶ
    // 待機時メソッド
    public bool WaitTitle()
    {
        if (SkipCountAction!= null)
        {
            return SkipCountAction();
        }
        // With no prior ShowTitle there is no countdown, so the wait ends at once instead of
        // blocking the caller.
        return true;
    }

    //PVPTitle.WaitTitle();の後に呼ぶ　消去処理
    public void HideTitle()
    {
        ClearTitle();
    }

    private int GetPilotID(SSvUnit unit)
    {
        int id = unit.bid;
        // A positive p_chip_bid replaces bid with that chip's pilot_chip_id, and zero or a
        // negative value keeps bid. Example: bid 10 with p_chip_bid 0 returns 10.
        if (unit.p_chip_bid > 0)
        {
            var data = DataContext.GetPilotChipBaseData(unit.p_chip_bid);
            id = data.pilot_chip_id;
        }
        return id;
    }

}
