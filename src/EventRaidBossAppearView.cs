/*
 * Shows the raid boss appearance screen. SetBossInfo fills the labels, the pilot image and the
 * rare or normal styling. Open runs a coroutine that starts the closing tweens once a fixed time
 * after Awake has passed, then reports back when the first tween ends.
 */
using System.Collections;
using UnityEngine;

public class EventRaidBossAppearView : MonoBehaviour
{
	[SerializeField] UITweener[]		tweenerFrontRemover		= null;

	[SerializeField] UIEventListener	tapScreen				= null;
	[SerializeField] UILabel			textPilot				= null;
	[SerializeField] UILabel			textRobot				= null;
	[SerializeField] UILabel			textWeapon				= null;
	[SerializeField] UILabel			textLevel				= null;
	[SerializeField] UISprite			rarity					= null;

	[SerializeField] UITexture			texModelRender			= null;
	[SerializeField] UITexture			texPilot				= null;

	[SerializeField] GameObject			rareBossNode			= null;
	[SerializeField] GameObject			rareBossLightNode		= null;
	[SerializeField] GameObject			rareBossCircleNode		= null;
	[SerializeField] GameObject			rareBossTitleSprite		= null;
	[SerializeField] GameObject			bossTitleSprite			= null;

	[SerializeField] NGUIWidgetColorSwitchController colorChangeContoller;

	float startTime;
	float WAIT_TWEEN_DLAY						= 3f;

	public UITexture TexModel
	{
		get
		{
			return	texModelRender;
		}
	}

	public UIEventListener TapEvent
	{
		get
		{
			return	tapScreen;
		}
	}

	public void SetBossInfo(int unit, int level, bool isRare, System.Action loadEnd)														// 初期化(args:対象ユニットID)
	{
		textLevel.text = Localization.Get("EVENT_RAID_LIST_ITEM_LV") + level.ToString();

		SSvUnitBaseData unitData = DataContext.GetUnitBaseData(unit);
		if( unitData != null )
		{
			textPilot.text = unitData.p_name;
			textRobot.text = unitData.m_name;
			textWeapon.text = unitData.w_name;

			if( string.IsNullOrEmpty(unitData.img_p) )
			{
				texPilot.enabled = false;
				// loadEnd runs here or after the pilot texture loads; when no unit data is found
				// it is not called at all.
				loadEnd();
			}
			else
			{
				TextureLoader.SetBasename(texPilot, TextureUtil.Path.PILOT_M,
					unitData.img_p,
					() =>
				{
                    texPilot.MakePixelPerfect();								// ピクセル等倍に伸縮
                    loadEnd();
				}
				, false);
			}
		}

		rareBossNode.SetActive(isRare);
		rareBossTitleSprite.SetActive(isRare);
		bossTitleSprite.SetActive(!isRare);
		if (isRare)
		{
			colorChangeContoller.SetAllColor((int)NGUIWidgetColorSwitchController.Name.White);
		}
		else
		{
			colorChangeContoller.SetAllColor((int)NGUIWidgetColorSwitchController.Name.Orange);
		}
	}

	public void Open(System.Action dlgt)
	{
		StartCoroutine(CoroutineOpen(dlgt));
	}

	#region MONO_BEHAVIOUR

	void Awake(){
		rareBossNode.SetActive(false);
		rareBossTitleSprite.SetActive(false);
		bossTitleSprite.SetActive(false);

		this.startTime = Time.time;
		// Takes the last tweener's delay as the wait and subtracts it from every tweener, so tween
		// timing counts from the moment CoroutineOpen enables them. With delays 3.0, 3.2 and 3.5,
		// the wait is 3.5 and the delays become -0.5, -0.3 and 0. The array needs at least one
		// element.
		this.WAIT_TWEEN_DLAY = tweenerFrontRemover[tweenerFrontRemover.Length-1].delay;
		for( int i = 0; i < tweenerFrontRemover.Length; i ++ )
		{
			UITweener tw = tweenerFrontRemover[i];			
			tw.delay -= this.WAIT_TWEEN_DLAY;
			tw.enabled = false;
		}
	}

	#endregion

	IEnumerator CoroutineOpen(System.Action dlgt)
	{
		// Waits until that time has passed since Awake, not since Open was called, so a late Open
		// continues at once.
		while( this.startTime + this.WAIT_TWEEN_DLAY > Time.time )
		{
			yield return null;
		}

		this.rareBossCircleNode.gameObject.SetActive(false);
		this.rareBossLightNode.gameObject.SetActive(false);
		for( int i = 0; i < this.tweenerFrontRemover.Length; i ++ )
		{
			UITweener tw = this.tweenerFrontRemover[i];
			tw.enabled = true;
			// Only the first tweener's finish invokes dlgt.
			if( i == 0 )
			{
				tw.SetOnFinished( () =>		// 隠れる演出終了時、がっつりと隠れている最中に消す
				{
                    if ( dlgt != null ) dlgt();
                }
				);
			}
		}
	}
}
