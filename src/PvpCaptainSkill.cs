/*
 * Shows one captain skill badge. Show fills the value label and colors from a SkillInfo, then
 * keeps the object inactive until its type texture finishes loading. Hide clears the pending
 * texture name and deactivates the object.
 */
using UnityEngine;

public class PvpCaptainSkill : MonoBehaviour {

	[SerializeField]
	private UILabel paramVal;
	[SerializeField]
	private UITexture paramTypeTexture;
	[SerializeField]
	private UISprite flameSprite;
	[SerializeField]
	private UISprite baseSprite;

	private bool isInit = false;

	private string loadTextureName = string.Empty;

	/// <summary>
	/// Awake
	/// </summary>
	void Awake()
	{
		// isInit stops Awake from hiding a badge that Show has already set up.
		if( !isInit ){
			Hide();
		}
	}

	/// <summary>
	/// Hide
	/// </summary>
	public void Hide()
	{
		loadTextureName = string.Empty;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Show
	/// </summary>
	public void Show( PvpCaptainSkillManager.SkillInfo skillInfo, int type, float val )
	{
		isInit = true;
		Hide();

		if( skillInfo == null ){
			return;
		}

		loadTextureName = skillInfo.TextureFile;

		if( skillInfo.IsRatio ){
			// Ratio values are shown as a rounded percentage, so 0.25 is shown as 25%.
			paramVal.text = Mathf.RoundToInt(val*100.0f) + "%";
		}else{
			paramVal.text = val.ToString();
		}

		paramVal.color = skillInfo.SubColor;
		baseSprite.color = skillInfo.SubColor;
		flameSprite.color = skillInfo.MainColor;
		paramTypeTexture.color = skillInfo.MainColor;
		TextureLoader.Set(paramTypeTexture, "Assets/Design/Textures/Battle/CaptainSkillPvp/", skillInfo.TextureFile, () =>
		                  {
							// Skips activation when a later Show or Hide has changed
							// loadTextureName, so a slow earlier load cannot show a stale badge.
							if( loadTextureName != skillInfo.TextureFile ){
								return;
							}

							this.gameObject.SetActive(true);
						}, false);
		
	}




}
