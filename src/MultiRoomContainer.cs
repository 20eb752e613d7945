/*
 * Card for one room, showing its id, a localized detail line built from the room's counts, its
 * points and a boss marker. It can also carry a button that opens the player list. SetUp decides
 * whether the card is clickable and wires the player-list button. It then calls UpdateData, which
 * stores the room and refreshes the labels. UpdateData alone can refresh a card that is already
 * wired.
 */
using UnityEngine;

public class MultiRoomContainer : MonoBehaviour {
	
	[SerializeField]
	protected UIEventListener clickEvent;

	[SerializeField]
	protected GameObject BossApperRoomObj;

	[SerializeField]
	protected UILabel roomIdLabel;

	[SerializeField]
	protected UILabel detailLabel;

	[SerializeField]
	protected UILabel pointLabel;

	[SerializeField]
	protected UIEventListener playerListListener;

	private SSvMultiSeniki room_data;

	private System.Action<MultiRoomContainer> btnClickAction;

	public long RoomID {
		get { return room_data.id; }
	}

	public SSvMultiSeniki RoomData {
		get { return room_data; }
	}

	// Use this for initialization
	void Awake()
	{
		// 初期化直後にUpdateDataされていないときはBossApearRoomをOFFにしておく
		// UpdateDataが走っていれば余程のバグがないかぎりRoomDataがnullになることはないはず
		if( room_data == null )
		{
			BossApperRoomObj.SetActive( false );
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetUp(SSvMultiSeniki room_data, System.Action<MultiRoomContainer> btnClickAction = null, bool force_hide_player_button = false, System.Action btnPlayerListOpen = null, System.Action btnPlayerListClose = null)
	{
		this.btnClickAction = btnClickAction;
		var col = clickEvent.GetComponent<BoxCollider> ();

		// Without a click action the BoxCollider is off as well, so the card ignores taps
		// entirely.
		if (btnClickAction != null) {
			col.enabled = true;
			clickEvent.onClick = onClickEvent;
		} else {
			col.enabled = false;
			clickEvent.onClick = null;
		}

		if( playerListListener != null ) {
			// Flag captured by this SetUp's click handler. It blocks a second MultiCharaListWin
			// while one opened from this card is still up, and the window's close callback clears
			// it.
			bool openMultiCharaListWin = false;
			playerListListener.onClick = ( GameObject btn ) => {
				if( openMultiCharaListWin ) {
					return;
				}

				openMultiCharaListWin = true;

				if( (btnPlayerListOpen != null) ) {
					btnPlayerListOpen();
				}

				SeManager.PlaySE( SECommonDef.BUTTON_OK, false );

				MultiCharaListWin.Open( () => {
					openMultiCharaListWin = false;
					if( (btnPlayerListClose != null) ) {
						btnPlayerListClose();
					}
				}, room_data.id );
			};
		
			// The button shows only when u_num is above zero, and force_hide_player_button
			// overrides that; for example, u_num 3 with force true stays hidden.
			if( room_data.u_num <= 0 ) playerListListener.gameObject.SetActive( false );
			else playerListListener.gameObject.SetActive( true );
		
			if( force_hide_player_button ) playerListListener.gameObject.SetActive( false );
		}

		UpdateData( room_data );
	}

	public void UpdateData( SSvMultiSeniki room_data )
	{
		this.room_data = room_data;
		roomIdLabel.text = room_data.id.ToString();
		// The localized format takes u_num, m_num, g_num and f_num as values 0 to 3.
		detailLabel.text = string.Format( Localization.Get("MULTI_LOBBY_ROOM_MESSAGE"), room_data.u_num, room_data.m_num, room_data.g_num, room_data.f_num );
		pointLabel.text = string.Format(Localization.Get ("MULTI_TOUMETSU_POINT_WITH_UNIT"), room_data.pt);

		// ボスがあらわれているかどうか
		if( room_data.boss != 0 ) 
		{
			BossApperRoomObj.SetActive( true );
		}
		else
		{
			BossApperRoomObj.SetActive( false );
		}
	}


	private void onClickEvent( GameObject btn ) {
		if( btnClickAction != null ) {
			btnClickAction( this );
		}
	}

}
