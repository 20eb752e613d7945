/**
* パイロット外見を変更
*/
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shows a pilot appearance selector for one unit. Work runs one step per frame through proc: Init
/// queues Connect, Connect sends the skin list request, and its success callback queues WindowIn,
/// which reveals the portrait.
/// </summary>
public class PilotChangePilotCustomWindow : MonoBehaviour
{
    /// <summary>
    /// Set only by CreateCardDetail. PrevCreate branches on it.
    /// </summary>
    public enum CallType: int
    {
	    INVALID = 0,
        CARDDETAIL_MANAGER,            // ユニット詳細から
    }

    /// <summary>
    /// Dialog group used when instantiating. ClearGroup on close and in OnDestroy removes
    /// everything created under it.
    /// </summary>
    public const string Group = "pilot_change_pilot_custom_window";
    private const string PrefabPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_pcustom.prefab";
    private const string PrefabName = "panel_unit_card_detail_pcustom";

    [SerializeField] private PilotChangePilotSkinSelectWindow skinSelectWindow;
    [SerializeField] private CardDetailPanelUnitBrief cardDetailPanelUnitBrief;
    [SerializeField] private ObjectGroupTransformer pilotObjectGroupTransformer;
    [SerializeField] private UITexture pilot_m_tex;
    [SerializeField] private UITexture pilot_m_mask_tex;
    [SerializeField] private UIEventListener close_btn;

#region プライベート
    CallType callType;
    /// <summary>
    /// unitDataOriginal keeps the SSvUnit passed in. unitModelData is a wrapper built from it, and
    /// UpdateSelected rewrites that wrapper after each successful skin change.
    /// </summary>
    SSvUnit unitDataOriginal;
    PilotChangePilotCustomModelData.SSvUnitModelData unitModelData;     //表示している（途中で書き換わる）ユニットデータ

    PilotCustomConnect connect;
    /// <summary>
    /// The step Update calls each frame. Each step reassigns or clears it, and null means idle.
    /// </summary>
    System.Action proc;

    int debug_num = 3;
    System.Action<CardDetailModelData> card_detail_manager_update_action;  // カードマネージャーの更新用アクション
    System.Action<long> close_action;
    /// <summary>
    /// Replaced by the list from the RequestList callback, then handed to the skin selector.
    /// </summary>
    List<SSvPilotChipDisp> ssvpilotchipdisp_list = new List<SSvPilotChipDisp>();
#endregion //プライベート

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        if (proc != null)
            proc();
    }

    /// <summary>
    /// スクリプト破棄時
    /// </summary>
    void OnDestroy()
    {
        // Clears the group even when the window is destroyed without the close button.
        UIManager.ClearGroup(Group);
    }

    /// <summary>
    /// 機体詳細から呼び出し時
    /// </summary>
    /// <param name="unitData">ユニット情報</param>
    public static void CreateCardDetail(SSvUnit unitData, System.Action<CardDetailModelData> card_detail_manager_update_action, System.Action<long> close_action)
    {
        // Only one window at a time: a second call returns without creating anything or invoking
        // either callback.
        if (UIManager.IsExist(PrefabName))
        {
            return;
        }

        var dialog = UIManager.InstantiateDialog(PrefabPath, Group);

        if (dialog == null)
        {
            return;
        }

        PilotChangePilotCustomWindow win = dialog.GetComponent<PilotChangePilotCustomWindow>();
        if (win != null)
        {
            win.callType = CallType.CARDDETAIL_MANAGER;
            // callType is assigned before Init so it is already set when Init runs.
            win.Init(unitData, card_detail_manager_update_action, close_action);
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Init(
        SSvUnit _unitData,                                      // 親のユニットデータ
        System.Action<CardDetailModelData> _card_detail_manager_update_action, //カスタム画面対応用アクション
        System.Action<long> _close_action
    )
    {
        // Both callbacks may be null. Each use checks for null first.
        this.card_detail_manager_update_action = _card_detail_manager_update_action;
        this.close_action = _close_action;

        //ユニットデータ設定
        this.unitModelData = new PilotChangePilotCustomModelData.SSvUnitModelData(_unitData);
        this.unitDataOriginal = _unitData;

        // カット処理がデフォルトで入っているので元に戻しておきます
        this.pilotObjectGroupTransformer.SetAllPosToDefault_cb();

        // 取得するまで消しておく
        this.pilot_m_tex.gameObject.SetActive(false); 
        this.pilot_m_mask_tex.gameObject.SetActive(false);
        // The image loads before the window animates in. The main and mask textures stay hidden
        // until WindowIn.
        SetPilotImageTexture(this.unitModelData);

        this.close_btn.onClick = this.CloseBtnOnClick;

        // 通信
        this.proc = this.Connect;
    }

    // 通信してパイロットチップのリストを取得する
    void Connect()
    {
        // Sends the request once. RequestList invokes the callback only on success, so after a
        // failed request proc stays null and WindowIn never runs.
        ssvpilotchipdisp_list.Clear();
        connect = new PilotCustomConnect();
        connect.RequestList( unitModelData.p_chip_uid, (displist) => {
            ssvpilotchipdisp_list = displist;

            // ここでoldのスキンリストをつくりたい
            this.CreateSkinList();
            this.proc = this.WindowIn;
        });

        // Clears proc right after sending so Update does not resend the request every frame.
        this.proc = null;
    }

    /// <summary>
    /// ウィンドウ表示処理
    /// </summary>
    void WindowIn()
    {
        // 隣のモデル表示を制御している最中にプレビュー変更をしていると、例外落ちする可能性があるのでこのタイミングで変更します。
        if(this.card_detail_manager_update_action != null)
        {
            // Tells the card detail side to hide its own pilot image while this window shows one.
            // This happens here and not in Init, per the note above.
            CardDetailModelData card_detail_manager_update_model_data = new CardDetailModelData();
            card_detail_manager_update_model_data.SetShowPilotImage(false);
            this.card_detail_manager_update_action(card_detail_manager_update_model_data);
        }

        // Textures are made visible only now, after the list has arrived and the brief panel
        // starts its window-in.
        this.cardDetailPanelUnitBrief.WindowIn();
        this.pilot_m_tex.gameObject.SetActive(true);
        this.pilot_m_mask_tex.gameObject.SetActive(true);
        this.proc = null;
    }

    void PrevCreate()
    {
        switch(this.callType)
        {
	     	case CallType.CARDDETAIL_MANAGER:
            {
                break;
            }
        }
    }

    /// <summary>
    /// パイロット外見の一覧を設定する
    /// </summary>
    void CreateSkinList()
    {
        // The selector gets the fetched list and calls UpdateSelected with whichever entry is
        // chosen.
        this.skinSelectWindow.SetUp(this.ssvpilotchipdisp_list, this.UpdateSelected);
    }

    /// <summary>
    /// パイロット外見の更新
    /// </summary>
    /// <param name="chipdisp">選択された外見</param>
    void UpdateSelected(SSvPilotChipDisp chipdisp)
    {
        // Also guards against selections made before Init.
        if(this.unitModelData == null)
        {
            // まだMODELDATAがない場合はなにもしない仕様
            return;
        }

        // Uses the connection created in Connect. On success the wrapper takes the returned
        // disp_type, image and live2d, and the portrait reloads from the updated wrapper.
        connect.ChagePilotDisp(this.unitModelData.p_chip_uid, chipdisp, (result)=>{
            // SSVUNITにあるp_chip(parts)を更新するとCardDetailManagerも影響を受けるのでおさえておく
            this.unitModelData.UpdateChipData(result);
            SetPilotImageTexture(this.unitModelData);
        });
    }

    private void CloseBtnOnClick(GameObject go)
    {
        // close_action and ClearGroup are deferred until the brief panel finishes its window-out
        // animation. close_action receives the unit uid.
        this.cardDetailPanelUnitBrief.windowOutAction = () =>
        {
            if(this.close_action != null)
            {
                this.close_action(this.unitModelData.uid);
            }
            
            UIManager.ClearGroup(Group);
        };

        this.cardDetailPanelUnitBrief.WindowOut();
        SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
    }

    /// <summary>
    /// テクスチャのセット
    /// </summary>
    /// <param name="_unitModelData">ユニットのモデルデータ</param>
    private void SetPilotImageTexture(PilotChangePilotCustomModelData.SSvUnitModelData _unitModelData, System.Action load_end_action = null)
    {
        // The mask comes from the unit base data's img_p under PILOT_V. The main image uses the
        // skin-adjusted name under PILOT_M. Each texture is nulled before loading so the old image
        // is not shown during the load, and load_end_action fires only after the main texture.
        SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(_unitModelData.bid);
        string pilot_m_image = this.GetPilotMImage(this.unitModelData);

        // 本体
        this.pilot_m_tex.mainTexture = null;
        TextureLoader.SetBasename(this.pilot_m_tex, TextureUtil.Path.PILOT_M, pilot_m_image, () =>
        {
            this.ResizeTex(ref this.pilot_m_tex);
            if(load_end_action != null) load_end_action();
        });

        // マスク
        this.pilot_m_mask_tex.mainTexture = null;
        TextureLoader.SetBasename(this.pilot_m_mask_tex, TextureUtil.Path.PILOT_V, unitBaseData.img_p, () =>
        {
            this.ResizeTex(ref this.pilot_m_mask_tex);
        });
    }

    /// <summary>
    /// パイロット画像名を取得する
    /// </summary>
    /// <param name="unit_data">ユニットのモデルデータ</param>
    private string GetPilotMImage(PilotChangePilotCustomModelData.SSvUnitModelData unit_data)
    {
        // スキンを加味した値を返します。
        return PilotChangePilotCustomModelData.GetPilotMImageForSkinBySSvUnitModelData(unit_data);
    }

    /// <summary>
    /// サイズを変更する
    /// </summary>
    /// <param name="tex">Texture.</param>
    private void ResizeTex(ref UITexture tex)
    {
        // MakePixelPerfect resizes the widget to the texture's size. x is then forced to 0 while y
        // and z are kept.
        if (tex != null)
        {
            tex.MakePixelPerfect();

            // シルエットでやると上下に動くから...　とりあえずこの様に対応します。
            tex.transform.localPosition = new Vector3(0, tex.transform.localPosition.y, tex.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Wraps the two server calls used here. Both pass finishAction results only when the request
    /// succeeds.
    /// </summary>
    internal class PilotCustomConnect : ConnectBase {

        internal PilotCustomConnect() : base() {
        }

        internal void RequestList(long pp_uniq_id, Action<List<SSvPilotChipDisp>> finishAction)
        {
            this.Request(GamePilotChipDispRequest.Create(pp_uniq_id),
                         (bool success, ServerWebResponse res) =>
            {
                if (success) {
                    var callbackParam = res as GamePilotChipDispResponse;
                    if (finishAction != null) {
                        var resp = callbackParam;
                        // Converts the response's disp collection into a list.
                        finishAction(resp.disp.ToList());
                    }
                }
            }, true);
        }

        internal void ChagePilotDisp(long pp_uniq_id, SSvPilotChipDisp selected_disp, Action<PilotChangePilotCustomModelData.SSvInventoryPilotChipModelData> finishAction)
        {
            // Sends the chosen entry's image_id and disp_type. The result is built from the
            // response's own disp_type, image and live2d, not from the chosen entry.
            this.Request(GamePilotChipChangeDispRequest.Create(pp_uniq_id, selected_disp.image_id, selected_disp.disp_type),
                         (bool success, ServerWebResponse res) =>
            {
                if (success) {
                    var callbackParam = res as GamePilotChipChangeDispResponse;
                    var result = new PilotChangePilotCustomModelData.SSvInventoryPilotChipModelData(
                        callbackParam.disp_type,
                        callbackParam.image,
                        callbackParam.live2d
                    );

                    if (finishAction != null) {
                        finishAction(result);
                    }
                }
            }, true);
        }
    }
}
