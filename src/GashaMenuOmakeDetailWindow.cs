/*
 * Builds the text for up to two bonus tabs from one gacha entry and shows it in a scrolling label
 * once the window's opening animation ends. InitWindow fills the contents list and the tab
 * captions right away. It then hands a setup delegate to the ExecOnWindowAnimEnd coroutine, which
 * waits for m_win_anim before wiring the tabs and selecting currentTab. Tab N always shows
 * contents[N], so the order in which InitText adds entries decides which tab shows which text.
 * OnDestroy runs the stored cancel callback at most once, unless ClearCancelAction removed it
 * first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// おまけ詳細コントロール
/// </summary>
public class GashaMenuOmakeDetailWindow : SimpleOKWindow
{
	/// <summary>
	/// ウインドウアニメーション
	/// </summary>
	[SerializeField]
	private UnityEngine.Animation m_win_anim;

	/// <summary>
	/// スクロールビューコンポーネント
	/// </summary>
	[SerializeField]
	private UIScrollView m_scroll;

	/// <summary>
	/// 文言ラベル
	/// </summary>
	[SerializeField]
	private UILabel m_label;

	/// <summary>
	/// InitWindow, InitText and SetupTab index elements 0 and 1 of both arrays directly, so each
	/// array needs at least two entries.
	/// </summary>
	[SerializeField]
	private UIToggle[] tabToggle; // タブ、最大2つまで

	[SerializeField]
	private UILabel[] tabLabel; // タブのラベル

	/// <summary>
	/// ボタン押下時のデリゲート
	/// </summary>
	System.Action m_on_window_cancel;

	/// <summary>
	/// アニメーション終了時のデリゲート
	/// </summary>
	System.Action on_anim_finish;

	/// <summary>
	/// 現在のタブ
	/// </summary>
	private int currentTab;

	/// <summary>
	/// 本文
	/// </summary>
	private System.Collections.Generic.List<string> contents = new System.Collections.Generic.List<string>();

	/// <summary>
	/// ウィンドウ初期化
	/// </summary>
	/// <param name="gacha">設定情報</param>
	/// <param name="on_window_cancel">キャンセル</param>
	public void InitWindow( SSvGachaList gacha, System.Action on_window_cancel )
	{
		// InitText runs before the animation wait so that contents and the tab captions are ready
		// when the delegate below reads contents.Count.
		InitText( gacha );
		on_anim_finish = delegate()
		{
			// The cancel callback is stored only after the animation finishes, so destroying the
			// window before then does not call it.
			m_on_window_cancel = on_window_cancel;
			// タブ設定.
			SetupTab();
			// A tab is shown only when contents has an entry for it: with one entry tab 0 stays
			// and tab 1 is hidden, and with none both are hidden.
			for( int i = 0 ; i < 2 ; ++i )
			{
				// タブ数に合わせて表示非表示.
				tabToggle[i].GetComponent<NGUIWidgetSwitch>().SetActive( i < contents.Count, false );
				tabToggle[i].value = currentTab == i;
			}

			// 中身が1つしかない場合.
			if( contents.Count == 1 )
			{
				tabToggle[1].gameObject.SetActive( false );
			}

			// Drops the field's reference to this delegate; the coroutine already holds it as its
			// argument.
			on_anim_finish = null;
		};
		// Passes the delegate as read at this point; the coroutine runs it after the wait.
		StartCoroutine("ExecOnWindowAnimEnd", on_anim_finish);
	}

	/// <summary>
	/// 破棄処理
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The callback is nulled right after its call so it fires at most once; ClearCancelAction
		// lets the owner suppress it before destruction.
		if(m_on_window_cancel != null)
		{
			m_on_window_cancel();
			m_on_window_cancel = null;
		}
	}

	/// <summary>
	/// キャンセル時のデリゲートを削除
	/// </summary>
	public void ClearCancelAction()
	{
		m_on_window_cancel = null;
	}

	/// <summary>
	/// 本文作成
	/// </summary>
	/// <param name="gacha">ガシャ設定情報</param>
	private void InitText( SSvGachaList gacha )
	{
		string strLine = Localization.Get( "GASHA_OMAKE_DETAIL_LINE" );
		string strName = Localization.Get( "GASHA_OMAKE_DETAIL_PACK_NAME" );
		string strProbability = Localization.Get( "GASHA_OMAKE_DETAIL_PACK_PROBABILITY" );
		string strPrize = Localization.Get( "GASHA_OMAKE_DETAIL_PACK_PRIZE" );
		// A "<br>" in an item name splits it into several prize lines that share one count, e.g.
		// "A<br>B" with num 2 gives lines for A and B, each with 2; empty pieces are dropped.
		string[] brs = { "<br>" };
		// おまけの種類数×2タブ
		for( int i = 0 ; i < 2 ; ++i )
		{
			// Tab captions take card_num and an integer quotient, e.g. card_num 10 and omake_cnt
			// 25 format as 10 and 2.
			string msg = null;

			// Pass 0 builds the guaranteed text from omake_list_cnt and pass 1 the probability
			// text from omake_list_rate. A pass with an empty list adds nothing, so pass 1 writes
			// its caption to tabLabel[contents.Count]: tab 0 if pass 0 was skipped, tab 1
			// otherwise.
			if( i == 0 )
			{
				// 内容表示がないパターン.
				if( gacha.omake_list_cnt.Length == 0 )
				{
					continue;
				}

				// おまけ確定タブ.
				tabLabel[i].text = string.Format( Localization.Get( "GASHA_OMAKE_DETAIL_TAB_CONFIRMED" ), gacha.card_num, ( gacha.omake_cnt / gacha.card_num ) );

				// 表示用の文章.
				msg = gacha.omake_cnt_desc;

				// なかったらデフォルトの記述.
				if( string.IsNullOrEmpty( msg ) )
				{
					// A null or empty server description falls back to text assembled from the
					// limit and the shape of the list.
					msg = string.Empty;

					if( gacha.omake_limit > 0 )
					{
						msg += string.Format( Localization.Get( "GASHA_OMAKE_DETAIL_MSG_LIMIT" ), gacha.omake_limit ) + "\n";
					}
					// The extra note and the percentage line appear only for more than one group,
					// and the percentage line only when the first group has a rate.
					if( gacha.omake_list_cnt.Length > 1 )
					{
						// 複数リストなら下記も表示
						msg += Localization.Get( "GASHA_OMAKE_DETAIL_MSG_DEFAULT" ) + "\n";
						if( !string.IsNullOrEmpty( gacha.omake_list_cnt[0].rate ) )
						{
							msg += Localization.Get( "GASHA_OMAKE_DETAIL_MSG_PERCENTAGE" );
						}
					}
				}
			}
			else
			{
				// 内容表示がないパターン.
				if( gacha.omake_list_rate.Length == 0 )
				{
					continue;
				}

				// おまけ確率タブ.
				tabLabel[contents.Count].text = string.Format( Localization.Get( "GASHA_OMAKE_DETAIL_TAB_PROBABILITY" ), gacha.card_num, ( gacha.omake_rate_cnt / gacha.card_num ) );
			
				// 表示用の文章.
				msg = gacha.omake_rate_desc;

				// なかったらデフォルトの記述.
				if( string.IsNullOrEmpty( msg ) )
				{
					msg = string.Empty;

					if( gacha.omake_limit > 0 )
					{
						msg += string.Format( Localization.Get( "GASHA_OMAKE_DETAIL_MSG_LIMIT" ), gacha.omake_limit ) + "\n";
					}
					msg += string.Format( Localization.Get( "GASHA_OMAKE_DETAIL_MSG_PROBABILITY" ), gacha.omake_rate );
					// Here the percentage line also needs more than one group with a rate on the
					// first, and it is put on a new line after the probability text.
					if( gacha.omake_list_rate.Length > 1 && !string.IsNullOrEmpty( gacha.omake_list_rate[0].rate ) )
					{
						msg += "\n" + Localization.Get( "GASHA_OMAKE_DETAIL_MSG_PERCENTAGE" );
					}
				}
			}

			// Both passes share this listing: each group gets a separator, its 1-based number, its
			// rate if any, a blank line, and then one line per prize name.
			SSvOmakeGroup[] omakeList = i == 0 ? gacha.omake_list_cnt : gacha.omake_list_rate;

			int index = 1;
			foreach( SSvOmakeGroup info in omakeList )
			{
				msg += strLine;
				msg += string.Format( strName, index );
				msg += string.IsNullOrEmpty( info.rate ) ? string.Empty : string.Format( strProbability, info.rate );
				msg += "\n\n";
				foreach( SSvOmakeList item in info.prize )
				{
					string[] itemNames = item.name.Split( brs, System.StringSplitOptions.RemoveEmptyEntries );
					foreach( string itemName in itemNames )
					{
						msg += string.Format( strPrize, itemName, item.num );
					}
				}
				++index;
			}
			// Added even when msg comes only from defaults; its position in the list is the tab
			// index that SwitchTab uses.
			contents.Add( msg );
		}
	}

	/// <summary>
	/// タブ設定.
	/// </summary>
	private void SetupTab()
	{
		UIToggle tab0 = tabToggle[0];
		// Each handler acts only when its toggle turns on, so the toggle that turns off does not
		// reload the text.
		EventDelegate.Add( tab0.onChange, delegate()
		{
			if( tab0.value )
			{
				SwitchTab( 0 );
			}
		} );

		UIToggle tab1 = tabToggle[1];
		EventDelegate.Add( tab1.onChange, delegate()
		{
			if( tab1.value )
			{
				SwitchTab( 1 );
			}
		} );
	}

	/// <summary>
	/// タブ切り替え.
	/// </summary>
	/// <param name="tabType">タブの番号.</param>
	private void SwitchTab( int tabType )
	{
		// The label gets text prebuilt by InitText, and the scroll view returns to its start so a
		// long earlier text does not leave the view scrolled down.
		currentTab = tabType;
		m_label.text = contents[tabType];

		m_scroll.ResetPosition();
	}

	/// <summary>
	/// ウインドウアニメーション終了待ち
	/// </summary>
	/// <param name="function">待った後で呼ぶ処理</param>
	private IEnumerator ExecOnWindowAnimEnd(System.Action function)
	{
		// With no animation assigned there is no wait, and function runs within the StartCoroutine
		// call itself.
		if( m_win_anim != null )
		{
			// Checks once per frame until the animation stops playing.
			while( m_win_anim.isPlaying )
				yield return null;
		}

		if(function != null)
			function();
		//! 再生アニメーションが終わっても閉じられない問題を解決するため、
		//! Mimerio側で追加した方法で永久閉じ無効を解除するアダプタを作成
		isClosePermission = true;
		yield break;
	}
}
