/*
 * Shows a ship's captain finisher action, looked up by id in either the regular or the arena
 * captain table. Both entry points first call Init to blank the labels and hide the range widgets
 * and attribute mark, so an id absent from the table leaves an empty panel. On a hit they fill
 * name, detail and attribute mark, then reveal one range display.
 */
using UnityEngine;

public class CardDetailShipAction : MonoBehaviour {
	[SerializeField] private UILabel actionName;
	[SerializeField] private UILabel detail;
	[SerializeField] private UILabel cost;
	[SerializeField] private UISprite attrMark;
	[SerializeField] private UITexture range;
	[SerializeField] private PVPUISkillRangeManager pvpRange;

	public void SetNormal (int fSklId) {
		Init ();
		if(!DataContext.skill_finisher_captain.ContainsKey(fSklId)) {
			return;
		}
		var data = DataContext.skill_finisher_captain[fSklId];
		SetLabel(actionName,data.name);
		SetLabel(detail,data.detail);
		SetAttrMark(data.attr);

		if(range != null) {
			range.gameObject.SetActive(true);
			TextureLoader.SetBasename( range, TextureUtil.Path.SKILL_RANGE, data.range );
		}
	}

	public void SetPVP (int fSklId) {
		Init ();
		if(!DataContext.skill_finisher_captain_arena.ContainsKey(fSklId)) {
			return;
		}
		var data = DataContext.skill_finisher_captain_arena[fSklId];
		if(data == null) return;
		SetLabel(actionName,data.name);
		SetLabel(detail,data.detail);
		// Only the arena path fills the cost label, using the turn value; the regular path leaves
		// it blank from Init.
		SetLabel(cost,data.turn.ToString());
		SetAttrMark(data.attr);

		if(pvpRange != null) {
			pvpRange.gameObject.SetActive(true);
			// The flag is true only for types 7, 14, 19 or 20.
			pvpRange.SetRange(data.ip, PVPUISkillRangeManager.RangeType.SKILL_FINISHER, data.type == 14 || data.type == 19 || data.type == 20 || data.type == 7);
		}
	}

	private void Init() {
		SetLabel(actionName,string.Empty);
		SetLabel(detail,string.Empty);
		SetLabel(cost,string.Empty);
		if(range != null) {
			range.gameObject.SetActive(false);
		}
		if(pvpRange != null) {
			pvpRange.gameObject.SetActive(false);
		}
		SetAttrMark();
	}

	/// <summary>
	/// Attributes 2 and 3 get the beam icon. Any other value, including the default -1 that Init
	/// passes, hides the mark.
	/// </summary>
	private void SetAttrMark(int attr = -1) {
		if(attrMark == null) return;
		var spriteName = string.Empty;
		switch(attr) {
		case 2:
		case 3:
			spriteName = "card_detail_icon_beam";
			break;
		}
		attrMark.gameObject.SetActive( !string.IsNullOrEmpty( spriteName ) );
		attrMark.spriteName = spriteName;
	}
	/// <summary>
	/// Unassigned labels are skipped.
	/// </summary>
	private void SetLabel(UILabel label, string txt = "") {
		if(label == null) return;
		label.text = txt;
	}
}
