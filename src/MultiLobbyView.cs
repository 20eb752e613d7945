/*
 * Shared frame of the multi lobby: the title, the explanation, the back and my-page buttons, and
 * the parent transforms that the step panels are instantiated under. It also plays the transitions
 * between steps. SetRoomPosition and SetShipPosition fly effect copies (effectRoom, effectShip)
 * from the tapped card to fixed spots. Meanwhile they hide the next step's real card until the
 * flight ends. Both methods share effectRoom and its tweens, so SetShipPosition clears the room
 * tween's finish callback before reusing it. Fill a copy with SetRoomData or SetShipData before
 * moving it.
 */
using UnityEngine;

public class MultiLobbyView : ObjectGroupTransformerBaseView
{
	[SerializeField]
	protected ObjectGroupTransformer top_trans_controller;
	public ObjectGroupTransformer TopTransController{ get { return top_trans_controller;}}

	[SerializeField]
	protected ObjectGroupTransformer select_room_trans_controller;
	public ObjectGroupTransformer SelectRoomTransController{ get { return select_room_trans_controller;}}
	
	[SerializeField]
	protected ObjectGroupTransformer select_ship_trans_controller;
	public ObjectGroupTransformer SelectShipTransController{ get { return select_ship_trans_controller;}}

	[SerializeField]
	protected ObjectGroupTransformer select_entry_trans_controller;
	public ObjectGroupTransformer SelectEntryController{ get { return select_entry_trans_controller;}}

	[SerializeField]
	protected ObjectGroupTransformerBaseView top_trans_baseview;
	public ObjectGroupTransformerBaseView TopTransBaseView{ get { return top_trans_baseview;}}

	[SerializeField]
	protected ObjectGroupTransformerBaseView select_room_trans_baseview;
	public ObjectGroupTransformerBaseView SelectRoomTransBaseView{ get { return select_room_trans_baseview;}}
	
	[SerializeField]
	protected ObjectGroupTransformerBaseView select_ship_trans_baseview;
	public ObjectGroupTransformerBaseView SelectShipTransBaseView{ get { return select_ship_trans_baseview;}}
	
	[SerializeField]
	protected ObjectGroupTransformerBaseView select_entry_trans_baseview;
	public ObjectGroupTransformerBaseView SelectEntryBaseView{ get { return select_entry_trans_baseview;}}

	[SerializeField]
	protected UILabel titleLabel;
	
	[SerializeField]
	protected UILabel explainLabel;
	
	[SerializeField]
	protected UIEventListener backBtn;
	
	[SerializeField]
	protected UIEventListener mypageBtn;
	
	[SerializeField]
	protected Transform topTranseform;
	public Transform TopTransform{get{return topTranseform;}}
	
	[SerializeField]
	protected Transform roomTranseform;
	public Transform SelectRoomTransform{get{return roomTranseform;}}
	
	[SerializeField]
	protected Transform shipTranseform;
	public Transform SelectShipTransform{get{return shipTranseform;}}
	
	[SerializeField]
	protected Transform entryTranseform;
	public Transform SelectEntryTransform{get{return entryTranseform;}}


	//------------------------------------------
	[SerializeField]
	protected MultiRoomContainer effectRoom;

	[SerializeField]
	protected TweenAlpha effectRoomAlpha;

	[SerializeField]
	protected TweenPosition effectRoomPosition;

	//------------------------------------------
	[SerializeField]
	protected MultiShipContainer effectShip;

	[SerializeField]
	protected TweenAlpha effectShipAlpha;
	
	[SerializeField]
	protected TweenPosition effectShipPosition;

	void Start()
	{
		// The back button starts hidden; BackBtnActive(true) shows it again.
		backBtn.gameObject.SetActive (false);
		titleLabel.text = Localization.Get ("MULTI_LOBBY_TITLE_TOP");
		explainLabel.text = Localization.Get ("MULTI_LOBBY_MESSAGE_TOP");
		// Effect copies stay hidden until a transition plays them.
		effectRoom.gameObject.SetActive( false );
		effectShip.gameObject.SetActive( false );
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	//////////////////////////////////////////////////////////////////////////
	
	public void SetUp(UIEventListener.VoidDelegate mypageClickDelegate, UIEventListener.VoidDelegate backClickDelegate)
	{
		mypageBtn.onClick    = mypageClickDelegate;
		backBtn.onClick      = backClickDelegate;
	}
	
	public void SetTitle( string title, string message )
	{
		// An empty title falls back to the top title, while an empty message hides the explanation
		// label instead of showing blank text.
		if( string.IsNullOrEmpty( title ) )
		{
			title = Localization.Get( "MULTI_LOBBY_TITLE_TOP" );
		}
		titleLabel.text = title;
		
		if( string.IsNullOrEmpty( message ) )
		{
					
			explainLabel.gameObject.SetActive( false );
			
		}
		else
		{
			explainLabel.gameObject.SetActive( true );
			explainLabel.text = message;
		}
	}
	
	public void BackBtnActive(bool value)
	{
		// Forcing Normal undoes the gray Disabled state that BackBtnEnable may have set, so a
		// re-shown button looks active.
		UIButton uibutton = backBtn.GetComponent<UIButton> ();

		if (uibutton != null) {
			uibutton.SetState (UIButtonColor.State.Normal, true );
		}

		UIButtonScale uibuttonscale = backBtn.GetComponent<UIButtonScale>();

		if (uibuttonscale != null) {
			uibuttonscale.enabled = value;
		}

		// Both the listener and the object follow value, so false hides the button and also drops
		// its clicks.
		backBtn.enabled = value;
		backBtn.gameObject.SetActive (value);
	}

	/// <summary>
	/// Leaves the back button visible but inert: clicks stop, it turns gray and its press scaling
	/// is switched off.
	/// </summary>
	public void BackBtnEnable()
	{
		backBtn.enabled = false;
		
		UIButton uibutton = backBtn.GetComponent<UIButton> ();
		
		if (uibutton != null) {
			uibutton.disabledColor = Color.gray;
			uibutton.SetState (UIButtonColor.State.Disabled, true );
		}
		
		UIButtonScale uibuttonscale = backBtn.GetComponent<UIButtonScale>();
		
		if (uibuttonscale != null) {
			uibuttonscale.enabled = false;
		}

	}

	/// <summary>
	/// Fills the room effect copy; call it before SetRoomPosition so the flying card shows the
	/// chosen room.
	/// </summary>
	public void SetRoomData( SSvMultiSeniki seniki )
	{
		effectRoom.SetUp( seniki, null, true );
	}

	public void SetRoomPosition( MultiRoomContainer container, MultiRoomContainer shipview_room_container)
	{
		// The ship view's room card is hidden until the copy arrives, so the room never shows
		// twice.
		shipview_room_container.gameObject.SetActive( false );

		// 座標取得
		var parent = container.transform.parent;
		// Reparenting keeps the world position, so localPosition reads the card's place in
		// SelectRoomTransBaseView's space; the old parent is restored right after.
		container.transform.parent =  SelectRoomTransBaseView.transform;
		var pos = container.transform.localPosition;
		container.transform.parent = parent;

		// 座標変更先
		var newPos = new Vector3 (88f, 179f, 0);

		// 座標セット
		var panel = effectRoomAlpha.GetComponent<UIPanel>();

		// The copy starts opaque at the card's spot, which undoes the fade and move of any earlier
		// run.
		if( panel != null ) {
			panel.alpha = 1;
			panel.transform.localPosition = pos;
		}
		effectRoom.gameObject.SetActive( true );

		// Timeline: after a 0.1 s delay the copy moves for 0.4 s to (88,179), then fades over 0.2
		// s, about 0.7 s in all. At the end the ship view's room card is shown and the copy goes
		// back to pos.
		effectRoomPosition.ResetToBeginning ();
		effectRoomPosition.from = pos;
		effectRoomPosition.to = newPos;
		effectRoomPosition.duration = 0.4f;
		effectRoomPosition.delay = 0.1f;
		effectRoomPosition.style = UITweener.Style.Once;
		effectRoomPosition.SetOnFinished( () => {
			effectRoomAlpha.ResetToBeginning ();
			effectRoomAlpha.from = 1f;
			effectRoomAlpha.to = 0;
			effectRoomAlpha.duration = 0.2f;
			effectRoomAlpha.style = UITweener.Style.Once;
			effectRoomAlpha.SetOnFinished( () => {
				effectRoom.gameObject.SetActive( false );
				shipview_room_container.gameObject.SetActive( true );
				panel = effectRoomPosition.GetComponent<UIPanel>();
				if( panel != null ) {
					panel.transform.localPosition = pos;
				}
			});
			// Reset again after setting from/to so the fade starts from the new values.
			effectRoomAlpha.ResetToBeginning ();
			effectRoomAlpha.PlayForward();
		});
		effectRoomPosition.ResetToBeginning ();
		effectRoomPosition.PlayForward ();

		// A TweenScale is added on first use and reused later. It shrinks the copy to 85% over 0.2
		// s from 0.3 s in, so it ends at 0.5 s, together with the 0.1 + 0.4 s move.
		var scale = effectRoomPosition.GetComponent<TweenScale>();
		
		if( scale == null ) {
			scale = effectRoomPosition.gameObject.AddComponent<TweenScale>();
		}
		
		scale.ResetToBeginning();
		scale.from = Vector3.one;
		scale.to = new Vector3( 0.85f, 0.85f, 1.0f );
		scale.duration = 0.2f;
		scale.delay = 0.3f;

		scale.ResetToBeginning();
		scale.PlayForward();
	}

	/// <summary>
	/// Fills the ship effect copy ahead of SetShipPosition; no click action is attached.
	/// </summary>
	public void SetShipData( SSvMultiCaptain ship )
	{
		effectShip.SetUp( ship, null );
	}

	public void SetShipPosition( MultiShipContainer container, MultiShipContainer entry_view_ship_container, MultiRoomContainer entry_view_room_container)
	{
		entry_view_ship_container.gameObject.SetActive( false );

		// 座標取得
		var parent = container.transform.parent;
		container.transform.parent =  SelectShipTransBaseView.transform;
		// Same reparenting trick as in SetRoomPosition, here measured in SelectShipTransBaseView's
		// space.
		var pos = container.transform.localPosition;
		container.transform.parent = parent;
		
		// 座標変更先
		var newPos = new Vector3 (43f, -18f, 0);
		
		// 座標セット
		var panel = effectShipAlpha.GetComponent<UIPanel> ();

		if( panel != null ) {
			panel.alpha = 1;
			panel.transform.localPosition = pos;
		}

		effectShip.gameObject.SetActive( true );

		effectShipPosition.ResetToBeginning ();
		effectShipPosition.from = pos;
		effectShipPosition.to = newPos;
		effectShipPosition.duration = 0.4f;
		// The ship copy waits 0.3 s, moves for 0.4 s to (43,-18) and then fades for 0.2 s, about
		// 0.9 s in all. Afterwards the entry view's ship card is shown.
		effectShipPosition.delay = 0.3f;
		effectShipPosition.style = UITweener.Style.Once;
		effectShipPosition.SetOnFinished( () => {

			effectShipAlpha.ResetToBeginning ();
			effectShipAlpha.from = 1f;
			effectShipAlpha.to = 0;
			effectShipAlpha.duration = 0.2f;
			effectShipAlpha.style = UITweener.Style.Once;
			effectShipAlpha.SetOnFinished( () => {
				effectShip.gameObject.SetActive( false );
				entry_view_ship_container.gameObject.SetActive( true );
			});
			effectShipAlpha.ResetToBeginning ();
			effectShipAlpha.PlayForward();
		});
		effectShipPosition.ResetToBeginning ();
		effectShipPosition.PlayForward ();
		
		
		// Same 85% shrink from 0.3 s to 0.5 s, which here ends while the ship is still moving (the
		// move ends at 0.7 s).
		var scale = effectShipPosition.GetComponent<TweenScale>();
		
		if( scale == null ) {
			scale = effectShipPosition.gameObject.AddComponent<TweenScale>();
		}
		
		scale.ResetToBeginning();
		scale.from = Vector3.one;
		scale.to = new Vector3( 0.85f, 0.85f, 1.0f );
		scale.duration = 0.2f;
		scale.delay = 0.3f;
		
		scale.ResetToBeginning();
		scale.PlayForward();

		// The room copy plays too. It moves from the room step's target (88,179) to the entry spot
		// (44,101) over 0.3 s with no delay. The entry view's room card is hidden here, and
		// nothing in this method shows it again.
		entry_view_room_container.gameObject.SetActive( false );
		effectRoom.gameObject.SetActive( true );


		// 座標変更先
		var newPos2 = new Vector3 (88f, 179f, 0);
		var newPos1 = new Vector3 (44f, 101f, 0);
		
		// 座標セット
		var panel2 = effectRoomAlpha.GetComponent<UIPanel> ();
		
		if( panel2 != null ) {
			panel2.alpha = 1;
			panel2.transform.localPosition = newPos2;
		}


		// Clearing onFinished drops the fade-and-show callback left by SetRoomPosition, so this
		// move ends with the room copy still visible at (44,101).
		effectRoomPosition.onFinished.Clear();
		effectRoomPosition.ResetToBeginning ();
		effectRoomPosition.from = newPos2;
		effectRoomPosition.to = newPos1;
		effectRoomPosition.duration = 0.3f;
		effectRoomPosition.delay = 0.0f;
		effectRoomPosition.style = UITweener.Style.Once;
		effectRoomPosition.ResetToBeginning ();
		effectRoomPosition.PlayForward ();

	}

	/// <summary>
	/// Hides the room copy that SetShipPosition leaves visible.
	/// </summary>
	public void EntryRoomDisable()
	{
		effectRoom.gameObject.SetActive( false );
	}
	
	public void MyPageActive(bool active)
	{
		mypageBtn.gameObject.SetActive(active);
	}

}
