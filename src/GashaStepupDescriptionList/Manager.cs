/*
 * Opens a single step-up details panel whose scroll list has one row per step plus a warning row
 * and a note row. Setup creates the panel and keeps its Manager in a static field. IsOpen reports
 * that field, and it blocks a second Setup until Clear resets it. Start hooks Window.Instance's
 * close so that closing the dialog runs Clear.
 */
using UnityEngine;

/// <summary>
/// ステップアップ詳細画面.
/// ガシャメニュー内スタンプカード情報ボタンから開く奴.
/// </summary>
namespace GashaStepupDescriptionList
{
	public class Manager : MonoBehaviour
	{
		//! パネルパス名
		private const string path = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_stepup_lineup_window.prefab";
		//! パネルグループID
		private const string group = "StepupDescription";
		//! パネルレイヤー名
		private const string layer = "ui_object";

		//! Instanceのキャッシュ.
		private static Manager m_instance = null;

		//! リクエスト情報で生成されたスクロールパネル.
		[SerializeField]
		private NGUIScrollPanel m_scrollPanel;

		//! 詳細情報
		private SSvGachaStepupInfo m_info;

		/// <summary>
		/// OpenされているかのIsに用意してある.
		/// </summary>
		public static bool IsOpen
		{
			get
			{
				return m_instance != null ? true : false;
			}
		}

		// 始動処理.
		private void Start()
		{
			// パネルが簡易版なのでパネル内ボタン群はウィンドウのClosedDelegateのほうで更新される.
			// 更新が必要なのはTweenPlayだけなので、パネル内で呼ぶ.
			// フリーダイアログのウィンドウの挙動が普通のよりやや特殊なためWindowBaseのClosedで更新を入れると処理が起きなかった.
			Window.Instance.ClosedDelegate = OnFinishedClose;
		}
		
		/// <summary>
		/// ウィンドウを開く.
		/// </summary>
		/// <param name="descriptionInfo_"></param>
		public static void Setup( SSvGachaStepupInfo descriptionInfo_ )
		{
			if( descriptionInfo_ == null )
			{
				return;
			}

			// A call made while a panel exists is ignored, even when it carries new info.
			if( m_instance != null )
			{
				return;
			}
			GameObject win = UIManager.InstantiatePanel( path, group );
			win.name = win.name;
			// Puts the panel and all its children on the ui_object layer.
			win.SetLayerRecrusively( LayerMask.NameToLayer( layer ) );
			m_instance = win.GetComponent<Manager>();
			m_instance.m_info = descriptionInfo_;
			m_instance.CreateList();
		}
		
		/// <summary>
		/// 情報を破棄して、ウィンドウを閉じる.
		/// </summary>
		public static void Clear()
		{
			if( m_instance == null )
			{
				return;
			}

			UIManager.ClearGroup( group );
			
			// Nulled after the group is cleared so the next Setup can open a new panel.
			m_instance = null;

			Window.Clear();
		}

		private void OnFinishedClose( WindowBase base_ )
		{
			Clear();
		}

		/// <summary>
		/// コンテナの入れ替え.
		/// </summary>
		/// <param name="prevIdx_">前回のインデックス</param>
		/// <param name="nextIdx_">次のインデックス</param>
		/// <param name="go_">セットしていくゲームオブジェクト</param>
		private void ReplaceContainerDelegate( int prevIdx_, int nextIdx_, GameObject go_ )
		{
			ViewContainer view = go_.GetComponent<ViewContainer>();
			if( view != null )
			{
				// Row mapping, e.g. with 3 steps rows 0 to 2 show steps, row 3 the warning and row
				// 4 the note.
				if( nextIdx_ < m_info.step_info.Length )
				{
					view.Setting( nextIdx_, m_info.step_info[ nextIdx_ ] );
				}
				else if( nextIdx_ == m_info.step_info.Length )
				{
					view.SettingWarning();
				}
				else
				{
					view.SettingMessage( m_info.note );
				}
			}
		}

		/// <summary>
		/// 詳細情報のリストを作成する.
		/// </summary>
		private void CreateList()
		{
			// 生成時の挿し込み.
			m_instance.m_scrollPanel.ReplaceDelegate = m_instance.ReplaceContainerDelegate;
			// メニュー数の設定.
			m_instance.m_scrollPanel.StartLoad( m_info.step_info.Length + 2 );	// ワーニングとメモ分を足す.
		}
	}
}
