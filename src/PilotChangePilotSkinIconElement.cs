/*
 * Drives one icon in a pilot chip list from an SSvPilotChipDisp. SetUp stores the data that IsLock
 * and ChipDispData read, so it must run before either of them. Open chips hide the seal and pick a
 * caption by disp_type. Locked chips show the seal, lose any selection and get a lock caption.
 * Selection is kept only in the select sprite's active state, which Select sets.
 */
using UnityEngine;

/// <summary>
/// パイロットチップのアイコン要素
/// </summary>
public class PilotChangePilotSkinIconElement : MonoBehaviour
{
	[SerializeField]
	private UITexture pilot_tex;

	[SerializeField]
	private UISprite select_tex;

	[SerializeField]
	private TweenAlpha select_tex_tween;

	[SerializeField]
	private Transform seald_transform;

	[SerializeField]
	private UISprite lock_icon;

	[SerializeField]
	private GameObject explain_root;

	[SerializeField]
	private UILabel explain_label;

	[SerializeField]
	private GameObject parts_explain_root;

	[SerializeField]
	private UILabel parts_explain_label;

	private SSvPilotChipDisp chipDisp;

	/// <summary>
	/// ロック中か
	/// </summary>
	public bool IsLock { get { return !(this.chipDisp.is_open == 1); } }

	/// <summary>
	/// チップの表示情報
	/// </summary>
	public SSvPilotChipDisp ChipDispData { get { return this.chipDisp; } }

	/// <summary>
	/// 表示内容を設定する
	/// </summary>
	/// <param name="chipDisp">チップの表示情報</param>
	public void SetUp(SSvPilotChipDisp chipDisp) {
		this.chipDisp = chipDisp;
		// An is_set of 1 marks the chip as selected, but the else branch below clears this for
		// locked chips.
		bool isSelect = chipDisp.is_set == 1;

		if(chipDisp.is_open == 1) {
			this.seald_transform.gameObject.SetActive(false);
			// Types 0 and 1 show a caption, while 2 and 3 hide it; any other value leaves the
			// caption as the previous SetUp left it.
			switch(this.chipDisp.disp_type) {
			case 1:
				this.parts_explain_label.text = Localization.Get("PILOT_CUSTOM_PILOT_CHIP_DISP_TYPE_UNIT");
				this.parts_explain_root.gameObject.SetActive(true);
				break;
			case 0:
				this.parts_explain_label.text = Localization.Get("PILOT_CUSTOM_PILOT_CHIP_DISP_TYPE_PILOT_CHIP");
				this.parts_explain_root.gameObject.SetActive(true);
				break;
			case 2:
			case 3:
				this.parts_explain_label.text = string.Empty;
				this.parts_explain_root.gameObject.SetActive(false);
				break;
			}
		}
		else {
			isSelect = false;
			this.seald_transform.gameObject.SetActive(true);
			this.parts_explain_root.gameObject.SetActive(false);
			this.SetLockText();
		}

		this.Select(isSelect);
		this.TextureLoad();
	}

	/// <summary>
	/// 選択中か
	/// </summary>
	public bool IsSelect() {
		// Reads the sprite state that Select sets, so there is no separate flag to keep in sync.
		return this.select_tex.gameObject.activeSelf;
	}

	/// <summary>
	/// 選択状態を切り替える
	/// </summary>
	/// <param name="select">選択するか</param>
	public void Select(bool select) {
		this.select_tex.gameObject.SetActive(select);
		if(select) {
			// The highlight tween runs only when selecting; deselecting just hides the sprite.
			this.select_tex_tween.PlayForward();
		}
	}

	/// <summary>
	/// テクスチャの読み込み
	/// </summary>
	private void TextureLoad() {
		TextureLoader.SetBasename(this.pilot_tex, TextureUtil.Path.PILOT_SS, this.chipDisp.image, null, false);
	}

	/// <summary>
	/// ロック中の説明文を設定する
	/// </summary>
	private void SetLockText() {
		string text = string.Empty;
		// Only open_type 1 gets text, with param filled into the localized format; any other type
		// clears the label.
		if(this.chipDisp.open_type == 1) {
			text = string.Format(Localization.Get("PILOT_CUSTOM_PILOT_CHIP_OPEN_TYPE_PP_RANK"), this.chipDisp.param);
		}

		this.explain_label.text = text;
	}
}
