/*
 * Defeat-event menu panel. It hides every enemy button on Awake, then in Start builds the top and
 * bottom menu bars with closeAction and slides the window in. SetData treats the event as ended
 * when DefeatEventData has no Entry, and fills each enemy button at its pos_id slot. On destroy it
 * closes the detail dialog and removes the defeat menu scene if that scene exists.
 */
using System;
using UnityEngine;
using Heaven;


public class DefeatMenuView : ObjectGroupTransformerBaseView
{
	
	/// <summary>
	/// 戻るボタン
	/// </summary>
	public Action closeAction = null;
	
	/// <summary>
	/// ボタン
	/// </summary>
	public DefeatEnemyButton[] buttons;


	/// <summary>
	/// ミッションボタン
	/// </summary>
	public UIEventListener reward_btn;
	
	/// <summary>
	/// インフォメーションボタン
	/// </summary>
	public UIEventListener information_btn;

	
	
	[SerializeField] UILabel reward_txt;		//ミッションテキスト（変更作業用）
	
	[SerializeField] Transform topMenuParent;	//画面上部メニューの生成位置
	[SerializeField] Transform bottomMenuParent;//画面下部メニューの生成位置
	



	/// <summary>
	/// 起動
	/// </summary>
	void Awake()
	{
		reward_txt.text = Localization.Get("DEFEAT_BUTTON_REWARD");
		
		
		foreach( DefeatEnemyButton btn in buttons )
			btn.Hide();
	}
	
	
	/// <summary>
	/// 開始後
	/// </summary>
	void Start()
	{
		// closeAction is read here, so it must be assigned before Start runs; DefeatMenuMain sets
		// it right after instantiating the panel.
		MenuBarManager.CreateMenuBar( topMenuParent, bottomMenuParent, Localization.Get("DEFEAT_MENU_TITLE"),		//画面上部
			Localization.Get("TOP_BAR_SUB_MESSAGE_DEFEAT_MENU"), closeAction, null, MenuBarManager.FooterMenuType.FOOTER_MENU_COMMON	);	//画面下部

		MoveWindowIn( true, null );
	}
	
	/// <summary>
	/// データセット
	/// </summary>
	public void SetData( SSvGekitaiEvent ev, SSvGekitaiEventDetail[] detail, Action<UnityEngine.GameObject> onClick )
	{
		//終了状態判別
		bool isEventEnd = true;
		SSvGekitaiEventDetail selfInfo = DefeatEventData.Instance.Entry;

		if( selfInfo != null ) {
			isEventEnd = false;
		}

		// While the event runs this stays -1, so a detail is flagged only if its bonus count
		// equals -1.
		int maxbonusStock = -1;

		//終了後の各詳細にボーナスが付与された状態なら、ボーナスが多く付与されてる最大値を取る
		if( isEventEnd ) {

			// After the event the maximum starts at 1, so a bonus count of 0 is never flagged. For
			// example, counts 3, 5, 5 on cut gauges give 5, and both 5s are flagged because ties
			// are allowed.
			maxbonusStock = 1;

			foreach( SSvGekitaiEventDetail de in detail ) {
				if( de.detail_base.pos_id >= buttons.Length ) continue;	//対象が存在しないならスキップ

				if( de.detail_user.gauge_now <= 0 ) continue;				//ユーザーがゲージを削ってない場合はスキップ

				if( de.detail_user.bonus_unit_num > maxbonusStock ) {		//一番多いボーナスが報酬ストック数になる
					maxbonusStock = de.detail_user.bonus_unit_num;
				}
			}
		}

		foreach( SSvGekitaiEventDetail de in detail )
		{
			// A pos_id at or beyond the button array has no slot and is ignored, as in the loop
			// above.
			if( de.detail_base.pos_id >= buttons.Length ) continue;	//対象が存在しないならスキップ

			//終了後の各詳細にボーナスを付与しているのは、報酬ストック数が多いプレイヤー
			//ストック数が同数の場合は、複数の詳細に付与されている状態になる
			bool hasMaxbonusStock = maxbonusStock == de.detail_user.bonus_unit_num;

			buttons[de.detail_base.pos_id].SetData( de, isEventEnd, hasMaxbonusStock, onClick );
		}
	}



	/// <summary>
	/// 破棄
	/// </summary>
	protected override void _Destroy()
	{
		DefeatDetailDialog.Close();
		if( SceneManager.IsExistScene(SceneManager.SceneList.DefeatMenu) ) {
			SceneManager.RemoveScene( SceneManager.SceneList.DefeatMenu );
		}
	}

}
