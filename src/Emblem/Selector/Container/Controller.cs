/*
 * Shows one row of up to three emblem slots in the emblem selector's scroll list. The Manager
 * fills the row through Setup: each non-null EmblemInfo fills a slot, and each null one hides its
 * slot. Every frame, Update marks the slot whose uniqueNo matches the Manager's chosen emblem and
 * runs m_proc, which times how long a slot is held. A tap picks that emblem through
 * Manager.SetUseEmblemUniqueNo. Holding longer than LongPressTime requests the emblem's detail
 * from the server and opens EmblemDetailWin, and m_isOpenDetail then swallows the click that
 * follows.
 */
using UnityEngine;
using Emblem.Selector.Detail;
using Emblem.Selector;

namespace Emblem.Selector.Container
{
public class Controller : MonoBehaviour
{
	/// <summary>
	/// Scene references for one slot: ctrl draws the emblem, useObj marks the chosen one, newObj
	/// shows the new badge and listener receives the taps.
	/// </summary>
	[System.Serializable]
	private class EmblemObject
	{
		public GameObject rootObj;
		public Emblem.Controller ctrl;
		public GameObject useObj;
		public GameObject newObj;
		public UIEventListener listener;
		public GameObject unknownObj;
	}

	[SerializeField]
	private EmblemObject[] m_emblemList;

	/// <summary>
	/// Seconds a press must be held to count as a long press; it is static, so every row shares one
	/// value.
	/// </summary>
	public static float LongPressTime = 0.5f;

	private Manager m_manager;
	private System.Collections.Generic.List<EmblemInfo> m_emblemInfoList;
	/// <summary>
	/// Update runs its Func once per frame; OnPressEmblem sets it while a slot is held and sets it
	/// back to null on release or timeout.
	/// </summary>
	private Procedure m_proc = new Procedure();

	private float longPressCounter = 0.0f;
	/// <summary>
	/// Set once a detail window has opened, so the click that arrives when the finger lifts is
	/// ignored instead of picking the emblem.
	/// </summary>
	private bool m_isOpenDetail = false;
	/**
		@brief 更新
	*/
	private void Update()
	{
		// Only slots with an active rootObj are checked, and Setup activates only the slots that
		// got an EmblemInfo, so the matching list entry exists.
		if (m_emblemList[0].rootObj.activeSelf) {
			m_emblemList[0].useObj.SetActive(m_manager.UseEmblemUniqueNo == m_emblemInfoList[0].uniqueNo);
		}
		if (m_emblemList[1].rootObj.activeSelf){
			m_emblemList[1].useObj.SetActive(m_manager.UseEmblemUniqueNo == m_emblemInfoList[1].uniqueNo);
		}
		if (m_emblemList[2].rootObj.activeSelf) {
			m_emblemList[2].useObj.SetActive(m_manager.UseEmblemUniqueNo == m_emblemInfoList[2].uniqueNo);
		}

		if (m_proc != null) {
			m_proc.Execute();
		}
	}

	/**
		@brief セットアップ
		@param manager_ 管理クラス
	*/
	public void Setup(
		Manager manager_, 
		EmblemInfo emblemInfo_0_,
		EmblemInfo emblemInfo_1_,
		EmblemInfo emblemInfo_2_
		)
	{
		m_manager = manager_;
		// A new list is made on every call, so a row that is set up again holds only the infos
		// passed this time.
		m_emblemInfoList = new System.Collections.Generic.List<EmblemInfo>();
		m_emblemList[0].rootObj.SetActive(emblemInfo_0_ != null);
		if (emblemInfo_0_ != null) {
			m_emblemList[0].unknownObj.SetActive(false);
			m_emblemList[0].ctrl.Setup(
				emblemInfo_0_.texName
				, emblemInfo_0_.text
				);
			m_emblemList[0].newObj.SetActive(emblemInfo_0_.isNew);
			m_emblemList[0].listener.onClick = OnClickEmblem;
			m_emblemList[0].listener.onPress = OnPressEmblem;
			// The slot index is stored as the object's name; OnClickEmblem and OpenDetailWin parse
			// it back to index m_emblemInfoList, which lines up because the Manager fills slots
			// from the front.
			m_emblemList[0].listener.gameObject.name = "0";
			// Starts hidden; Update shows it on the next frame if this slot holds the chosen
			// emblem.
			m_emblemList[0].useObj.SetActive(false);
			m_emblemInfoList.Add(emblemInfo_0_);
		}

		m_emblemList[1].rootObj.SetActive(emblemInfo_1_ != null);
		if (emblemInfo_1_ != null) {
			m_emblemList[1].unknownObj.SetActive(false);
			m_emblemList[1].ctrl.Setup(
				emblemInfo_1_.texName
				, emblemInfo_1_.text
				);
			m_emblemList[1].newObj.SetActive(emblemInfo_1_.isNew);
			m_emblemList[1].listener.onClick = OnClickEmblem;
			m_emblemList[1].listener.onPress = OnPressEmblem;
			m_emblemList[1].listener.gameObject.name = "1";
			m_emblemList[1].useObj.SetActive(false);
			m_emblemInfoList.Add(emblemInfo_1_);
		}

		m_emblemList[2].rootObj.SetActive(emblemInfo_2_ != null);
		if (emblemInfo_2_ != null) {
			m_emblemList[2].unknownObj.SetActive(false);
			m_emblemList[2].ctrl.Setup(
				emblemInfo_2_.texName
				, emblemInfo_2_.text
				);
			m_emblemList[2].newObj.SetActive(emblemInfo_2_.isNew);
			m_emblemList[2].listener.onClick = OnClickEmblem;
			m_emblemList[2].listener.onPress = OnPressEmblem;
			m_emblemList[2].listener.gameObject.name = "2";
			m_emblemList[2].useObj.SetActive(false);
			m_emblemInfoList.Add(emblemInfo_2_);
		}
	}

	/**
		@brief エンブレム押下
		@param obj_
	*/
	private void OnClickEmblem(GameObject obj_)
	{
		if (m_isOpenDetail) {
			m_isOpenDetail = false;
			return;
		}
		SeManager.PlaySE(SECommonDef.BUTTON_OK);
		
		int idx = int.Parse(obj_.name);
		EmblemInfo info = m_emblemInfoList[idx];
		// This only records the choice in the Manager; the server is told when the selector window
		// closes.
		m_manager.SetUseEmblemUniqueNo(info.uniqueNo);
	}

	private void OnPressEmblem(GameObject obj_, bool isPressed)
	{
		if (isPressed) {
			var name = int.Parse(obj_.name);
			// While the slot is held, each frame adds Time.deltaTime; at 60 fps, about 30 frames
			// pass before the total exceeds 0.5 seconds.
			m_proc.Func = () => {
				// Moving the finger cancels the long press and resets the counter.
				if (global::MenuUIExtentions.IsFingerMoved() == true) {
					m_proc.Func = null;
					longPressCounter = 0.0f;
				}

				if ((longPressCounter += Time.deltaTime) > LongPressTime) {
					// Tells the object's UIDragScrollView, if it has one, that the press has ended
					// before the detail window opens.
					var dragScrollView = obj_.GetComponent<UIDragScrollView>();
					if (dragScrollView != null) {
						dragScrollView.SendMessage("OnPress", false);
					}
					Debug.Log("LongPress");
					OpenDetailWin(obj_);
					longPressCounter = 0.0f;
					m_proc.Func = null;
				}
			};
		}
		else {
			// Released before the threshold: stop timing and reset, so the next press starts
			// counting from zero.
			m_proc.Func = null;
			longPressCounter = 0.0f;
		}
	}

	private void OpenDetailWin(GameObject obj_)
	{
		SeManager.PlaySE(SECommonDef.BUTTON_OK);
		int idx = int.Parse(obj_.name);
		EmblemInfo info = m_emblemInfoList[idx];

		// The detail is fetched by emblem id; the window opens and the next click is swallowed
		// only when the request succeeds.
		Manager.Instance.Connector.RequestGameEmblemDetail(info.id, (bool isSuccess_) => {
			if (isSuccess_) {
				GameEmblemDetailResponse data = Manager.Instance.Connector.ResponseGameEmblemDetail;
				Emblem.Selector.Detail.EmblemDetailWin.Open(
					data.img
					, data.e_name
					, data.detail
					, data.cl_flg != 0 ? data.cl_num : -1 
					);
				m_isOpenDetail = true;
			}
		});
	}
}
}
