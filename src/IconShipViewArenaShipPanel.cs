/*
 * Fills an arena panel with a captain's level, stats, finisher action, arena captain skill and
 * kill emblem, and slides the panel for the PVP formation view. UpdatePanelnfo first blanks the
 * labels, then looks up the captain base data by bid and stops early if it is missing, so the
 * panel stays blank. The trader-ship overload turns a ship into a captain one level higher and
 * flags the trader case, which controls the level tip and the green skill text. OpenPVPFormation
 * and ClosePVPFormation move objTransformer and store a callback. While the component is enabled,
 * Update runs that callback once, when the transformer reports it has reached its target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
///  アリーナ・船長と出撃駆逐艦選択画面で使われてるやつ
/// </summary>
public class IconShipViewArenaShipPanel : IconTransformBase
{
	#region SerializeField
	[SerializeField] UISprite	actionAttr;		// 必殺アクションの属性
	[SerializeField] UILabel	lv;				// 船長レベル
	[SerializeField] UILabel	lvMax;			// 船長レベル上限
	[SerializeField] UILabel	lvMaxTips;		// トレーダー専用
	[SerializeField] TweenColor	lvMaxTipsAnim;	// トレーダー専用演出
	[SerializeField] UILabel	mp;				// 行動力
	[SerializeField] UILabel	move;			// 移動力
	[SerializeField] UILabel	search;			// 索敵範囲
	[SerializeField] UILabel	captainSkillName;	// 船長スキル
	[SerializeField] UIEventListener	btnDetail;				// 詳細ボタン
	[SerializeField] UILabel	captainSkillDetail;	// 船長スキルの説明

	[SerializeField] UILabel	shipActionName;	// 必殺アクション
	[SerializeField] UILabel	shipActionTurn;	// 必殺アクションのターン数

	[SerializeField] public UILabel		killCount;		// キル数
	[SerializeField] public UITexture	killEmblem;			// キル数紋章

	[SerializeField] UIEventListener	pvpFormationCloseBtn;	// PVP編成閉じるボタン

	[SerializeField] ObjectTransformer	objTransformer;			// 画面分割用移動オブジェクト
	#endregion SerializeFiled

	/// <summary>
	/// A non-null value keeps Update polling, because Update and ClosePVPFormation set enabled from
	/// whether this is null.
	/// </summary>
	private System.Action onPvpFormationClose = null;

	/// <summary>
	/// 起動
	/// </summary>
	private void Awake()
	{
		this.onPvpFormationClose = null;
		if( this.pvpFormationCloseBtn == null ){
			return;
		}
		// The close button stays hidden until InitPVPFormation shows it.
		this.pvpFormationCloseBtn.gameObject.SetActive( false );
		// Passes null, so a callback stored by OpenPVPFormation is kept and runs when the closing
		// slide ends.
		this.pvpFormationCloseBtn.onClick = btn => this.ClosePVPFormation( null );
	}

	private void Update()
	{
		if( this.onPvpFormationClose != null ){
			if( this.objTransformer.IsInTargetPosition( false ) == true ){
				// The field is cleared before the callback runs, so a callback that reopens the
				// formation keeps its own callback and the enabled state it set.
				var onClose = this.onPvpFormationClose;
				this.onPvpFormationClose = null;
				onClose();
				return;
			}
		}
		// With no pending callback the component disables itself and stops polling each frame.
		var isActive = ( this.onPvpFormationClose != null );
		if( isActive != this.enabled ){
			this.enabled = isActive;
		}
	}

	/// <summary>
	/// PVP編成用初期化
	/// </summary>
	public void InitPVPFormation()
	{
		this.pvpFormationCloseBtn.gameObject.SetActive( true );
		this.objTransformer.SetPosToTarget_cb();
	}

	/// <summary>
	/// PVP編成開く
	/// </summary>
	/// <param name="onClose"></param>
	public void OpenPVPFormation( System.Action onClose = null )
	{
		// The component is disabled here, so the stored callback does not run until
		// ClosePVPFormation enables polling again.
		this.onPvpFormationClose = null;
		SeManager.PlaySE( SECommonDef.WINDOW_OPEN, false );
		this.objTransformer.TransformToTarget2_cb( false );
		this.onPvpFormationClose = onClose;
		this.enabled = false;
	}

	/// <summary>
	/// PVP編成閉じる。
	/// </summary>
	/// <param name="onClose"></param>
	public void ClosePVPFormation( System.Action onClose = null )
	{
		SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );
		this.objTransformer.TransformToTarget_cb( false );
		// A null argument keeps the callback stored by OpenPVPFormation instead of overwriting it.
		if( onClose != null ){
			this.onPvpFormationClose = onClose;
		}
		this.enabled = ( this.onPvpFormationClose != null );
	}

	/// <summary>
	/// 出撃駆逐艦編成から適用する
	/// </summary>
	/// <param name="traderShip"></param>
	public void UpdatePanelnfo(SSvTraderShip traderShip)
	{
		var captain = new SSvCaptain();
		captain.bid = traderShip.id;
		captain.lv = traderShip.lv + 1;				// 操舵手に渡すので+1
		// With isTrader true, a ship of lv 9 becomes captain lv 10, which counts as max.
		UpdatePanelnfo( captain, true );
	}

	/// <summary>
	/// 更新系の処理
	/// </summary>
	/// <param name="captain"></param>
	public void UpdatePanelnfo(SSvCaptain captain, bool isTrader = false)
	{
		// 10 is the level cap, the same value shown in the lvMax label.
		bool isMax = ( captain != null && captain.lv >= 10 );

		// Blanking comes first, so the early returns below leave no values from a previous
		// captain.
		InitPanel();

		if( captain == null || captain.bid <= 0 ){
			return;
		}

		// データがない場合は操作しない
		SSvCaptainBaseData captainBase = DataContext.GetCaptainBaseData( captain.bid, false );
		if( captainBase == null )
		{
			return;
		}

		// レベルなどのステータス
		SetLabelText( this.lv, captain.lv.ToString() );
		SetLabelText( this.lvMax, "/" + 10.ToString() );
		// 船長レベル上限は十分か
		SetLevelTips( isMax, isTrader );

		// ステータス
		SetLabelText( this.mp, captainBase.mp_max.ToString() );
		SetLabelText( this.move, captainBase.move_range.ToString() );
		SetLabelText( this.search, captainBase.search_range.ToString() );

		// 必殺アクション
		var hasFinisher = SetShipAction( captainBase );

		// 船長スキル
		SetCaptainSkill( captain, captainBase, isTrader && isMax && captainBase.skl_arena_id2 > 0 );

		// キル数初期設定
		this.SetKillCount( captain.kill );

		// hasFinisher comes from the arena finisher table, but the attribute is read from
		// skill_finisher_captain using the same f_skl_id.
		if( this.actionAttr != null && hasFinisher == true ){			
			string weapon_attr_name = IconUnitViewBriefPanel.GetWeaponAttrName( DataContext.skill_finisher_captain[ captainBase.f_skl_id ].attr );
			// An empty attribute name hides the sprite.
			this.actionAttr.gameObject.SetActive( weapon_attr_name != string.Empty );
			this.actionAttr.spriteName = weapon_attr_name;
		}

		if( this.btnDetail != null ){
			this.btnDetail.gameObject.SetActive( hasFinisher );
			// Replaces any earlier handler and captures this captainBase; it always opens the PVP
			// variant.
			this.btnDetail.onClick = go => {
				CardDetailWindowShipAction.CreateWindow().PVPOpen( captainBase );
			};
		}
	}

	/// <summary>
	/// トレーダー用レベル上限周りの処理
	/// </summary>
	/// <param name="isMax"></param>
	private void SetLevelTips( bool isMax, bool isTrader )
	{
		if( this.lvMaxTips == null ){
			return;
		}
		// The tip is hidden only for a non-trader captain at level 10 or more; traders always see
		// it.
		this.lvMaxTips.gameObject.SetActive( ( ( isMax == false ) || ( isTrader == true ) ) );
		if( ( ( isTrader == true ) && ( isMax == true ) ) &&
			( this.lvMaxTipsAnim != null ) ){
			// For a trader at max, the tip text turns green and its color tween starts, but only
			// if lvMaxTipsAnim is assigned.
			this.lvMaxTips.text = "[00ff00]" + this.lvMaxTips.text;	// 色変える
			this.lvMaxTipsAnim.enabled = true;					// ON
		}
	}

	/// <summary>
	/// キル数・紋章を表示
	/// </summary>
	private void SetKillCount( int killCnt )
	{
		// 紋章番号：0、表示なし
		int emblemNum = 0;

		// ラベルセット
		SetLabelText( this.killCount, killCnt.ToString() );

		if( this.killEmblem == null ){
			return;
		}

		// Checked from the highest threshold down; for example, 320 kills gives emblem 3.
		if( 1000 <= killCnt ){
			emblemNum = 5;
		}
		else if( 500 <= killCnt ){
			emblemNum = 4;
		}
		else if( 300 <= killCnt ){
			emblemNum = 3;
		}
		else if( 100 <= killCnt ){
			emblemNum = 2;
		}
		else if( 50 <= killCnt ){
			emblemNum = 1;
		}else{
			// Below 50 kills no emblem is set, so the texture stays cleared by InitPanel.
			return;
		}

		// セット
		TextureLoader.SetID( 
			this.killEmblem, TextureUtil.Path.KILLER_EMBLEM, 
			emblemNum, null, false );
	}
	
	/// <summary>
	/// 必殺アクション周りの処理
	/// </summary>
	private bool SetShipAction(SSvCaptainBaseData captainBase)
	{
		var finId = captainBase.f_skl_id;
		// The finisher counts as present only if its id is in the arena table; otherwise the turn
		// label is hidden and the name keeps the "none" text from InitPanel.
		bool enable = DataContext.skill_finisher_captain_arena.ContainsKey( finId );

		if( this.shipActionTurn != null ){
			this.shipActionTurn.gameObject.SetActive( enable );
		}
		if( enable == false ){
			return false;
		}

		var finInfo = DataContext.skill_finisher_captain_arena[ finId ];
		SetLabelText( this.shipActionName, finInfo.name );
		SetLabelText( this.shipActionTurn, finInfo.turn.ToString() );
		return true;
	}

	/// <summary>
	/// アリーナ船長スキルの取得と設定
	/// </summary>
	private void SetCaptainSkill(SSvCaptain captain, SSvCaptainBaseData captainBase, bool setSpColor)
	{
		int skillCaptainId = DataContext.GetSkillCaptainArenaId( captain.lv, captainBase );
		string skillColorString = setSpColor ? "[00ff00]" : string.Empty;

		// An id below 1 means no arena skill, so both skill labels stay blank.
		if( skillCaptainId < 1 ){
			return;
		}

		SSvSkillCaptainArenaBaseData skillInfo = null;
		var skillDetailsList = new List<string>();
		var skillCaptainArenaBaseList = DataContext.GetSkillCaptainArenaBaseDataList( skillCaptainId );
		// Each entry adds one detail line, and the name is taken from the last entry; for example,
		// details a and b are shown as "a<BR>b".
		foreach( var skillCaptainCell in skillCaptainArenaBaseList )
		{
			skillDetailsList.Add( skillCaptainCell.detail );
			skillInfo = skillCaptainCell;
		}

		if( skillInfo == null ){
			return;
		}

		SetLabelText( this.captainSkillName, skillColorString + skillInfo.name );
		SetLabelText( this.captainSkillDetail, skillColorString + string.Join( "<BR>", skillDetailsList.ToArray() ) );
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void InitPanel()
	{
		SetLabelText( this.lv ); 
		SetLabelText( this.lvMax ); 
		SetLabelText( this.mp );
		SetLabelText( this.move );
		SetLabelText( this.search );
		SetLabelText( this.captainSkillName );
		SetLabelText( this.captainSkillDetail );
		// Unlike the other labels, the action name defaults to the localized "none" text rather
		// than an empty string.
		SetLabelText( this.shipActionName, Localization.Get( "CARD_DETAIL_SHIP_ACTION_NONE" ) ); 
		SetLabelText( this.killCount ); 
		SetLabelText( this.shipActionTurn );

		if( this.killEmblem != null ){
			this.killEmblem.mainTexture = null;
		}
		if( this.actionAttr != null ){
			this.actionAttr.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// 文字列設定時の判定を省く
	/// </summary>
	private void SetLabelText(UILabel label, string text = "")
	{
		// Skips serialized labels that are not assigned.
		if( label == null ){
			return;
		}
		label.text = text;
	}
}
