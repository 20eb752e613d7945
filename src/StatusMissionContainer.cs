/*
 * Drives one mission row in a list. Property setters push the id, rule text, progress and clear
 * state into NGUI widgets. A click is forwarded to onClickAction, which the owner assigns. The
 * "new" mark is remembered across sessions as a locally saved int, keyed by mission ID. Awake
 * hides the marks, and ShowNew or IsClear later decide what is visible.
 */
using UnityEngine;

public class StatusMissionContainer : MonoBehaviour
{
    /// <summary>
    /// The key is this prefix plus the mission ID; for example, mission 12 gives
    /// "mission_show_key_12".
    /// </summary>
    private const string MISSION_SHOW_KEY = "mission_show_key_";

    /// <summary>
    /// Assigned by the owner; a click before it is set does nothing.
    /// </summary>
    public System.Action onClickAction;

    [SerializeField]
    private UIEventListener clickBtn;
    [SerializeField]
    private UILabel id;
    [SerializeField]
    private UILabel rule;
    [SerializeField]
    private UIProgressBar bar;
    [SerializeField]
    private UILabel barData;
    [SerializeField]
    private UITexture texture;
    [SerializeField]
    private GameObject specificIcon;

    [SerializeField]
    private GameObject clearMark;
    [SerializeField]
    private GameObject newMark;

    [SerializeField]
    private GameObject barObject;

    [SerializeField]
    private UISprite baseSprite;
    [SerializeField]
    private UISprite idBaseSprite;
    [SerializeField]
    private UISprite barBaseSprite;
    [SerializeField]
    private UISprite iconBaseSprite;
    [SerializeField]
    private UISprite pressInfoSprite;

    public string Id
    {
        set
        {
            this.id.text = value;
        }
    }

    public string Rule
    {
        set
        {
            this.rule.text = value;
        }
    }

    public float Bar
    {
        set
        {
            this.bar.value = value;
            // The bar is shown only for values above zero; zero or negative hides it.
            barObject.SetActive(value > 0 ? true : false);
        }
    }

    public string BarData
    {
        set
        {
            this.barData.text = value;
        }
    }

    public UITexture Tex
    {
        get
        {
            return texture;
        }
    }

    public GameObject SpecificIcon
    {
        get
        {
            return specificIcon;
        }
    }

    /// <summary> クリアしたかどうか </summary>
    public bool IsClear
    {
        // Switches all four base sprites between their normal and clear variants. It shows the
        // clear mark and hides the press hint when cleared, and does the reverse otherwise.
        set
        {
            // クリアならベースの画像を変える
            if(value)
            {
                this.idBaseSprite.spriteName = "sm_id_base_clear";
                this.baseSprite.spriteName = "sm_container_base_clear";
                this.barBaseSprite.spriteName = "sm_gauge_base_clear";
                this.iconBaseSprite.spriteName = "sm_icon_base_clear";
                clearMark.SetActive(true);

                pressInfoSprite.gameObject.SetActive(false);
            }
            else
            {
                this.idBaseSprite.spriteName = "sm_id_base";
                this.baseSprite.spriteName = "sm_container_base";
                this.barBaseSprite.spriteName = "sm_gauge_base";
                this.iconBaseSprite.spriteName = "sm_icon_base";
                clearMark.SetActive(false);

                pressInfoSprite.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// All three markers start hidden whether or not the detail was viewed; ShowNew and IsClear
    /// reveal them later.
    /// </summary>
    void Awake()
    {
        // 詳細を見たかどうかに関係なく最初は新規画像を非表示
        newMark.gameObject.SetActive(false);

        clearMark.gameObject.SetActive(false);

        specificIcon.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // Assignment replaces any listener already on the button instead of adding another.
        clickBtn.onClick = (GameObject go) =>
        {
            if(onClickAction != null)
            {
                onClickAction();
            }
        };
    }

    /// <summary>
    /// 新規マーク表示
    /// </summary>
    public void ShowNew(int missionID, bool cleared)
    {
        // 詳細を見たことがあれば終わり
        if (cleared)
        {
            // A cleared mission counts as read, so its ID is saved and the mark stays hidden.
            ReadedDetail(missionID);
        }
        else
        {
            // Returns -1 when the key was never saved. For mission 5 never read, -1 differs from
            // 5, so the mark is shown.
            int readedID = SystemFunction.LoadLocalInt(CreateSaveKey(missionID), -1);
            newMark.gameObject.SetActive(readedID == missionID ? false : true);
        }
    }

    public void ReadedDetail(int missionID)
    {
        newMark.gameObject.SetActive(false);
        // Saves the mission's own ID, so ShowNew's comparison later matches and hides the mark.
        SystemFunction.SaveLocalInt(CreateSaveKey(missionID), missionID);
    }

    private string CreateSaveKey(int missionID)
    {
        return MISSION_SHOW_KEY + missionID;
    }
}
