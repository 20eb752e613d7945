/*
 * Shows one prize slot: an icon texture chosen by prize type, a count label, and a stamp object
 * whose Animation is switched on or off depending on whether the press should play.
 * LoginBonusPanelView sets the icon through Init. It moves the stamp between hidden, pressed
 * without animation and pressed with animation through SetIconActive, PressStamp and ClearStamp.
 */
using UnityEngine;

public class LoginBonusStampIcon : MonoBehaviour {
	
	public UITexture m_icon;
	public GameObject m_stamp;
	public UILabel m_num;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init(int item_type, int item_id = -1, int item_num = 0) {
		m_num.text = string.Empty;
		
		// The default item_id of -1 only clears the count label. Types 5 and 7 use fixed files and
		// ignore the id, and any type not listed keeps the previous texture.
		if(item_id > -1) {
			// アイテム画像をセット
			if(item_type == 6) {//アイテム
				TextureLoader.Set(m_icon, TextureUtil.Path.ITEM_ICON, TextureUtil.GetFilename(TextureUtil.Path.ITEM_ICON, item_id, string.Empty));
			}
			else if (item_type == 2) {//キャラ
				TextureLoader.SetID(m_icon, TextureUtil.Path.CAPTAIN_ICON, item_id);
			}
			else if (item_type == 3) {//サポートキャラ
				TextureLoader.SetID(m_icon, TextureUtil.Path.SUPPORT_ICON, item_id);
			}
			else if (item_type == 1) {//ユニット
				TextureLoader.SetID(m_icon, TextureUtil.Path.UNIT_ICON, item_id);
			}
			else if (item_type == 4) {//強化ユニット
				TextureLoader.SetID(m_icon, TextureUtil.Path.REINFORCE_ICON, item_id);
			}
			else if (item_type == 9) {
				TextureLoader.SetID(m_icon, TextureUtil.Path.PILOT_ELEMENT_ICON, item_id);
			} else if (item_type == 5) {
				TextureLoader.Set(m_icon, TextureUtil.Path.OTHER, "parts.png");
			} else if (item_type == 7) {
				TextureLoader.Set(m_icon, TextureUtil.Path.OTHER, "stone.png");
			}
			
			// The count shows only above 1, as in "×3".
			if(item_num > 1) {
				m_num.text = "×" + item_num.ToString();
			}
		}
	}
	
	// アイコンコピー
	public void CopyStamp(LoginBonusStampIcon targetStamp) {
		// This icon's label and icon, and all three of targetStamp's, must be assigned as well.
		if(targetStamp != null && m_stamp != null) {
			// ラベルコピー
			m_num.text = targetStamp.m_num.text;
			
			// アイコンコピー
			m_icon.mainTexture = targetStamp.m_icon.mainTexture;
			m_icon.color = targetStamp.m_icon.color;
			
			// ハンココピー
			m_stamp.SetActive(targetStamp.m_stamp.activeSelf);
			m_stamp.GetComponent<Animation>().enabled = targetStamp.m_stamp.GetComponent<Animation>().enabled;
		}
	}
	
	public void SetIconActive(bool is_active, bool is_pressed=false) {
		if(m_icon != null) {
			
		}
		// The stamp is shown exactly when is_pressed is true, always with its Animation disabled.
		if(m_stamp != null) {
			m_stamp.GetComponent<Animation>().enabled = false;
			m_stamp.SetActive(is_pressed);
		}
	}
	
	public void ResetStampSpriteState() {
		// Expects these children under m_stamp; Transform.Find returns null for a missing path,
		// and the next call then throws. The alphas are 111/255 (about 0.44) for spr_red, fully
		// opaque for spr_get and 1/255 for the three effects.
		UISprite sprite_red_get = m_stamp.transform.Find("spr_red").GetComponent<UISprite>();
		sprite_red_get.alpha = 111f/255f;
		sprite_red_get.transform.localScale = Vector3.one;
		sprite_red_get.gameObject.SetActive(true);
		UISprite sprite_get = m_stamp.transform.Find("spr_get").GetComponent<UISprite>();
		sprite_get.alpha = 255f/255f;
		sprite_get.transform.localScale = Vector3.one;
		sprite_get.gameObject.SetActive(true);
		UISprite sprite_effect1 = m_stamp.transform.Find("null_effect/spr_effect1").GetComponent<UISprite>();
		sprite_effect1.alpha = 1f/255f;
		sprite_effect1.transform.localScale = Vector3.one;
		sprite_effect1.gameObject.SetActive(true);
		UISprite sprite_effect2 = m_stamp.transform.Find("null_effect/spr_effect2").GetComponent<UISprite>();
		sprite_effect2.alpha = 1f/255f;
		sprite_effect2.transform.localScale = Vector3.one;
		sprite_effect2.gameObject.SetActive(true);
		UISprite sprite_effect3 = m_stamp.transform.Find("null_effect/spr_effect3").GetComponent<UISprite>();
		sprite_effect3.alpha = 1f/255f;
		sprite_effect3.transform.localScale = Vector3.one;
		sprite_effect3.gameObject.SetActive(true);
	}
	
	public void ClearIcon() {
		m_icon.mainTexture = null;
		m_num.text = string.Empty;
		SetIconActive(false);
	}
	
	// アイコン中央にスタンプを押す
	public void PressStamp(bool is_anim=true) {
		if(m_stamp != null) {
			// With is_anim false the stamp appears with its Animation disabled.
			m_stamp.GetComponent<Animation>().enabled = is_anim;
			m_stamp.SetActive(true);
		}
	}
	
	// アイコン中央のスタンプ削除
	public void ClearStamp() {
		if(m_stamp != null) {
			m_stamp.SetActive(false);
			// Leaves the Animation enabled again, the same state PressStamp(true) sets.
			m_stamp.GetComponent<Animation>().enabled = true;
		}
	}
}
