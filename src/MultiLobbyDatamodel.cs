/*
 * Holds the lobby's room and ship lists plus the current room and ship choices; RoomID and
 * SenkanID read the id of whichever entry is selected.
 */
using System.Collections.Generic;

public class MultiLobbyDatamodel {
	// 部屋一覧
	public List< SSvMultiSeniki > record_seniki = null;
	// 船一覧
	public List< SSvMultiCaptain > record_senkan = null;
	// 選択している部屋
	public SSvMultiSeniki selectedRoom;
	// 選択した船
	public SSvMultiCaptain selectedShip = null;

	/// <summary>
	/// Throws a NullReferenceException while selectedRoom is still null.
	/// </summary>
	public long RoomID {
		get { return selectedRoom.id; }
	}

	public int SenkanID {
		get { return selectedShip.id; }
	}

	public bool BelongGuild
	{
		get; set;
	}

	// 戦艦選択状態の検証
	public void ValidateSelectSenkan() {
		if (selectedShip == null) {
		}
	}

	// 戦域選択状態の検証
	public void ValidateSelectSeniki() {

		if (selectedRoom == null) {
		}
	}
}
