/*
 * Wraps three emblem server calls, list, detail and set, each with its own pending callback field
 * and last-response field. A request method sends through Request and stores the caller's callback
 * only when Request returns true. The matching handler keeps the response only on success with the
 * expected type, then runs the callback once and clears it.
 */
using UnityEngine;
using System;


namespace Emblem {
	namespace Selector {
		public class Connect : ConnectBase {
			//--------------------------------
			//	エンブレム通信の結果取得用
			//--------------------------------
			Action<bool>			m_onFinishedRequestGameEmblemList;
			GameEmblemListResponse	m_responseGameEmblemList;

			Action<bool>			m_onFinishedRequestGameEmblemDetail;
			GameEmblemDetailResponse	m_responseGameEmblemDetail;

			Action<bool>			m_onFinishedRequestGameEmblemSet;
			GameEmblemSetResponse	m_responseGameEmblemSet;

			/// <summary>
			/// These stay null until the matching request succeeds, and keep the last successful
			/// result after that.
			/// </summary>
			public GameEmblemListResponse		ResponseGameEmblemList		{ get { return m_responseGameEmblemList; } }
			public GameEmblemDetailResponse		ResponseGameEmblemDetail	{ get { return m_responseGameEmblemDetail; } }
			public GameEmblemSetResponse		ResponseGameEmblemSet		{ get { return m_responseGameEmblemSet; } }


			//--------------------------------
			//	エンブレム情報取得リクエスト
			//--------------------------------
			public bool RequestGameEmblemList(System.Action<bool> onFinished_) {
				// When Request returns false, no callback is stored and the caller's callback
				// never runs. A later request of the same kind replaces any callback still
				// waiting.
				bool ret = Request( GameEmblemListRequest.Create(), OnFinishedRequestGameEmblemList, true );
				if( ret )
					m_onFinishedRequestGameEmblemList = onFinished_;
				return ret;
			}
			//--------------------------------
			//	エンブレム情報詳細取得リクエスト
			//--------------------------------
			public bool RequestGameEmblemDetail(int emblemId_, System.Action<bool> onFinished_) {
				bool ret = Request( GameEmblemDetailRequest.Create(emblemId_), OnFinishedRequestGameEmblemDetail, true );
				if( ret )
					m_onFinishedRequestGameEmblemDetail = onFinished_;
				return ret;
			}
			//--------------------------------
			//	プロフィールでのエンブレム設定リクエスト
			//--------------------------------
			public bool RequestGameEmblemSet(int emblemId_, System.Action<bool> onFinished_) {
				bool ret = Request( GameEmblemSetRequest.Create(emblemId_), OnFinishedRequestGameEmblemSet, true );
				if( ret )
					m_onFinishedRequestGameEmblemSet = onFinished_;
				return ret;
			}


			//--------------------------------
			//	エンブレム情報取得処理後
			//--------------------------------
			private void OnFinishedRequestGameEmblemList(bool isSuccess_, ServerWebResponse response_) {
				// On failure or a wrong response type the previous response stays in the field.
				// The callback is cleared after it runs, so it fires once.
				if( isSuccess_ ) {
					GameEmblemListResponse resp = (response_ as GameEmblemListResponse);
					if( resp != null ) {
						m_responseGameEmblemList = resp;
					}
				}
				if( m_onFinishedRequestGameEmblemList != null ) {
					m_onFinishedRequestGameEmblemList( isSuccess_ );
					m_onFinishedRequestGameEmblemList = null;
				}
			}
			//--------------------------------
			//	エンブレム情報詳細取得処理後
			//--------------------------------
			private void OnFinishedRequestGameEmblemDetail(bool isSuccess_, ServerWebResponse response_) {
				if( isSuccess_ ) {
					GameEmblemDetailResponse resp = (response_ as GameEmblemDetailResponse);
					if( resp != null ) {
						m_responseGameEmblemDetail = resp;
					}
				}
				if( m_onFinishedRequestGameEmblemDetail != null ) {
					m_onFinishedRequestGameEmblemDetail( isSuccess_ );
					m_onFinishedRequestGameEmblemDetail = null;
				}
			}
			//--------------------------------
			//	プロフィールでのエンブレム設定処理後
			//--------------------------------
			private void OnFinishedRequestGameEmblemSet(bool isSuccess_, ServerWebResponse response_) {
				if( isSuccess_ ) {
					GameEmblemSetResponse resp = (response_ as GameEmblemSetResponse);
					if( resp != null ) {
						m_responseGameEmblemSet = resp;
					}
				}
				if( m_onFinishedRequestGameEmblemSet != null ) {
					m_onFinishedRequestGameEmblemSet( isSuccess_ );
					m_onFinishedRequestGameEmblemSet = null;
				}
			}
		}
	}
}
