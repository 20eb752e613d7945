/*
 * Runs an image carousel that shows one banner texture at a time from a list of names, sliding
 * between two UITexture slots carried by the first two ObjectTransformer objects of the base
 * group. SetImageList fills the list and shows the first non-empty entry. Arrow clicks, horizontal
 * drags and an idle timer each start a slide: the selection index moves, the new texture loads
 * into the off-screen slot, and both slots animate. The Procedure in m_proc switches between
 * IdleUpdate, which counts toward auto-scroll, and ExecTransformUpdate, which waits for movement
 * to end and then swaps the current and next references. Init, called from Start, must have
 * assigned the two slots before SetImageList runs, because the reset it starts dereferences them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BannerSlideController : ObjectGroupTransformer
{
	private const float DEFAULT_AUTO_SCROLL = 4f;

	public UIEventListener m_ArrowBtnLeft;

	public UIEventListener m_ArrowBtnRight;

	public UIEventListener m_FingerColliderFlick;

	public RoundMarkController m_roundMark;

	public float m_allSpeed_x = 12f;

	public UITexture m_currentImg;

	public UITexture m_nextImg;

	protected Procedure m_proc = new Procedure();

	protected ObjectTransformer m_currentBanner;

	protected ObjectTransformer m_nextBanner;

	protected Transform m_transMiddle;

	protected Transform m_transLeft;

	protected Transform m_transRight;

	/// <summary>
	/// Seconds left during which arrow and flick input is dropped. Update counts it down and
	/// StartTransform refills it from m_LockTimeMax, so each slide start blocks new clicks for 0.1
	/// seconds by default.
	/// </summary>
	protected float m_LockTime = 0.1f;

	protected float m_LockTimeMax = 0.1f;

	/// <summary>
	/// Index into m_BannerList of the banner in the middle slot, or -1 before a list with a
	/// non-empty name is set and after ClearImageList.
	/// </summary>
	private int m_banner_selected = -1;

	private List<string> m_BannerList = new List<string>();

	private TextureUtil.Path BannerPath = TextureUtil.Path.BANNER;

	public Action<int> m_onImageBannerChanged;

	public Action<int> onTapBanner;

	/// <summary>
	/// True while the flick collider is held; IdleUpdate stops counting toward auto-scroll until
	/// release, and any slide start clears it.
	/// </summary>
	private bool isPressFlipBoard;

	/// <summary>
	/// Idle seconds before an automatic slide. SetImageList sets it to 0, which turns auto-scroll
	/// off, unless the list has at least two names.
	/// </summary>
	private float AutoScrollTime;

	private float scrollTimer;

	private bool enableFlick;

	protected void Start()
	{
		this.Init();
	}

	protected void Update()
	{
		if (this.m_LockTime > 0f)
		{
			this.m_LockTime -= Time.deltaTime;
		}
		this.m_proc.Execute();
	}

	protected void OnDestroy()
	{
	}

	/// <summary>
	/// Snaps both slots back to rest and shows the first entry whose name is not empty; for example
	/// ["", "a", "b"] selects index 1. Empty names stay in the list so indices still match the
	/// marker dots. If the list is null or every name is empty, the arrows, dot count and selection
	/// keep their previous state.
	/// </summary>
	public void SetImageList(List<string> img_name_list, TextureUtil.Path bannerPath, float autoScrollTime = 4f)
	{
		this.ResetControllerState();
		this.BannerPath = bannerPath;
		this.AutoScrollTime = ((img_name_list != null && img_name_list.Count > 1) ? autoScrollTime : 0f);
		this.m_roundMark.gameObject.SetActive(img_name_list != null && img_name_list.Count > 1);
		this.m_BannerList = new List<string>();
		int num = -1;
		if (img_name_list != null)
		{
			for (int i = 0; i < img_name_list.Count; i++)
			{
				this.m_BannerList.Add(img_name_list[i]);
				if (num == -1 && img_name_list[i] != string.Empty)
				{
					num = i;
				}
			}
		}
		if (num > -1)
		{
			// Arrows and flicks are enabled only for more than one name, so a single banner never
			// slides by hand.
			this.SetActiveArrows(img_name_list.Count > 1);
			this.m_roundMark.InitContainers(this.m_BannerList.Count);
			this.m_banner_selected = num;
			this.m_roundMark.SetLightFocus(this.m_banner_selected);
			this.SetCurrentImage();
		}
	}

	public void ClearImageList()
	{
		this.m_roundMark.ClearContainers();
		this.m_BannerList = new List<string>();
		this.m_banner_selected = -1;
		this.m_currentImg.mainTexture = null;
		this.m_nextImg.mainTexture = null;
		this.m_proc.Func = new Action(this.IdleUpdate);
	}

	public void OnClickBtnLeft_cb(GameObject leftBtnObj = null)
	{
		if (this.m_LockTime > 0f)
		{
			return;
		}
		this.OnClickBtnLeft(true);
	}

	public void OnClickBtnRight_cb(GameObject rightBtnObj = null)
	{
		if (this.m_LockTime > 0f)
		{
			return;
		}
		this.OnClickBtnRight(true);
	}

	private void OnFingerFlick_cb(GameObject obj, Vector2 direction)
	{
		if (!this.enableFlick)
		{
			return;
		}
		// A drag while the slots are still moving is ignored, on top of the lock time the button
		// callbacks check.
		if (base.IsAnyObjMoving_cb())
		{
			return;
		}
		// Only a horizontal delta beyond 10 units counts. A rightward drag goes back one banner
		// through the right-button path, and a leftward drag advances through the left-button
		// path.
		if (direction.x > 10f)
		{
			this.OnClickBtnRight_cb(null);
		}
		else if (direction.x < -10f)
		{
			this.OnClickBtnLeft_cb(null);
		}
	}

	private void OnTapFlipBoard(GameObject obj)
	{
		this.onTapBanner(this.m_banner_selected);
	}

	private void OnPressFlipBoard(GameObject go, bool state)
	{
		this.isPressFlipBoard = state;
	}

	/// <summary>
	/// Advances to the next banner with wrap-around: with 3 banners, index 2 becomes 3 and then 0.
	/// The current slot moves from middle to left while the next slot, carrying the new texture,
	/// enters from the right. Auto-scroll calls this with isSwipeSE false, so no sound plays.
	/// </summary>
	private void OnClickBtnLeft(bool isSwipeSE = true)
	{
		// Delegate inequality compares target and method, so this returns unless the procedure is
		// currently IdleUpdate, which keeps a second slide from starting mid-animation.
		if (this.m_proc.Func != new Action(this.IdleUpdate))
		{
			return;
		}
		this.isPressFlipBoard = false;
		this.scrollTimer = 0f;
		this.m_banner_selected++;
		if (this.m_banner_selected > this.m_BannerList.Count - 1)
		{
			this.m_banner_selected -= this.m_BannerList.Count;
		}
		this.m_currentBanner.m_trans_default = this.m_transMiddle;
		this.m_nextBanner.m_trans_default = this.m_transRight;
		this.m_currentBanner.m_trans_target = this.m_transLeft;
		this.m_nextBanner.m_trans_target = this.m_transMiddle;
		this.SetNextImage();
		this.StartTransform();
		if (isSwipeSE)
		{
			SeManager.PlaySE(SECommonDef.SWIPE, false);
		}
		// Fires only for an index inside the list; with an empty list the wrapped index stays out
		// of range and no callback is made.
		if (this.m_onImageBannerChanged != null && this.m_banner_selected > -1 && this.m_banner_selected < this.m_BannerList.Count)
		{
			this.m_onImageBannerChanged(this.m_banner_selected);
		}
	}

	/// <summary>
	/// Goes back one banner: with 3 banners, index 0 becomes -1 and then 2. The current slot leaves
	/// to the right and the next slot enters from the left.
	/// </summary>
	private void OnClickBtnRight(bool isSwipeSE = true)
	{
		if (this.m_proc.Func != new Action(this.IdleUpdate))
		{
			return;
		}
		this.isPressFlipBoard = false;
		this.scrollTimer = 0f;
		this.m_banner_selected--;
		if (this.m_banner_selected < 0)
		{
			this.m_banner_selected += this.m_BannerList.Count;
		}
		this.m_currentBanner.m_trans_default = this.m_transMiddle;
		this.m_nextBanner.m_trans_default = this.m_transLeft;
		this.m_currentBanner.m_trans_target = this.m_transRight;
		this.m_nextBanner.m_trans_target = this.m_transMiddle;
		this.SetNextImage();
		this.StartTransform();
		if (isSwipeSE)
		{
			SeManager.PlaySE(SECommonDef.SWIPE, false);
		}
		if (this.m_onImageBannerChanged != null && this.m_banner_selected > -1 && this.m_banner_selected < this.m_BannerList.Count)
		{
			this.m_onImageBannerChanged(this.m_banner_selected);
		}
	}

	/// <summary>
	/// Loads the selected banner's texture into the given slot through TextureLoader and resets the
	/// slot's scale to one once a texture is present. An empty name clears the slot instead, and an
	/// out-of-range selection leaves the slot untouched.
	/// </summary>
	private void SetImage(UITexture to_img)
	{
		if (to_img != null && this.m_banner_selected > -1 && this.m_banner_selected < this.m_BannerList.Count)
		{
			if (this.m_BannerList[this.m_banner_selected] != string.Empty)
			{
				TextureLoader.Set(to_img, this.BannerPath, TextureUtil.GetFilename(this.BannerPath, this.m_BannerList[this.m_banner_selected], string.Empty), delegate
				{
					if (to_img.mainTexture != null && to_img.mainTexture != null)
					{
						to_img.transform.localScale = Vector3.one;
					}
				}, false);
			}
			else
			{
				to_img.mainTexture = null;
			}
		}
	}

	private void SetCurrentImage()
	{
		this.SetImage(this.m_currentImg);
	}

	private void SetNextImage()
	{
		this.SetImage(this.m_nextImg);
	}

	/// <summary>
	/// Moves the marker light, snaps both slots to their default positions and sets them moving
	/// toward their targets, so callers must assign defaults and targets first. The procedure then
	/// waits in ExecTransformUpdate.
	/// </summary>
	private void StartTransform()
	{
		this.scrollTimer = 0f;
		this.m_roundMark.SetLightFocus(this.m_banner_selected);
		this.SetAllPosToDefault_cb();
		this.TransformAllToTarget_cb(false);
		this.m_LockTime = this.m_LockTimeMax;
		this.m_proc.Func = new Action(this.ExecTransformUpdate);
	}

	private void SetActiveArrows(bool isActive)
	{
		this.m_ArrowBtnLeft.gameObject.SetActive(isActive);
		this.m_ArrowBtnRight.gameObject.SetActive(isActive);
		this.enableFlick = isActive;
	}

	/// <summary>
	/// Caches the first two grouped objects as the slots and reads the middle, left and right
	/// positions from the first slot's default, target and target2 transforms. Listeners are wired
	/// only when all three listener fields are assigned.
	/// </summary>
	private void Init()
	{
		if (this.m_objs != null && this.m_objs.Count > 1)
		{
			this.m_currentBanner = this.m_objs[0];
			this.m_nextBanner = this.m_objs[1];
			this.m_currentBanner.m_speed_x = this.m_allSpeed_x;
			this.m_nextBanner.m_speed_x = this.m_allSpeed_x;
			this.m_transMiddle = this.m_currentBanner.m_trans_default;
			this.m_transLeft = this.m_currentBanner.m_trans_target;
			this.m_transRight = this.m_currentBanner.m_trans_target2;
		}
		if (this.m_ArrowBtnLeft != null && this.m_ArrowBtnRight != null && this.m_FingerColliderFlick != null)
		{
			this.m_ArrowBtnLeft.onClick = new UIEventListener.VoidDelegate(this.OnClickBtnLeft_cb);
			this.m_ArrowBtnRight.onClick = new UIEventListener.VoidDelegate(this.OnClickBtnRight_cb);
			this.m_FingerColliderFlick.onDrag = new UIEventListener.VectorDelegate(this.OnFingerFlick_cb);
			this.m_FingerColliderFlick.onPress = new UIEventListener.BoolDelegate(this.OnPressFlipBoard);
			this.m_FingerColliderFlick.onClick = new UIEventListener.VoidDelegate(this.OnTapFlipBoard);
		}
		this.m_proc.Func = new Action(this.IdleUpdate);
	}

	/// <summary>
	/// Places the current slot at the middle and the next slot at the right-hand position, both
	/// without animation. A new list therefore starts from a known layout wherever an earlier slide
	/// stopped.
	/// </summary>
	private void ResetControllerState()
	{
		this.m_currentBanner.m_trans_default = this.m_transMiddle;
		this.m_currentBanner.m_trans_target = this.m_transLeft;
		this.m_currentBanner.m_trans_target = this.m_transRight;
		this.m_currentBanner.SetPosToDefault_cb();
		this.m_currentBanner.TransformToDefault_cb(false);
		this.m_nextBanner.m_trans_default = this.m_transMiddle;
		this.m_nextBanner.m_trans_target = this.m_transLeft;
		this.m_nextBanner.m_trans_target = this.m_transRight;
		this.m_nextBanner.SetPosToTarget_cb();
		this.m_nextBanner.TransformToTarget_cb(false);
	}

	/// <summary>
	/// Once neither slot is moving, swaps the slot and texture references so that m_currentBanner
	/// and m_currentImg again name the one in the middle. The next slide relies on this to move the
	/// correct object out.
	/// </summary>
	private void ExecTransformUpdate()
	{
		if (!base.IsAnyObjMoving_cb())
		{
			ObjectTransformer currentBanner = this.m_currentBanner;
			this.m_currentBanner = this.m_nextBanner;
			this.m_nextBanner = currentBanner;
			UITexture currentImg = this.m_currentImg;
			this.m_currentImg = this.m_nextImg;
			this.m_nextImg = currentImg;
			this.m_proc.Func = new Action(this.IdleUpdate);
		}
	}

	/// <summary>
	/// Adds frame time and, when AutoScrollTime is positive and exceeded, advances one banner
	/// silently; with 4 seconds the slide starts on the first frame past 4. Every slide start
	/// resets the timer.
	/// </summary>
	private void IdleUpdate()
	{
		if (this.isPressFlipBoard)
		{
			return;
		}
		this.scrollTimer += Time.deltaTime;
		if (this.AutoScrollTime > 0f && this.scrollTimer > this.AutoScrollTime)
		{
			this.OnClickBtnLeft(false);
		}
	}
}
