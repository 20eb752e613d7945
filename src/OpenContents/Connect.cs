/*
 * Wraps three server calls for open contents: release list, release viewed and open status. Each
 * Request method sends through ConnectBase.Request and stores the caller's callback only when the
 * send happened. The matching handler stores the response on success, then invokes and clears that
 * callback. The release list response is copied into a queue of release-def ints:
 * CurrentContentsRelaseDef reads its front and RenewContentsReleaseDefList pops it. An empty queue
 * is always represented by null, never by an empty list.
 */
using System;
using System.Collections.Generic;

namespace OpenContents
{
	/// <summary>オープンコンテンツ接続クラス</summary>
	public class Connect : ConnectBase
	{
		/// <summary>コンストラクタ</summary>
		/// <returns>なし</returns>
		public Connect() : base()
		{
		}

		/// <summary>コンテンツリリース区分一覧レスポンスを取得</summary>
		/// <returns>コンテンツリリース区分一覧レスポンス</returns>
		public GameContentsReleaseListResponse ResponseGameContentsReleaseList
		{
			get
			{
				return m_responseGameContentsReleaseList;
			}
		}

		/// <summary>オープンステータスレスポンスを取得</summary>
		/// <returns>オープンステータスレスポンス</returns>
		public GameContentsStatusResponse ResponseGameContentsStatus
		{
			get
			{
				return m_responseContentsStatus;
			}
		}

		/// <summary>コンテンツリリース区分一覧のリスト</summary>
		public List<int> ContentsReleaseDefList
		{
			get
			{
				return m_contentsReleaseDefList;
			}
		}

		/// <summary>コンテンツリリース区分</summary>
		public int CurrentContentsRelaseDef
		{
			get
			{
				// Throws if the queue is null, so callers check ContentsReleaseDefList first; the
				// list is never kept empty.
				return m_contentsReleaseDefList[0];
			}
		}


		#region コンテンツリリース区分一覧
		/// <summary>
		/// コンテンツリリース区分一覧APIリクエスト
		/// </summary>
		/// <param name="onFinished_">リクエスト終了時に呼ばれるコールバック</param>
		/// <returns>リクエスト送信がされたらtrue</returns>
		public bool RequestGameContentsReleaseList(Action<bool> onFinished_)
		{
			// リクエスト通信
			bool isSend = Request(GameContentsReleaseListRequest.Create(), OnFinishedRequestGameContentsReleaseList, true);
			// If Request returns false, onFinished_ is never stored or called. A later successful
			// send replaces any callback still pending.
			if (isSend)
			{
				m_onFinishedRequestGameContentsReleaseList = onFinished_;
			}
			return isSend;
        }
		// 先頭のコンテンツリリース区分を取り除き、空になったらリストを破棄する
		public void RenewContentsReleaseDefList()
		{
			if (ContentsReleaseDefList == null)
			{
				return;
			}
			// Example: [2, 6] becomes [6], then [6] becomes null, which Manager.IsNotice reads as
			// no notice left.
			m_contentsReleaseDefList.RemoveAt(0);
			if (m_contentsReleaseDefList.Count <= 0)
			{
				m_contentsReleaseDefList = null;
            }
		}
		#endregion
		#region コンテンツリリース確認済み
		/// <summary>コンテンツリリース確認済み送信</summary>
		/// <param name="viewContentsReleaseDef_">コンテンツリリース区分</param>
		/// <param name="onFinished_">終了時に呼ばれるコールバック</param>
		/// <returns>リクエスト送信がされたらtrue</returns>
		public bool RequestGameContentsReleaseView(int viewContentsReleaseDef_, Action<bool> onFinished_ = null)
		{
			// リクエスト通信
			bool isSend = Request(GameContentsReleaseViewRequest.Create(viewContentsReleaseDef_), OnFinishedRequestGameContentsReleaseView, true);
			if (isSend)
			{
				m_onFinishedRequestGameContentsReleaseView = onFinished_;
			}
			return isSend;
		}
		#endregion
		#region オープンステータス
		/// <summary>オープンステータス送信</summary>
		/// <param name="onFinished_">終了時に呼ばれるコールバック</param>
		/// <returns>リクエスト送信がされたらtrue</returns>
		public bool RequestGameContentsStatus(Action<bool> onFinished_ = null)
		{
			// リクエスト通信
			bool isSend = Request(GameContentsStatusRequest.Create(), OnFinishedRequestGameContentsStatus, true);
			if (isSend)
			{
				m_onFinishedRequestGameContentsStatus = onFinished_;
			}
			return isSend;
		}
		#endregion


		/// <summary>コンテンツリリース区分一覧送信のコールバック</summary>
		/// <param name="isSuccess_">成功したらtrue</param>
		/// <param name="response_">レスポンスデータ</param>
		/// <returns>なし</returns>
		private void OnFinishedRequestGameContentsReleaseList(bool isSuccess_, ServerWebResponse response_)
		{
			if (isSuccess_)
			{
				var response				= (response_ as GameContentsReleaseListResponse);
				if (response != null)
				{
					// レスポンスを保存
					m_responseGameContentsReleaseList = response;
				
					// A successful response replaces the previous queue. An empty cont_rel turns
					// into null, and a failed request leaves the old queue and response in place.
					m_contentsReleaseDefList = new List<int>();
					m_contentsReleaseDefList.AddRange(m_responseGameContentsReleaseList.cont_rel);
					if (m_contentsReleaseDefList.Count <= 0)
					{
						m_contentsReleaseDefList = null;
					}
				}
			}

			if (m_onFinishedRequestGameContentsReleaseList != null)
			{
				// リクエスト送信に使用されたコールバックを呼ぶ
				m_onFinishedRequestGameContentsReleaseList(isSuccess_);
				// Cleared after invoking, so each stored callback fires at most once.
				m_onFinishedRequestGameContentsReleaseList = null;
			}
		}
		/// <summary>コンテンツリリース区分確認済み送信のコールバック</summary>
		/// <param name="isSuccess_">成功したらtrue</param>
		/// <param name="response_">レスポンスデータ</param>
		/// <returns>なし</returns>
		private void OnFinishedRequestGameContentsReleaseView(bool isSuccess_, ServerWebResponse response_)
		{
			// The response body is not read; only the success flag reaches the caller.
			if (m_onFinishedRequestGameContentsReleaseView != null)
			{
				// リクエスト送信に使用されたコールバックを呼ぶ
				m_onFinishedRequestGameContentsReleaseView(isSuccess_);
				m_onFinishedRequestGameContentsReleaseView = null;
			}
		}
		/// <summary>オープンステータス送信のコールバック</summary>
		/// <param name="isSuccess_">成功したらtrue</param>
		/// <param name="response_">レスポンスデータ</param>
		/// <returns>なし</returns>
		private void OnFinishedRequestGameContentsStatus(bool isSuccess_, ServerWebResponse response_)
		{
			// On failure the previous status response stays, so ResponseGameContentsStatus may be
			// null or from an earlier call.
			if (isSuccess_)
			{
				var response				= (response_ as GameContentsStatusResponse);
				if (response != null)
				{
					// レスポンスを保存
					m_responseContentsStatus = response;
				}
			}

			if (m_onFinishedRequestGameContentsStatus != null)
			{
				// リクエスト送信に使用されたコールバックを呼ぶ
				m_onFinishedRequestGameContentsStatus(isSuccess_);
				m_onFinishedRequestGameContentsStatus = null;
			}
		}

		// データ
		private Action<bool>				m_onFinishedRequestGameContentsReleaseList;			// リクエスト終了時に呼ばれるコールバック[コンテンツリリース区分一覧]
		private GameContentsReleaseListResponse m_responseGameContentsReleaseList;              // レスポンス情報 [コンテンツリリース区分一覧]
		private List<int> m_contentsReleaseDefList;                                             //コンテンツリリース一覧のリスト

		private Action<bool>				m_onFinishedRequestGameContentsReleaseView;         // リクエスト終了時に呼ばれるコールバック[コンテンツリリース確認済み送信]
		private Action<bool>				m_onFinishedRequestGameContentsStatus;				// リクエスト終了時に呼ばれるコールバック[オープンステータス送信]
		private GameContentsStatusResponse	m_responseContentsStatus;                           // レスポンス情報 [オープンステータス送信]
	}
}
