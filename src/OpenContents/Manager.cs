/*
 * Runs the chain of unlock notices for newly opened contents. Setup registers the instance and
 * creates its Connect, and the static members go through that instance. Connector, IsNotice, Clear
 * and StartNotice return null, false or nothing once Clear has dropped it. StartNotice stores its
 * callbacks and requests open status, then RecursionNotice shows a notice for the front release
 * def. A user action sends the viewed request, and its result either changes scene or pops the
 * queue and repeats, calling the finish callback once the queue is empty.
 */
using System;
using System.Collections.Generic;

namespace OpenContents
{
	/// <summary>オープンコンテンツ開始・解放通知管理クラス</summary>
	public class Manager
	{
		/// <summary>接続クラスのプロパティ取得</summary>
		/// <value>接続クラスのプロパティ</value>
		public static Connect Connector
		{
			get
			{
				if (m_instance == null)
				{
					return null;
				}
				return m_instance.m_connector;
			}
		}

		/// <summary>解放通知があるか取得</summary>
		/// <value>解放通知があればtrue</value>
		public static bool IsNotice
		{
			get
			{
				if (m_instance == null)
				{
					return false;
				}
				// The queue becomes null when empty, so this is true exactly when a release def is
				// waiting.
				if (Connector.ContentsReleaseDefList == null)
				{
					return false;
				}
				return true;
			}
		}

		#region セットアップ・クリア
		/// <summary>メインセットアップ</summary>
		/// <returns>なし</returns>
		public void Setup()
		{
			// インスタンスへの参照を設定
			m_instance = this;

			// 接続クラスのインスタンスを作成
			m_connector = new Connect();
		}

		/// <summary>クリア処理</summary>
		/// <returns>なし</returns>
		public static void Clear()
		{
			if (m_instance == null)
			{
				return;
			}

			// 実行中なら中断
			if (Connector.IsConnecting)
			{
				// An in-flight request is aborted before the instance is dropped, so its callbacks
				// do not reach a cleared manager.
				Connector.Abort();
			}

			// インスタンスへの参照を破棄
			m_instance = null;
		}
		#endregion

        /// <summary>
        /// 開放演出開始
        /// </summary>
        /// <param name="onFinished_">終了時に呼ばれるコールバック</param>
        /// <param name="overrideBtnAction_">各ボタンのActionをオーバーライドする場合に指定する。</param>
        public static void StartNotice( Action onFinished_, Dictionary<int, Action> overrideBtnAction_ = null )
        {
            if ( m_instance == null )
                return;

            m_instance.m_onFinishedNotice = onFinished_;
            m_instance.m_overrideBtnAction = overrideBtnAction_;
            // コンテンツリリース詳報
            Connector.RequestGameContentsStatus( m_instance.OnFinishedRequestContentsStatus );
        }

        public static void RequestGameContentsReleaseView(int viewContentsReleaseDef_, Action<bool> onFinished_ = null)
        {
            Connector.RequestGameContentsReleaseView(viewContentsReleaseDef_, onFinished_);
        }

		/// <summary>コンテンツリリース詳報結果</summary>
		/// <param name="isSuccess_">結果</param>
		/// <returns>なし</returns>
        void OnFinishedRequestContentsStatus( bool isSuccess_ )
        {
            // The success flag is ignored: the notice is shown even after a failed status request,
            // using whatever status is stored. CurrentContentsRelaseDef needs a non-null queue
            // here.
            m_instance.RecursionNotice();
        }

        void RecursionNotice()
        {
            // Reset for each notice, so only the press on the current notice decides whether a
            // scene change follows.
            m_isChangeScene = false;
            Action _overrideBtnAction = null;
            if ( m_overrideBtnAction != null && m_overrideBtnAction.ContainsKey( Connector.CurrentContentsRelaseDef ) )
            {
                _overrideBtnAction = m_overrideBtnAction[Connector.CurrentContentsRelaseDef];
            }
            bool _isReturn = false;
            var _status = Manager.Connector.ResponseGameContentsStatus;
            switch ( Connector.CurrentContentsRelaseDef )
            {
                case 2:
                    // Set only for defs 2, 6 and 7. Example: def 6 with is_open_arena 0 gives
                    // true; a missing status or any other def gives false.
                    _isReturn = _status != null && _status.is_open_multi == 0 ? true : false;
                    break;
                case 6:
                    _isReturn = _status != null && _status.is_open_arena == 0 ? true : false;
                    break;
                case 7:
                    _isReturn = _status != null && _status.is_open_seiha == 0 ? true : false;
                    break;
            }
            UnlockNotice.ShowOpenContentsUnlock( Connector.CurrentContentsRelaseDef, ( isChangeScene_,changeScene_ ) =>
            {
				// Blocks repeated presses while the viewed request is pending; the result handler
				// clears it.
				if (m_isWorking)
				{
					return;
				}
                // With an override action set, a scene-change press returns here without sending
                // the viewed request.
                if ( _overrideBtnAction != null && isChangeScene_ )
                {
                    return;
                }
                m_isChangeScene = isChangeScene_;
                m_toScene = changeScene_;
                Connector.RequestGameContentsReleaseView( Connector.CurrentContentsRelaseDef, OnFinishedRequestContentsReleaseView );
				// Set after the send call, whether or not the send happened.
				m_isWorking = true;
            }, _isReturn, _overrideBtnAction );
        }

		/// <summary>確認済み送信結果</summary>
		/// <param name="isSuccess_">結果</param>
		/// <returns>なし</returns>
        void OnFinishedRequestContentsReleaseView(bool isSuccess_)
        {
			m_isWorking = false;
            // A scene change ends the chain: the queue is not popped and m_onFinishedNotice is not
            // called.
            if ( m_isChangeScene )
            {
                SceneManager.ReturnToScene(m_toScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                return;
            }
            // Example: queue [2, 7]. After 2 is viewed it becomes [7] and the next notice shows.
            // After 7 it becomes null, so the finish callback runs once and is cleared.
            Connector.RenewContentsReleaseDefList();
            if ( IsNotice )
            {
                RecursionNotice();
            }
            else
            {
                if ( m_onFinishedNotice != null )
                    m_onFinishedNotice();
                m_onFinishedNotice = null;
            }
        }
		#region データ
		private static Manager				m_instance;						// インスタンスへの参照
		
		private Connect						m_connector;					// 接続クラスのインスタンス
		private Action						m_onFinishedNotice;				// 通知終了時に呼ばれるコールバック
        private Dictionary<int, Action>     m_overrideBtnAction;    	    // 各ボタンのActionをオーバーライドする
        private bool                        m_isChangeScene;		        // 遷移が必要か
        private SceneManager.SceneList      m_toScene;		        	    // 遷移先
		/// <summary>
		/// Guards against sending the viewed request twice while one is pending.
		/// </summary>
		private bool						m_isWorking;					//　コンテンツリリース実行中ならリクエスト二重送信防止
		#endregion
	}
}
