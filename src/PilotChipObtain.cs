/*
 * Shows a single popup panel announcing a newly obtained pilot chip. ShowPilotChipObtain creates
 * the panel if no instance exists, fills it through PilotChipInit and opens the window. Once the
 * window has opened, ContentsTransforming starts a transform and stores a check in proc, which
 * Update runs each frame; when the transform ends, the icon animation and pilot figure are
 * revealed. Pressing OK closes the window, and its closed delegate clears the panel group;
 * onCloseAction runs from OnSingletonDestroy, not from the close itself.
 */
using UnityEngine;
using System;

public class PilotChipObtain : SingletonBase<PilotChipObtain>
{
    private const string Group = "pilot_chip_obtain";
    /// <summary>
    /// Holds the per-frame callback set by ContentsTransforming and run from Update.
    /// </summary>
    private Procedure proc = new Procedure();
    private const string PrefabPath = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_pilot_element_obtain.prefab";
    /// <summary>
    /// Invoked from OnSingletonDestroy when the singleton is torn down, and replaced on every
    /// ShowPilotChipObtain call.
    /// </summary>
    public Action onCloseAction;
    
    [SerializeField]
    private UIEventListener okBtn;
    [SerializeField]
    private WindowBase winBase;
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private PilotChipNotice pilotChip;

    [Serializable]
    private class PilotChipNotice
    {
        public GameObject iconAnimObj;
        public UILabel iconObjLabel;
        public ObjectTransformer Trans;
        public Transform locator;
        public GameObject pilotChipContainer;
        public UITexture texPilotFigure;
        public UITexture leaderSkillIcon;
        public UILabel leaderSkillDetail;
        /// <summary>
        /// Hides the icon animation and the pilot figure so they appear only after the opening
        /// transform completes.
        /// </summary>
        public void Init()
        {
            iconAnimObj.SetActive(false);
            texPilotFigure.gameObject.SetActive(false);
            iconObjLabel.text = Localization.Get("NOTICE_OBTAIN_PILOT_CHIP_TXT_ICON_LABEL");
        }

        /// <summary>
        /// A null chip leaves the panel untouched. If the new container lacks a
        /// PilotChipContainerView, it is destroyed at once and no textures or skill text are set.
        /// </summary>
        public void SetData(SSvPilotChipBaseData pilotChipBase)
        {
            if (pilotChipBase == null)
            {
                return;
            }

            GameObject obj = SystemFunction.InstantiateRefTransform(pilotChipContainer, locator);
            if (obj != null)
            {
                PilotChipContainerView view = obj.GetComponent<PilotChipContainerView>();
                if (view != null)
                {
                    view.SetData(pilotChipBase);

                    TextureLoader.SetBasename(texPilotFigure, TextureUtil.Path.PILOT_M, pilotChipBase.image, () => 
                    {
                        texPilotFigure.MakePixelPerfect();
                    });


                    // If no leader skill data is found, the icon and detail keep whatever they
                    // held before.
                    SSvSkillLeaderBaseData skillBase = DataContext.GetSkillLeaderBaseData(pilotChipBase.l_skill_id, true);
                    if (skillBase != null)
                    {
                        TextureLoader.SetBasename(leaderSkillIcon, TextureUtil.Path.ABILITY_ICON, skillBase.icon_image);
                        leaderSkillDetail.text = skillBase.detail;
                    }
                }
                else
                {
                    DestroyImmediate(obj);
                }
            }
        }
    }

    protected override void OnSingletonAwake()
    {
        pilotChip.Init();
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

    public static void ShowPilotChipObtain(SSvPilotChipBaseData pilotChipBase, Action onCloseAction = null)
    {
        if (SingletonBase<PilotChipObtain>.Instance == null) 
        {
            // The returned component is discarded, and Instance is read right after this call, so
            // creating the panel must set Instance.
            UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<PilotChipObtain>();
        }
      
        SeManager.PlaySE(SECommonDef.QUEST_OPEN);
        // Init runs before Open so the opened and closed delegates are in place before the window
        // opens.
        SingletonBase<PilotChipObtain>.Instance.PilotChipInit(pilotChipBase, onCloseAction);
        SingletonBase<PilotChipObtain>.Instance.winBase.Open();
    }

    public static void DestoryNotice()
    {
        UIManager.ClearGroup(Group);
    }

    void PilotChipInit(SSvPilotChipBaseData pilotChipBase, Action onCloseAction)
    {
        this.onCloseAction = onCloseAction;

        // Plain assignment replaces any handlers from an earlier showing rather than adding to
        // them.
        okBtn.onClick = (self) => 
        {
            winBase.Close();
        };

        winBase.ClosedDelegate = (wBase) =>
        {
            DestoryNotice();
        };

        titleLabel.text = Localization.Get("NOTICE_OBTAIN_PILOT_CHIP_TITLE");
        pilotChip.SetData(pilotChipBase);

        winBase.OpenedDelegate = (wBase) => 
        {
            ContentsTransforming(pilotChip.Trans, () =>
                {
                    pilotChip.iconAnimObj.SetActive(true);
                    pilotChip.texPilotFigure.gameObject.SetActive(true);
                });
        };
    }

    /// <summary>
    /// If trans is null, nothing starts and onFinshed never runs, so the icon animation and figure
    /// stay hidden.
    /// </summary>
    void ContentsTransforming(ObjectTransformer trans, Action onFinshed)
    {
        if (trans != null)
        {
            trans.gameObject.SetActive(true);
            trans.TransformToTarget_cb(true);
            proc.Func = () =>
            {
                // Returns early while the transform runs. On the first frame after it finishes,
                // onFinshed runs and Func is cleared, so the reveal happens only once.
                if (trans.IsTransforming())
                {
                    return;
                }

                if (onFinshed != null) 
                {
                    onFinshed();
                }

                proc.Func = null;
            };
        }
    }
}
