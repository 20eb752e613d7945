/*
 * Shows a prize-reveal window. OpenWin instantiates one of two prefabs into the
 * "treasure_chest_open" UI group and calls Init, which fills the icon, texts and box artwork
 * before Unity calls Start. Start locks the window and runs OpenTreasureBox: while the chest
 * animation plays, a tap skips it to the end, and afterwards a tap closes the window. Both close
 * hooks clear the group, and when this object is destroyed OnDestroy invokes the caller's onClosed
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasureChestOpenView : MonoBehaviour
{
	private const string Group = "treasure_chest_open";
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/PremiumPresent/Prefab/panel_premium_present.prefab";
	private const string PrefabPathClearRank = "Assets/Design/MenuUI/MenuFlow/Map/PremiumPresent/Prefab/panel_clearrank_present.prefab";
	private Action onClosed;
	[SerializeField] private WindowBase winBase;
	[SerializeField] private Animation animTreasureBox;
	[SerializeField] private GameObject rootEffect;
	/// <summary>
	/// The parts of every entry whose boxType equals the requested type are shown, and those of all
	/// other entries are hidden.
	/// </summary>
	[SerializeField] private TreasureChestOpenView.TreasureBox[] treasureBox;
	[SerializeField] private UITexture texItemIcon;
	[SerializeField] private UILabel txtItemName;
	[SerializeField] private UILabel txtItemNum;
	[SerializeField] private UIEventListener tapWindow;
	[SerializeField] private GameObject rareBossNode;
	[SerializeField] private UILabel txtPresentBox;
	[SerializeField] private GameObject nullItemName;
	[SerializeField] private GameObject nullItemNameV;
    [SerializeField] private UILabel txtItemNameV;
    [SerializeField] private UILabel txtItemNumV;

    public enum Type
	{
		Normal,
		ClearRank
	}

	[Serializable]
	private class TreasureBox
	{
		public int boxType;

		public GameObject[] parts;
	}

    private void Awake ()
	{
		// Awake runs during instantiation, before Init, so the rare-boss marker starts hidden and
		// Init alone decides whether to show it.
		if (this.rareBossNode != null) {
			this.rareBossNode.SetActive (false);
		}
	}

	private void OnDestroy ()
	{
		// This fires on any destruction of the view, so the caller is notified however the window
		// goes away, including through Close.
		if (this.onClosed != null) {
			this.onClosed ();
		}
	}

	public static void OpenWin (int prizeType, int prizeId, int prizeNum, int boxType, Action onClosed, bool isRareBoss = false, int depthRejectPanel = -1, TreasureChestOpenView.Type type = TreasureChestOpenView.Type.Normal)
	{
		// Any type other than Normal (value 0) picks the clear-rank prefab.
		var str = (type != 0) ? TreasureChestOpenView.PrefabPathClearRank : TreasureChestOpenView.PrefabPath;
		var component = UIManager.InstantiatePanel (str, "treasure_chest_open").GetComponent<TreasureChestOpenView> ();
		component.Init (prizeType, prizeId, prizeNum, boxType, onClosed, isRareBoss, depthRejectPanel);
	}

	public static void Close ()
	{
		UIManager.ClearGroup ("treasure_chest_open");
	}

	private void Start ()
	{
		// The window stays locked until OpenTreasureBox finishes or skips the animation.
		this.winBase.Locked = true;
		this.winBase.OpenedDelegate = new Action<WindowBase> (wb => {
		});
		this.winBase.CloseStart = new Action (() => UIManager.ClearGroup ("treasure_chest_open"));
		this.winBase.ClosedDelegate = new Action<WindowBase> (wb => UIManager.ClearGroup("treasure_chest_open"));
		base.StartCoroutine ("OpenTreasureBox");
	}

	private void Init (int prizeType, int prizeId, int prizeNum, int boxType, Action onClosed, bool isRareBoss, int depthRejectPanel)
	{
		if (this.rareBossNode != null) {
			this.rareBossNode.SetActive (isRareBoss);
		}
		// Only a positive depth overrides the panel's own depth; the default of -1 leaves it
		// unchanged.
		if (0 < depthRejectPanel) {
			var component = base.GetComponent<UIPanel> ();
			if (component != null) {
				component.depth = depthRejectPanel;
			}
		}
		this.onClosed = onClosed;
		ItemContext.LoadTexture (this.texItemIcon, prizeType, prizeId);
		if (prizeType == 1) {
			IconBaseManager.SetEffect (this.texItemIcon.transform, prizeId, true, true, false);
		}
		this.txtItemName.text = string.Format (Localization.Get ("MISSION_STATUS_GET_TREASURE_BOX_ITEM"), ItemContext.GetPrizeName (prizeType, prizeId, false));
		this.txtItemNum.text = string.Format (Localization.Get ("MISSION_STATUS_GET_TREASURE_BOX_ITEM_NUM"), prizeNum);
		// A box type of 0 is treated as 1. For example, a call with 0 shows the parts of entries
		// typed 1.
		if (boxType == 0) {
			boxType = 1;
		}
		for (int i = 0; i < this.treasureBox.Length; i++) {
			// ForEach runs the delegate synchronously, so capturing the loop variable i reads the
			// current entry.
			Array.ForEach<GameObject> (this.treasureBox [i].parts, delegate (GameObject go) {
				go.SetActive (this.treasureBox [i].boxType == boxType);
			});
		}
        // This branch runs only for prize type 10 on a prefab that has the V layout. It copies the
        // texts into the V labels, shows the alert and swaps the name layouts, so txtItemNameV,
        // txtItemNumV, txtPresentBox and nullItemName must be assigned there.
        if(this.nullItemNameV != null && prizeType == 10)
        {
            this.txtItemNameV.text = this.txtItemName.text;
            this.txtItemNumV.text = this.txtItemNum.text;
            this.txtPresentBox.text = Localization.Get("CREAR_RANK_PRESENT_VPARTS_ALERT");
            this.txtPresentBox.gameObject.SetActive(true);
            this.nullItemName.SetActive(false);
            this.nullItemNameV.SetActive(true);
        }
	}

	private IEnumerator OpenTreasureBox ()
	{
		// The tap handler captures isTap, which lets a tap end the wait below.
		var isTap = false;
		this.tapWindow.onClick = delegate (GameObject go) {
			isTap = true;
		};
		this.animTreasureBox.Play ();
		this.rootEffect.SetActive (true);
		// The flag is checked after each yielded frame, so a tap ends the wait on the next frame
		// even mid-animation.
		while (this.animTreasureBox.isPlaying) {
			yield return null;
			if (isTap) {
				break;
			}
		}
		// Jumping the clip to its end makes a skipped animation show its final pose.
		this.animTreasureBox [this.animTreasureBox.clip.name].normalizedTime = 1f;
		this.rootEffect.SetActive (false);
		// This replaces the skip handler, so from now on a tap closes the window.
		this.tapWindow.onClick = delegate (GameObject go) {
			this.winBase.Close (SECommonDef.WINDOW_CLOSE, true);
		};
		this.winBase.Locked = false;
		yield break;
	}
}
