/*
 * Runs a single-instance panel for one pilot chip's skill tree, reached only through the static
 * Setup and Clear. Setup creates the panel, stores the pilot, the unit and the callbacks, and asks
 * the server for the skill list. When that reply arrives, InitDisp draws the screen and the window
 * opens. The designate and rank-up buttons lead through confirm panels, server requests, panel
 * animations and coroutines that wait for each Animation to finish, then redraw with InitDisp; the
 * guard mask and window.Locked block input meanwhile. Closing the window sends the equipped skill
 * ids, hands the results to the close callback, then clears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PilotDesignated.Common;
using PilotDesignated.TACTree.TreeView;
using PilotDesignated.AbilityDetail;

namespace PilotDesignated.TACTree
{
	/// <summary>
	/// PPツリーマネージャー
	/// </summary>
	public class Manager : MonoBehaviour
	{
		#region Unity引継ぎ項目

		/// <summary>
		/// ウィンドウ
		/// </summary>
		[SerializeField]
		private WindowBase m_window = null;

		/// <summary>
		/// 指定表示対象パイロットユニット
		/// </summary>
		[SerializeField]
		private DispTgtPilotUnit m_dispTgtPilotUnit = null;

		/// <summary>
		/// 指定ボタン
		/// </summary>
		[SerializeField]
		private UIEventListener m_btnDesignated = null;

		/// <summary>
		/// 指定ボタンアイコン
		/// </summary>
		[SerializeField]
		private UISprite m_sprDesignatedIcon = null;

		/// <summary>
		/// 指定ボタンテキスト
		/// </summary>
		[SerializeField]
		private UISprite m_sprDesignatedTxt = null;

		/// <summary>
		/// 指定ボタンバッジ
		/// </summary>
		[SerializeField]
		private NotificationContext.BadgeInfo m_badgeDesignated = null;

		/// <summary>
		/// 現在PPランク
		/// </summary>
		[SerializeField]
		private UILabel m_nowPPRank = null;

		/// <summary>
		/// 次PPランク
		/// </summary>
		[SerializeField]
		private UILabel m_nextPPRank = null;

		/// <summary>
		/// ランクアップ親(ランクアップ条件ボタン親)
		/// </summary>
		[SerializeField]
		private GameObject m_parentRankNext = null;

		/// <summary>
		/// ランクアップ親(最大ランク済み表示ゲームオブジェクト親)
		/// </summary>
		[SerializeField]
		private GameObject m_parentRankMax = null;

		/// <summary>
		/// ランクアップアニメーション
		/// </summary>
		[SerializeField]
		private Animation m_animPPRankup = null;

		/// <summary>
		/// 指定アニメーション
		/// </summary>
		[SerializeField]
		private Animation m_animDesignated = null;

		/// <summary>
		/// アニメーション再生中の操作ブロック用マスクオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject m_guardMask = null;

		/// <summary>
		/// 装備中パイロットアビリティスロットFormation上段用
		/// </summary>
		[SerializeField]
		private DispPAbilitySlot m_dispEquipPAbilitySlot = null;

		/// <summary>
		/// 装備画面描画マネージャー
		/// </summary>
		[SerializeField]
		private PilotDesignated.TACTree.TreeView.Manager m_treeViewMngr = null;

		/// <summary>
		/// Buttons are matched to ranks by position in InitDisp: the button at index 0 stands for
		/// rank 1, index 1 for rank 2, and so on.
		/// </summary>
		[SerializeField]
		private UIEventListener[] m_customSkinBtns = null;

		#endregion　Unity引継ぎ項目


		#region Instance関連
		/// <summary>
		/// インスタンスあるか
		/// </summary>
		public static bool IsOpen
		{
			// True from Setup until Clear nulls the instance, so it tells whether the panel is on
			// screen.
			get{ return m_instance != null ? true : false;}
		}

		/// <summary>
		/// インスタンス
		/// </summary>
		private static Manager m_instance = null;
		#endregion	Instance関連


		#region 定数
		/// <summary>
		/// PP装備画面prefab(Formationから読み込むのでここのパスはゲーム中では読みません)
		/// </summary>
		private const string path = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_TACtree.prefab";
		/// <summary>
		/// Setup creates the panel under this group name and Clear removes it by the same name, so
		/// both must use this constant.
		/// </summary>
		private const string group = "PilotDesignatedTACTree";
		private const string layer = "ui_object";
		#endregion	定数


		#region メンバ変数

		/// <summary>
		/// 通信クラス
		/// </summary>
		private Connect m_connect = new Connect();

		/// <summary>
		/// パイロットデータ
		/// </summary>
		private SSvInventoryPilotChip m_pilotData = null;

		/// <summary>
		/// パイロットマスターデータ
		/// </summary>
		private SSvPilotChipBaseData m_pilotBase = null;

		/// <summary>
		/// 対象ユニット
		/// </summary>
		private SSvCard m_equippingUnit = null;

		/// <summary>
		/// クローズ時終了処理(通信で変更されたものを投げ返す)
		/// </summary>
		private Action<SSvInventoryPilotChip, SSvCard, SSvPilotChipDisp2> m_onCloseAction = null;

		/// <summary>
		/// CP消費したか
		/// </summary>
		private bool m_isUseCP = false;

		/// <summary>
		/// CPの場合の割引き適用したか
		/// </summary>
		private bool m_isDiscount = false;

		/// <summary>
		/// まだコンポーネントがないものを検知してアニメする演出システム
		/// </summary>
		private PilotDesignated.PanelAnimation.Manager m_panelAnimManager = new PilotDesignated.PanelAnimation.Manager();

		/// <summary>
		/// Either the caller's shop callback or this class's own OnClickToShop as a fallback; it is
		/// passed on to the rank-up detail panel.
		/// </summary>
		private Action m_onClickToShop = null;

		/// <summary>
		/// Maps a rank (1..N) to its custom skin button; rebuilt on every InitDisp.
		/// </summary>
		private Dictionary<int, UIEventListener> m_rank_btns = new Dictionary<int, UIEventListener>();

		/// <summary>
		/// Latest skin entry unlocked by a rank-up during this session. On a successful close it
		/// sets the returned pilot's disp_type and image, and then it is reset to null.
		/// </summary>
		private SSvPilotChipDisp2 m_pilot_custom_skin_have_rank = null;

		/// <summary>
		/// Entry held in the field above just before the newest match replaced it; gives the
		/// "before" image of the change animation.
		/// </summary>
		private SSvPilotChipDisp2 m_prev_anim_pilot_custom_skin_have_rank = null;

		/// <summary>
		/// Entry for the current rank-up only; HasSpecialSkinOpenData nulls it on every call, so
		/// non-null means this rank-up should play the change animation.
		/// </summary>
		private SSvPilotChipDisp2 m_anim_pilot_custom_skin_have_rank = null;

		#endregion メンバ変数


		/// <summary>
		/// 起動
		/// </summary>
		private void Start ()
		{
		}


		/// <summary>
		/// パネル設定
		/// </summary>
		public static void Setup(SSvInventoryPilotChip pilot_element_data, SSvCard equippingUnit, Action<SSvInventoryPilotChip, SSvCard, SSvPilotChipDisp2> OnCloseAction_ = null, Action OnClickToShop_ = null)
		{
			// A second Setup while the panel is open is ignored, and its arguments are dropped.
			if(m_instance != null)
				return;

			// パネルの読み込み
			GameObject prefab = UIManager.InstantiatePanel(path, group);

			// 名前変更
			prefab.name = prefab.name;

			// デフォルトレイヤー設定
			prefab.SetLayerRecrusively(LayerMask.NameToLayer(layer));

			// インスタンス登録
			m_instance = prefab.GetComponent<Manager>();

			// 必要な情報を保持
			m_instance.m_pilotData = pilot_element_data;
			// Master data looked up by b_id; its skill_table_id later picks the tree pattern in
			// InitDisp.
			m_instance.m_pilotBase = DataContext.GetPilotChipBaseData(m_instance.m_pilotData.b_id);
			m_instance.m_equippingUnit = equippingUnit;
			m_instance.m_onCloseAction = OnCloseAction_;
			if(OnClickToShop_ != null)
			{
				m_instance.m_onClickToShop = OnClickToShop_;
			}
			else
			{
				m_instance.m_onClickToShop = m_instance.OnClickToShop;
			}

			// The window stays hidden until this reply arrives and
			// OnFinishedRequestGamePilotChipSkillList runs.
			m_instance.m_connect.RequestGamePilotChipSkillList(pilot_element_data.u_id, m_instance.OnFinishedRequestGamePilotChipSkillList);
		}


		/// <summary>
		/// 特定条件ボタンを送信しショップ店へ移動する処理
		/// </summary>
		private void OnClickToShop()
		{
			// Both the detail panel and this panel are cleared before the scene changes.
			AbilityDetail.Manager.Clear();
			Clear();
			SceneManager.ReturnToScene(SceneManager.SceneList.Goods,SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
		}


		/// <summary>
		/// 削除
		/// </summary>
		public static void Clear()
		{
			// Nulling the instance makes IsOpen false and lets Setup run again.
			UIManager.ClearGroup(group);
			m_instance = null;

			PilotDesignated.TACTree.Window.Clear();
		}


		/// <summary>
		/// 破棄時
		/// </summary>
		private void OnDestroy()
		{
			//全コルーチン終了
			StopAllCoroutines();
		}


		/// <summary>
		/// パネル終了時
		/// </summary>
		/// <param name="base_">Base.</param>
		private void OnFinishedClose(WindowBase base_)
		{
			// Sends the skill ids currently equipped in the tree view. This is reached both from
			// the window's close and from a failed skill list fetch.
			m_connect.RequestGamePilotChipSetSkill(m_pilotData.u_id, m_treeViewMngr.EquipMngr.GetSkillIdList().ToArray(), OnFinishedRequestGamePilotChipSetSkill);
		}


		/// <summary>
		/// パネル終了時スキル装着通信後
		/// </summary>
		/// <param name="isSuccess_">If set to <c>true</c> is success.</param>
		private void OnFinishedRequestGamePilotChipSetSkill(bool isSuccess_)
		{
			// The close callback runs only on success and only if one was given, but Clear below
			// runs in every case.
			if(isSuccess_ == true && m_onCloseAction != null)
			{
				if(m_pilot_custom_skin_have_rank != null)
				{
					// If a rank-up unlocked a skin entry, the returned pilot takes disp_type 2 and
					// that entry's image before being handed back.
					m_pilotData.disp_type = 2;
					m_pilotData.image = m_pilot_custom_skin_have_rank.image;
				}
				m_onCloseAction(m_pilotData, m_equippingUnit, m_pilot_custom_skin_have_rank);
				m_pilot_custom_skin_have_rank = null;
			}

			Clear();
		}


		/// <summary>
		/// パネルスキル情報取得終了時
		/// </summary>
		private void OnFinishedRequestGamePilotChipSkillList(bool isSuccess_)
		{
			// 失敗した場合何もしない
			if(isSuccess_ == false)
			{
				// On a failed fetch the window is never opened. The close path is taken at once:
				// it still sends the set-skill request and then clears the panel.
				OnFinishedClose( m_window );
				return;
			}

			OnFinishedAllRequest();
		}


		/// <summary>
		/// 呼び出し全送信終了時
		/// </summary>
		private void OnFinishedAllRequest()
		{
			// Content is drawn and both delegates are set before Open, so the opened and closed
			// callbacks are in place when the window fires them.
			InitDisp();

			// パネルをセットし開く
			m_window.gameObject.SetActive(true);
			m_window.ClosedDelegate = OnFinishedClose;
			m_window.OpenedDelegate = OnFinishedOpen;
			m_window.Open(SECommonDef.NONE);
		}


		private void OnFinishedOpen(WindowBase window_)
		{
			// 来歴：チュートリアル用
			Tutorial.TutorialSealedManager.OpenTACTree();
		}

		
		/// <summary>
		/// 画面描画初期化
		/// </summary>
		private void InitDisp()
		{
			// 指定具合画面
			m_dispTgtPilotUnit.InitDisp(m_pilotData, m_equippingUnit);

			// ランクアップ値の初期化
			if(m_pilotData.rank >= 5)
			{
				// Rank 5 or more counts as max and shows the max parent. Otherwise, for example,
				// rank 3 shows "3" and "4".
				m_parentRankNext.SetActive(false);
				m_parentRankMax.SetActive(true);
			}
			else
			{
				m_parentRankNext.SetActive(true);
				m_parentRankMax.SetActive(false);
				m_nowPPRank.text = m_pilotData.rank.ToString();
				m_nextPPRank.text = (m_pilotData.rank + 1).ToString();
			}

			// 指定ボタンの初期化
			if(m_equippingUnit == null)
			{
				// 無効に
				m_btnDesignated.transform.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);

				// 指定ボタンのバッヂを消す
				NotificationContext.SetBadgeTxt(m_badgeDesignated, string.Empty);

				// personalize_idがある場合は初期のPPスキルが付いており必要最低ランクもあるためボタンを有効にする
				if (m_pilotData.personalize_id != 0){
					// With no unit, the button stays disabled. A non-zero personalize_id shows
					// rank and rank+1 with rank-up sprites; otherwise both labels read "0".
					m_nowPPRank.text = m_pilotData.rank.ToString();
					m_nextPPRank.text = (m_pilotData.rank + 1).ToString();
					m_sprDesignatedIcon.spriteName = "pp_btn_icon_rankup";
					m_sprDesignatedTxt.spriteName = "pp_btn_txt_rankup";
				}else{
					m_nowPPRank.text = "0";
					m_nextPPRank.text = "0";
				}

			}
			else if(m_pilotData.rank == 0)
			{
				// Rank 0 with a unit: IsDesignated on the unit's bid decides whether the designate
				// button is wired. Inside this branch the unit is non-null, so the badge is always
				// "!".
				if(true == DataUtil.IsDesignated(m_equippingUnit.bid))
				{
					// personalize_idと装備しているパイロット名が異なる場合は指定ボタンのバッヂつけて有効化
					// 指定ボタンのバッヂを消してから
					NotificationContext.SetBadgeTxt(m_badgeDesignated, (m_equippingUnit != null) ? "!" : string.Empty);
					m_nowPPRank.text = "0";
					m_nextPPRank.text = "1";

					// イベント接続
					m_btnDesignated.onClick = OnClickDesignated;
				}
				else
				{
					// personalize_idに変更されていないのでランクアップ不要
					// 指定ボタンのバッヂを消してから
					NotificationContext.SetBadgeTxt(m_badgeDesignated, string.Empty);
					// 無効に
					m_btnDesignated.transform.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
					m_nowPPRank.text = "0";
					m_nextPPRank.text = "0";
				}
			}
			else
			{
				// ランクアップ消費材料の条件判定
				bool isEnough = DataUtil.IsEnoughNeedItem(DataUtil.GrowthType.PilotRank, m_pilotData.b_id, m_pilotData.rank + 1);
				// 指定ボタンのバッヂを消してから
				NotificationContext.SetBadgeTxt(m_badgeDesignated, (isEnough == true) ? "!" : string.Empty);

				// Rank 1 or more with a unit: the button opens rank-up. The badge shows "!" when
				// the items needed for rank+1 are held; for example, rank 2 checks the cost of
				// rank 3.
				m_btnDesignated.onClick = OnClickPPRankUp;
				m_sprDesignatedIcon.spriteName = "pp_btn_icon_rankup";
				m_sprDesignatedTxt.spriteName = "pp_btn_txt_rankup";
			}

			// Every skin button is hidden first, so only ranks that have an entry in the reply
			// show up.
			foreach(UIEventListener button in m_customSkinBtns)
			{
				button.onClick = null;
				button.gameObject.SetActive(false);
			}

			m_rank_btns.Clear();

			for(int i = 0; i < m_customSkinBtns.Length; i++)
			{
				UIEventListener button = m_customSkinBtns[i];
				// With three buttons the keys are 1, 2 and 3; a reply entry with param 4 finds no
				// key and gets no button.
				m_rank_btns.Add(i + 1, button);
			}

			// Entries whose param has no matching button key are skipped.
			if (m_connect.ResponseGamePilotChipSkillList.disp != null && m_connect.ResponseGamePilotChipSkillList.disp.Length > 0)
			{
				var list = m_connect.ResponseGamePilotChipSkillList.disp;

				foreach (var i in list)
				{
					if (m_rank_btns.ContainsKey(i.param))
					{
						var btn = m_rank_btns[i.param];
						// This uses +=, but handlers are reset above on every InitDisp, so they do
						// not pile up across redraws.
						btn.onClick += (go) =>
						{
							// The lambda captures this iteration's entry, so each button opens the
							// view window for its own entry.
							CustomSkin.TATreeCustomSkinViewWindow.Create(i);	
						};

						btn.gameObject.SetActive(true);
					}
				}
			}
 
			// ツリー描画
			m_treeViewMngr.InitDisp(m_pilotData
				, (PilotDesignated.TACTree.TreeView.Manager.Pattern)m_pilotBase.skill_table_id
				, m_connect.ResponseGamePilotChipSkillList.skill
				, OnEquipChange
			);
		}


		/// <summary>
		/// 指定ボタンを押下した時の処理
		/// </summary>
		private void OnClickDesignated(GameObject tgt_)
		{
			// The mask goes on before the confirm panel; a declined confirm lifts it again in
			// OnFinishedDesignatedDetail.
			m_guardMask.SetActive(true);	// 操作ブロック用マスクオン
			//指定詳細
			PilotDesignated.TACTree.DesignatedDetail.Manager.Setup(m_pilotData, m_equippingUnit, OnFinishedDesignatedDetail);	// 指定確認パネル起動

			// 指定用SE
			SeManager.PlaySE(SECommonDef.RARITY_UPGRADE);
		}


		/// <summary>
		/// 指定確認パネル終了後の処理
		/// </summary>
		private void OnFinishedDesignatedDetail(bool isDesignated_)
		{
			// 指定しない選択肢の場合抜ける
			if(isDesignated_ == false)
			{
				m_guardMask.SetActive(false);	// 操作ブロック用マスク解除
				return;
			}

			// 押していいもの弾いてから本処理へ
			m_window.Locked = true;

			// 指定演出再生
			m_panelAnimManager.Play(PilotDesignated.PanelAnimation.Manager.Type.Designated, null, OnFinishedPanelAnimDesignated);

			// 指定用SE
			SeManager.PlaySE(SECommonDef.COMPOSITION_SUCCESS_GREATER_2);
		}


		/// <summary>
		/// 指定コンポーネントアニメ終了後の処理
		/// </summary>
		private void OnFinishedPanelAnimDesignated()
		{
			// The mask stays on until the coroutine ends, so nothing can be pressed during the
			// animation.
			m_guardMask.SetActive(true);	// 操作ブロック用マスクオン

			// 指定演出コンポーネントがないときの演出
			m_pilotData.rank = 1;
			// Rank becomes 1 and personalize_id becomes the unit's bid, both set locally on the
			// pilot data here.
			m_pilotData.personalize_id = m_equippingUnit.bid;
			m_animDesignated.Play();
			SeManager.PlaySE(SECommonDef.HEAVY_UPGRADE);

			// The coroutine redraws and unlocks only after the animation stops.
			base.StartCoroutine(CoroutineWaitAnimDesignated());
		}


		/// <summary>
		/// コルーチン：指定アニメーション再生待ち
		/// </summary>
		private IEnumerator CoroutineWaitAnimDesignated()
		{
			// Polls once per frame until the animation stops. The redraw then sees rank 1, so
			// InitDisp takes the rank-up branch.
			while(true)
			{
				if(m_animDesignated.isPlaying == false)
				{
					break;
				}
				yield return null;
			}

			// 描画更新
			InitDisp();
			m_guardMask.SetActive(false);	// 操作ブロック用マスク解除
			m_window.Locked = false;
		}


		/// <summary>
		/// ランクアップボタンを押下した時の処理
		/// </summary>
		private void OnClickPPRankUp(GameObject tgt_)
		{
			// Opens the rank-up detail with the reply's skin entries and the shop callback;
			// confirming calls OnFinishedExecution.
			AbilityDetail.Manager.SetupPPRankUp(m_pilotData, m_equippingUnit, m_connect.ResponseGamePilotChipSkillList.disp, OnFinishedExecution,m_onClickToShop);	// 指定パネル起動
		}


		/// <summary>
		/// ランクアップ確認確定時の処理
		/// </summary>
		/// <param name="type_">確定先タイプ(ランクアップ、指定のみ、廃棄)</param>
		/// <param name="none_">0以上のとき選択対象あり(廃棄ならpe_idそれ以外ならps_inventory_id)</param>
		/// <param name="isDiscount_">割引適用をしたかフラグ</param>
		private void OnFinishedExecution(AbilityDetail.Manager.Type type_, int none_, bool isUseCP_, bool isDiscount_)
		{
			// 消費方式を保持
			m_isUseCP = isUseCP_;
			// Kept until the rank-up reply, where they choose whether items (with or without
			// discount) or CP are deducted locally.
			m_isDiscount = isDiscount_;

			// RankUP
			m_connect.RequestGamePilotChipRankUp(m_pilotData.u_id, isUseCP_, OnFinishedRequestGamePilotChipRankUp);
		}


		/// <summary>
		/// ランクアップ通信終了後
		/// </summary>
		/// <param name="isSuccess_">If set to <c>true</c> is success.</param>
		private void OnFinishedRequestGamePilotChipRankUp(bool isSuccess_)
		{
			// 失敗は帰る
			if(isSuccess_ == false){return;}

			// ランク増加
			m_pilotData.rank ++;

			// 現在のランクで取得出来る新規指定スキンを探す
			HasSpecialSkinOpenData(m_pilotData.rank);

			// ブロック処理ON
			m_window.Locked = true;

			// 演出
			PilotDesignated.PanelAnimation.Manager.Param param = new PilotDesignated.PanelAnimation.Manager.Param();
			param.valueList = new int[2];
			// Holds the old and new rank for the animation; a rank-up from 2 to 3 gives {2, 3}.
			param.valueList[0] = m_pilotData.rank -1;
			param.valueList[1] = m_pilotData.rank;

			m_panelAnimManager.Play(PilotDesignated.PanelAnimation.Manager.Type.PPRunkUp, param, OnFinishedPanelAnimPPRankUp);

			// ランクアップ演出SE
			SeManager.PlaySE(SECommonDef.COMPOSITION_SUCCESS_GREATER_2);

			//====================================
			// ランクになった証のローカルデータ代入
			//====================================
			// 通貨減少
			if(m_isUseCP == false)
			{
				// Rank is already incremented, so this deducts the cost of the rank just reached.
				// From 2 to 3 it deducts the rank 3 cost, the same cost InitDisp checked as
				// rank+1.
				DataUtil.ConsumeNeedItemLocalNum(DataUtil.GrowthType.PilotRank, m_pilotData.b_id, m_pilotData.rank, m_isDiscount);	// 次のランクが必要としている個数を減算(実際の値は通信で値が帰ってきてからの代入)
			}
			else
			{
				DataUtil.ConsumeNeedCPLocalNum(DataUtil.GrowthType.PilotRank, m_pilotData.b_id, m_pilotData.rank);	// 次のランクが必要としているCP分を減算(実際の値は通信で値が帰ってきてからの代入)
			}

			// UserInfoの存在するパイロットリストの値を書き換える
			UserInfo.Inst.UpdatePilotChip(m_pilotData);

			// マイページ関連を更新
			if(MyPageController.Instance != null){
				// Other screens are refreshed only if their instances exist.
				MyPageController.Instance.UpdateMyPageGoldDraw();
			}
			if(PvpFormationMain.Instance != null){
				PvpFormationMain.Instance.UpdateIconStatus();
			}

			if(UnitCardListDataModel.Instance != null){
				// Clears a cached parameter for the pilot's unit_uid, since the new rank changes
				// it.
				UnitCardListDataModel.Instance.removeCalcVsBasicParam(m_pilotData.unit_uid);
			}
		}


		/// <summary>
		/// ランクアップ演出終了後の処理
		/// </summary>
		private void OnFinishedPanelAnimPPRankUp()
		{
			m_guardMask.SetActive(true);	// 操作ブロック用マスクオン

			// ランクアップコンポーネントがないときの演出
			m_animPPRankup.transform.Find("null_rankup_anim/txt_rankR2").GetComponent<UILabel>().text = m_pilotData.rank.ToString();
			// The label under this path shows the new rank before the animation plays.
			m_animPPRankup.Play();

			// ランクアップ演出SE
			SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP);

			// Redraw, badge refresh and unlock all wait in this coroutine.
			base.StartCoroutine(CoroutineWaitAnimRankUp());
		}


		/// <summary>
		/// コルーチン：ランクアップアニメーション再生待ち
		/// </summary>
		private IEnumerator CoroutineWaitAnimRankUp()
		{
			while(true)
			{
				if(m_animPPRankup.isPlaying == false)
				{
					break;
				}
				yield return null;
			}

			// Set at once when there is no skin entry; otherwise set by the change panel's finish
			// callback.
			bool anim_end = false;
			//アニメする実体が無い時
			if(m_anim_pilot_custom_skin_have_rank == null)
			{
				anim_end = true;
			}
			else
			{
				
				//暫定顔画像: 実データが有るならそちらを取得、無いならマスターデータから取得
				string image = string.Empty;
				// The "before" image starts as the master image when b_id is positive, and as
				// empty otherwise.
				if(m_pilotData.b_id > 0)
				{
					SSvPilotChipBaseData master_data = DataContext.GetPilotChipBaseData(m_pilotData.b_id, true);
					image = master_data.image;
				}
				
				//暫定画像: ランクアップしているのでアニメする場合は前ランクの暫定画像を取得
				if(m_prev_anim_pilot_custom_skin_have_rank != null && m_anim_pilot_custom_skin_have_rank != m_prev_anim_pilot_custom_skin_have_rank)
				{
					image = m_prev_anim_pilot_custom_skin_have_rank.image;
				}

				//もし別の衣装を装着しているならそちらの衣装の切り替えアニメに
				string pilot_change_m_pilot_img = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin(m_pilotData);
				// A non-empty image from PilotChangePilotCustomModelData overrides both earlier
				// choices; the order of these checks decides which one wins.
				if(string.IsNullOrEmpty(pilot_change_m_pilot_img) == false)
				{
					image = pilot_change_m_pilot_img;
				}

				//主絵: 主絵変更
				string load_path = m_anim_pilot_custom_skin_have_rank.image;

				// Animates from the chosen "before" image to the new entry's image.
				PilotChangeExecAnim panel = PilotChangeExecAnim.CreatePanel(image, load_path, ()=>{ anim_end = true; }, true);
				if(panel != null)
					panel.StartAnimPlay();

				// The pilot's image is switched to the new entry right away, before the animation
				// ends.
				m_pilotData.image = load_path;
			}

			// タイプ変更アニメが終わるまで待機
			while(anim_end == false)
			{
				yield return null;
			}

			//ランクが上がってタイプ変更したのでバッジ取得判定を再評価
			m_treeViewMngr.RenewAllContaintsBadge();

			// 描画更新
			InitDisp();
			// The mask and lock are lifted only after the redraw, closing the block started before
			// the rank-up animation.
			m_guardMask.SetActive(false);	// 操作ブロック用マスク解除
			m_window.Locked = false;
		}


		/// <summary>
		/// 装備変更時のコールバック:指定具合枠を見た目で更新し、ロード室のパイロットデータを操作する
		/// </summary>
		/// <param name="equipMngr_">装備管理クラス</param>
		private void OnEquipChange(PilotDesignated.TACTree.TreeView.Manager.EquipManager equipMngr_)
		{
			// 装着データを上書き
			m_pilotData.skill = equipMngr_.GetSkillList().ToArray();

			// Userinfo内データ上書き
			SSvInventoryPilotChip inventoryPilotData = UserInfo.Inst.PilotChipList.Find(t => t.u_id == m_pilotData.u_id);
			// The copy in UserInfo's list gets the same array, so other screens see the new
			// skills.
			inventoryPilotData.skill = m_pilotData.skill;

			// 描画更新
			m_dispEquipPAbilitySlot.ClearInfo();
			// The slot display is cleared before it is redrawn with the updated skills.
			m_dispEquipPAbilitySlot.InitDisp(m_pilotData, false);

			// Tree node states are refreshed after the equipment change.
			m_treeViewMngr.RenewAllContaintsStatus();
		}

		private void HasSpecialSkinOpenData(int rank)
		{
		    // Reset on every call, so only a rank with a matching entry animates. The field above
		    // keeps its value when nothing matches.
		    m_anim_pilot_custom_skin_have_rank = null;
		    if(m_connect.ResponseGamePilotChipSkillList.disp != null)
		    {
		        foreach(SSvPilotChipDisp2 rank_data in m_connect.ResponseGamePilotChipSkillList.disp)
		        {
		            // The first entry whose param equals the new rank wins. For example, reaching
		            // rank 2 with a param 2 entry sets the current and anim fields to it; a later
		            // rank 3 with no entry nulls anim but keeps current.
		            if(rank_data.param == rank)
		            {
		                //判定から一個古いものは存在した画像タイプにして新しいものをアニメする
		                m_prev_anim_pilot_custom_skin_have_rank = m_pilot_custom_skin_have_rank;
		    
		                //新しいデータできました
		                m_pilot_custom_skin_have_rank = rank_data;
		                //アニメ用のデータも着替える
		                m_anim_pilot_custom_skin_have_rank = rank_data;
		                // Stops after the first match, so later entries with the same param are
		                // ignored.
		                break;
		            }
		        }
		    }
		}
	}
}
