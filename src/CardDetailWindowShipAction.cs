/*
 * Builds and fills a window that shows a captain's finisher action in either a normal or a PVP
 * variant. CreateWindow instantiates the prefab inside a UI group and sets the window's closed
 * delegate so that closing clears that group. NormalOpen or PVPOpen first hides the entries of
 * both lists, then activates each non-null entry of the chosen list and fills it from the
 * captain's f_skl_id. The window opens only if at least one entry was activated; otherwise it is
 * closed at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 船長カード：必殺アクション用シングルトンウィンドウ
/// </summary>
public class CardDetailWindowShipAction
		: SingletonBase<CardDetailWindowShipAction>
{
	/// <summary>
	/// UI group that the prefab is created in, so Close can remove the whole window with one
	/// ClearGroup call.
	/// </summary>
	private const string Group = "shipaction_window";

	[SerializeField] WindowBase				winBase;
	[SerializeField] List<CardDetailShipAction>	normalList;
	[SerializeField] List<CardDetailShipAction>	pvpList;

	/// <summary>
	/// ウィンドウ丸ごと閉じたときの処理
	/// </summary>
	private static void OnClickClose( WindowBase win )
	{
		// Static handler, so it acts on whichever instance the singleton currently holds.
		if( CardDetailWindowShipAction.Instance != null ){
			CardDetailWindowShipAction.Instance.Close();
		}
	}

	/// <summary>
	/// ウィンドウ丸ごと閉じる
	/// </summary>
	private void Close()
	{
		UIManager.ClearGroup( Group );
	}

	#region Public

	public static CardDetailWindowShipAction CreateWindow()
	{
		UIManager.BeginGroup( Group );
		CardDetailWindowShipAction window = 
				UIManager.InstantiatePanel( 
					"Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_window_card_detail_shipaction.prefab",
					string.Empty
				).GetComponent<CardDetailWindowShipAction>();
		UIManager.EndGroup();

		// Set after instantiation so that a close through winBase also clears the UI group.
		window.winBase.ClosedDelegate = CardDetailWindowShipAction.OnClickClose;
		return window;
	}

	/// <summary>
	/// 通常用オープン
	/// </summary>
	public void NormalOpen( SSvCaptainBaseData captain )
	{
		this.OpenWindiow( captain, this.normalList, 
			( target, cap ) => target.SetNormal( cap.f_skl_id ) );
	}

	/// <summary>
	/// PVP用オープン
	/// </summary>
	public void PVPOpen( SSvCaptainBaseData captain )
	{
		this.OpenWindiow( captain, this.pvpList,
			( target, cap ) => target.SetPVP( cap.f_skl_id ) );
	}

	#endregion Public

	/// <summary>
	/// 通常用、PVP用オープン共通処理
	/// </summary>
	private void OpenWindiow( 
		SSvCaptainBaseData captain, List<CardDetailShipAction> targetList,
		Action<CardDetailShipAction, SSvCaptainBaseData> preOpen)
	{
		// 初期化している
		this.Init();

		// リストが存在してない時は即閉じる
		if( targetList == null || 
			targetList.Count < 1 || 
			captain == null )
		{
			this.winBase.Close( SECommonDef.NONE, true );
			return;
		}

		// オープンしていいリスト
		int openObjCount = 0;
		foreach( var target in targetList ){
			if( target == null ){
				continue;
			}
			// 有効化してオープン
			openObjCount++;
			target.gameObject.SetActive( true );
			preOpen( target, captain );
		}

		// オープンしていいものがない場合は閉じる
		if( openObjCount < 1 ){
			this.winBase.Close( SECommonDef.NONE, true );
			return;
		}

		// オープンする
		this.winBase.Open( SECommonDef.NONE, true );
	}

	/// <summary>
	/// 初期化表示
	/// </summary>
	private void Init()
	{
		// Both lists are hidden, so entries from an earlier open in the other mode do not stay
		// visible.
		var objList = new List<List<CardDetailShipAction>>{ this.normalList, this.pvpList };

		foreach( var lists in objList ){
			if( lists == null || lists.Count < 1 ){
				continue;
			}
			foreach( var data in lists ){
				data.gameObject.SetActive( false );
			}
		}
	}
}
