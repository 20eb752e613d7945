/*
 * Keeps a static table of pending scene-to-scene messages, one DeliveryInfo per message type. Each
 * entry holds a sender, a destination and optional pass-through scenes. MarkSaveMessage records an
 * entry from the current scene. The Check* methods are then called with the current and next scene
 * names, and they first flag an entry for deletion, then remove it on a later call through
 * ClearMessage. Removing an entry also deletes that type's callback in SceneMessenger. The table
 * is null whenever it holds no entries.
 */
using System.Collections.Generic;

public class SceneMessageTrafficCore : SingletonBase<SceneMessageTrafficCore>
{
	//引数データ保持テーブル
	private static int[] m_MsgParamInt = null;

	/// <summary>
	/// Null means the table is empty. ClearMessage sets it back to null when the last entry is
	/// removed, and MarkSaveMessage recreates it on demand.
	/// </summary>
	private static List<DeliveryInfo> m_Deliverman = null;

	/// <summary>
	/// A struct, so changing an entry in the list means writing back a new value, as MarkAsDelete
	/// does.
	/// </summary>
	public struct DeliveryInfo
	{
		public bool Del_Flag;
		public string From_Scene;
		public string[] Pass_Scene;
		public string To_Scene;
		public SceneMessenger.MSG Msg_Type;
	}

	/// <summary>
	/// An empty from or to, or a null pass, keeps the base value, so these fields cannot be set to
	/// empty here. Msg_Type is always copied. For example, EditInfo(info, true) only sets the
	/// delete flag.
	/// </summary>
	public static DeliveryInfo EditInfo(DeliveryInfo baseInfo, bool DelFlag, string from = "", string to = "", string[] pass = null)
	{
		DeliveryInfo EditedInfo = new DeliveryInfo
		{
			Del_Flag = DelFlag,
			From_Scene = (from != string.Empty) ? from : baseInfo.From_Scene,
			To_Scene = (to != string.Empty) ? to : baseInfo.To_Scene,
			Pass_Scene = (pass != null) ? pass : baseInfo.Pass_Scene,
			Msg_Type = baseInfo.Msg_Type
		};
		return EditedInfo;
	}
	//================================
	// 引数で受け取ったメッセージに関して、配送テーブル履歴が存在するか
	//================================
	static private bool IsMsgDelivering(SceneMessenger.MSG MsgType)
	{
		return GetIndexIfMsgDelivering(MsgType) > -1;
	}
	//================================
	// 引数で受け取ったメッセージに関して、配送テーブルの該当インデックスを返却する
	//================================
	static private int GetIndexIfMsgDelivering(SceneMessenger.MSG MsgType)
	{
		// A linear scan that returns the first entry with this type. MarkSaveMessage removes older
		// entries first, so that is the only one.
		if(m_Deliverman != null)
		{
			for(int it=0; it < m_Deliverman.Count; it++)
			{
				if(m_Deliverman[it].Msg_Type == MsgType)
				{
					return it;
				}
			}
		}
		return -1;
	}
	//================================
	// 存在した場合において、通過シーンが存在するか
	//================================
	static private bool IsPassSceneExist(SceneMessenger.MSG MsgType)
	{
		int  index = GetIndexIfMsgDelivering(MsgType);
		return IsPassSceneExist(index);
	}
	//================================
	// インデックスバージョン
	//================================
	static private bool IsPassSceneExist(int idx)
	{
		// -1, meaning not found, gives false rather than indexing the list.
		if(idx > -1)
		{
			return	m_Deliverman[idx].Pass_Scene != null && 
				m_Deliverman[idx].Pass_Scene.Length > 0;
		}
		return false;
	}
	//================================
	// 存在した場合において、現在、配送テーブルの内の通過シーンのいずれかに所属するか
	//================================
	static private bool IsInPassScene(SceneMessenger.MSG MsgType, string scene_name = "")
	{
		return GetIndexIfInPassScene(MsgType, scene_name) > -1;
	}
	//================================
	// 存在した場合において、現在所属する通過シーンのパスIDを返却する
	//================================
	static private int GetIndexIfInPassScene(SceneMessenger.MSG MsgType, string scene_name = "")
	{
		// Returns the scene's position within Pass_Scene, not its index in the table. Entries
		// without pass scenes, and the NULL message type, give -1.
		int index = GetIndexIfMsgDelivering(MsgType);
		if(index > -1 && IsPassSceneExist(index) && MsgType != SceneMessenger.MSG.NULL)
		{
			// An empty name means the scene that is current when this is called.
			if(scene_name == string.Empty)
			{
				scene_name = SceneManager.CurrentScene.name;
			}
			for(int it = 0; it < m_Deliverman[index].Pass_Scene.Length; it++ )
			{
				if(m_Deliverman[index].Pass_Scene[it] == scene_name)
				{
					return it;
				}
			}
		}
		return -1;
	}
	//================================
	// 引数で受け取ったメッセージに関して、データが存在するか
	//================================
	static private bool IsDataExist(SceneMessenger.MSG MsgType)
	{
		return m_MsgParamInt != null && m_MsgParamInt.Length > 0;
	}
	//================================
	// メッセージ情報の初期化
	//================================
	static public void ClearMessage(SceneMessenger.MSG MsgType)
	{
		// If nothing matches, the table is left alone, but the SceneMessenger callback for the
		// type is still deleted below.
		int  index = GetIndexIfMsgDelivering(MsgType);
		if( index > -1 )
		{
			m_Deliverman.RemoveAt(index);
			if(m_Deliverman != null && m_Deliverman.Count == 0)
			{
				m_Deliverman = null;
			}
		}
		SceneMessenger.DeleteMsgCallback(MsgType);
	}
	//================================
	// リセット
	//================================
	static public void Reset()
	{
		// Drops every entry and deletes all message callbacks.
		m_Deliverman = null;
		SceneMessenger.DeleteMsgCallback(SceneMessenger.MSG.ALL);
	}

	//================================
	// メッセージが保存されているか調べる
	// なにも送られていなければtrue
	//================================
	// 引数にMSG.NULLを引いた場合は、配達人データがあるかどうかをチェックする。
	// それ以外の場合は、メッセージタイプ単位でも調べる。
	//================================
	static public bool IsDirty( SceneMessenger.MSG MsgType = SceneMessenger.MSG.NULL )
	{
		if(MsgType == SceneMessenger.MSG.NULL)
		{
			return m_Deliverman == null;
		}
		else
		{
			// For any type other than NULL, this means an entry of that type exists.
			int index = GetIndexIfMsgDelivering(MsgType);
			return index > -1;
		}
	}
	//================================
	// 現在のシーン宛のメッセージがあるかどうか調べる
	//================================
	static public SceneMessenger.MSG AreThereAnyMessagesForCurrentScene()
	{
		if(m_Deliverman != null)
		{
			for(int it = 0; it < m_Deliverman.Count; it++)
			{
				// Returns the first entry addressed to the current scene; with several, later ones
				// are not reported.
				if(m_Deliverman[it].To_Scene == SceneManager.CurrentScene.name)
				{
					return m_Deliverman[it].Msg_Type;
				}
			}
		}
		return SceneMessenger.MSG.NULL;
	}
	//================================
	// 指定のメッセージが格納されているかどうか
	//================================
	static public bool AreThereAnyMessages(SceneMessenger.MSG msg_type)
	{
		if(m_Deliverman != null)
		{
			for(int it = 0; it < m_Deliverman.Count; it++)
			{
				if(m_Deliverman[it].Msg_Type == msg_type)
				{
					return true;
				}
			}
		}
		return false;
	}
	//================================
	// 受信者様情報、途中で通過するシーン情報、メッセージID情報を引数で貰っておくだけ。
	// 配送担当に配送してもらう依頼をかける。
	//================================
	static public bool MarkSaveMessage(SceneMessenger.MSG MsgType, string ToScene, string[] PassScene)
	{
		bool result = false;
		// An empty destination records nothing and returns false.
		if(ToScene == string.Empty)
		{
			return result;
		}

		// いったん配布済みアイテムを破棄する
		int index = GetIndexIfMsgDelivering(MsgType);
		// A type already in the table is cleared first, which also deletes its callback. So a
		// callback registered before this call does not survive it.
		if(index > -1)
		{
			ClearMessage(MsgType);
		}
			
		//Edit or 宅急便出荷 or 新規　メッセージ配達人の記録
		if(m_Deliverman == null)
		{
			// From_Scene is taken from the scene current at this call.
			m_Deliverman = new List<DeliveryInfo>();
		}
		//テーブルに加える
		m_Deliverman.Add ( new DeliveryInfo
		{
			Msg_Type = MsgType,
			From_Scene = SceneManager.CurrentScene.name,
			To_Scene = ToScene,
			Pass_Scene = PassScene,
			Del_Flag = false
		});
		result = true;

		return result;
	}
	//================================
	// 現在のシーンが宛先シーンかどうか
	//================================
	static public bool IsInDestinationScene(SceneMessenger.MSG MsgType)
	{
		int index = GetIndexIfMsgDelivering(MsgType);
		if(index > -1)
		{
			// The destination is compared with the current scene's name at call time.
			return m_Deliverman[index].To_Scene == SceneManager.CurrentScene.name;
		}
		return false;
	}
	/// <summary>
	/// True in the destination scene or in any of the entry's pass scenes.
	/// </summary>
	static public bool IsInLoadableScene(SceneMessenger.MSG MsgType)
	{
		// 宛先シーン内だったら、
		if(IsInDestinationScene(MsgType))
		{
			return true;
		}
		// 通過シーン内かどうか
		return IsInPassScene(MsgType);
	}

	static public void MarkAsDelete(SceneMessenger.MSG MsgType)
	{
		int  index = GetIndexIfMsgDelivering(MsgType);
		if( index > -1 )
		{
			// Because DeliveryInfo is a struct, the edited copy must be stored back at the index;
			// changing the copy alone would leave the table unchanged.
			m_Deliverman[index] = EditInfo(m_Deliverman[index], true);
		}
	}
	/// <summary>
	/// For example, an entry From A, To B, Pass {C}: the transition A to B keeps it, C to D keeps
	/// it because C is a pass scene, and D to E clears it. When the transition matches the sender
	/// and destination exactly and both are the same scene, the entry is flagged and removed on a
	/// later check.
	/// </summary>
	static public void CheckMessageStatus(string current_scene, string next_scene, SceneMessenger.MSG msg_type)
	{
		int  index = GetIndexIfMsgDelivering(msg_type);
		if(index > -1)
		{
			// 削除フラグが立っていたら、配達人データを削除する
			if( m_Deliverman[index].Del_Flag)
			{
				ClearMessage(m_Deliverman[index].Msg_Type);
				return;
			}
			// The entry was just found, so for any type but NULL this is true.
			if( IsDirty(m_Deliverman[index].Msg_Type) )
			{
				// 今回のシーンが送信前のシーンと違ったら
				if(!(current_scene == m_Deliverman[index].From_Scene && next_scene == m_Deliverman[index].To_Scene))
				{
					// 現在シーンか遷移先シーンが、配達人経由のシーンと一致していたら、シーン遷移させる。
					bool path_flag = false;
					if(IsInPassScene(m_Deliverman[index].Msg_Type,current_scene))
					{
						path_flag = true;
					}
					else if(IsInPassScene(m_Deliverman[index].Msg_Type,next_scene))
					{
						path_flag = true;
					}
					if(!path_flag)
					{
						ClearMessage(m_Deliverman[index].Msg_Type);
						return;
					}
				}
				// 送信元シーンと送り先シーンが一緒だったら削除する
				else if(m_Deliverman[index].From_Scene == m_Deliverman[index].To_Scene)
				{
					MarkAsDelete(m_Deliverman[index].Msg_Type);
				}
			}
		}
	}
	/// <summary>
	/// Flags the entry once the current scene is its destination, or when sender and destination
	/// are the same scene. An entry flagged on one call is cleared on the next.
	/// </summary>
	static public void SimpleCheckMessageStatus(string current_scene, string next_scene, SceneMessenger.MSG msg_type)
	{
		int  index = GetIndexIfMsgDelivering(msg_type);
		if(index > -1)
		{
			// 削除フラグが立っていたら、配達人データを削除する
			if( m_Deliverman[index].Del_Flag)
			{
				ClearMessage(m_Deliverman[index].Msg_Type);
			}
			else if( IsDirty(m_Deliverman[index].Msg_Type) )
			{
				// 現在のシーンが送り先シーンだったら削除する
				if(current_scene == m_Deliverman[index].To_Scene)
				{
					MarkAsDelete(m_Deliverman[index].Msg_Type);
					return ;
				}
				// 遷移前シーンと送り先シーンが一緒だったら削除する.
				else if(m_Deliverman[index].From_Scene == m_Deliverman[index].To_Scene)
				{
					MarkAsDelete(m_Deliverman[index].Msg_Type);
				}
			}
		}
	}
	/// <summary>
	/// Flags the entry on the first check and clears it on the second, so it survives exactly one
	/// transition check.
	/// </summary>
	static public void CheckTempMessageStatus(string current_scene, string next_scene, SceneMessenger.MSG msg_type)
	{
		int  index = GetIndexIfMsgDelivering(msg_type);
		if(index > -1)
		{
			if( m_Deliverman[index].Del_Flag)
			{
				ClearMessage(m_Deliverman[index].Msg_Type);
			}
			else
			{
				MarkAsDelete(m_Deliverman[index].Msg_Type);
			}
		}
	}

	/// <summary>
	/// Each wrapper fixes one message type and one policy: Simple for combo gasha, mission battle,
	/// friend select back and dev base, and Temp for return formation.
	/// </summary>
	static public void CheckComboGasha(string current_scene, string next_scene)
	{
		SimpleCheckMessageStatus(current_scene,next_scene,SceneMessenger.MSG.COMBO_GASHA);
	}
	static public void CheckMissionBattle(string current_scene, string next_scene)
	{
		SimpleCheckMessageStatus(current_scene, next_scene, SceneMessenger.MSG.MISSION_BATTLE);
	}

	static public void CheckFriendSelectBack(string current_scene, string next_scene)
	{
		SimpleCheckMessageStatus(current_scene,next_scene,SceneMessenger.MSG.FRIEND_SEL_BACK);
	}

	static public void CheckReturnFormation(string current_scene, string next_scene)
	{
		CheckTempMessageStatus(current_scene,next_scene,SceneMessenger.MSG.RETURN_FORMATION);
	}
	static public void CheckDevMaterialInput(string current_scene, string next_scene)
	{
	}

	static public void CheckDevBase(string current_scene,string next_scene)
	{
		SimpleCheckMessageStatus(current_scene,next_scene,SceneMessenger.MSG.DEV_BASE);
	}

	static public void CheckDevBuildSlot(string current_scene, string next_scene)
	{
	}
}
