/*
 * Keeps a 3D stage for a party window: one ship slot and a fixed number of unit slots, whose
 * cameras render into temporary render textures. Create3DBase instantiates the prefab once and
 * sizes all per-slot lists from the unit camera count. RequestBufferShipModel and
 * RequestBufferUnitModel record a bid and queue a finish callback, then start the Procedure that
 * Update runs every frame. That procedure handles one bid at a time, ship first: it requests the
 * download, waits for the asset manager, instantiates the model under the slot's transform, marks
 * the bid ready and fires its queued callbacks. The Unload methods choose their cleanup by whether
 * a bid is ready, downloading or only queued.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using UnityEngine;

/// <summary>
/// コントローラ　【３Ｄモデル表示管理（ユーザパーティウインドウ用）】
/// </summary>
public class UserPartyWindowModelController : MonoBehaviour {
    /// <summary>
    /// Pairs a bid with a callback that waits until that bid's model has been created;
    /// CancelCurrentCallbacks runs or discards these entries.
    /// </summary>
    public struct FinishActionList {
        public int bid;
        public Action on_finish;
    }
    private const int		RenderTexWidth	= 1136; // mini組み込み時の1.25倍

    [SerializeField]	private Transform shipTrans;
    [SerializeField]	private Camera    shipCamera;
    /// <summary>
    /// unitTrans and unitCameras share slot indices with model_buffer, m_unit_objs, m_anim_ctrl,
    /// rtexUnits and Point3DTexUnits, whose sizes Create3DBase takes from unitCameras, so unitTrans
    /// needs at least that many entries.
    /// </summary>
    [SerializeField]	private List<Transform> unitTrans = new List<Transform>();
    [SerializeField]	private List<Camera>    unitCameras = new List<Camera>();

    /// <summary>
    /// Single shared instance, set by Create3DBase and cleared in OnDestroy.
    /// </summary>
    private static UserPartyWindowModelController inst;

    private RenderTexture	rtexShip;
    private List<RenderTexture>	rtexUnits =  new List<RenderTexture>();

    /// <summary>
    /// Temporary textures obtained on the first Get*RenderTexture call and reused afterwards;
    /// rtexShip and rtexUnits point at the same textures.
    /// </summary>
    private RenderTexture	Point3DTexShip;
    private List<RenderTexture>	Point3DTexUnits;

    private GameObject	m_ship_obj;
    private List<GameObject> m_unit_objs = new List<GameObject>();
    private List<AnimationController>	m_anim_ctrl	= new List<AnimationController>();

    /// <summary>
    /// Bid of the ship being shown, or -1; values of 0 or less count as no ship.
    /// </summary>
    private int ship_bid;

    /// <summary>
    /// One entry per unit slot: -1 marks a free slot, a positive value is the bid in that slot. For
    /// example, [-1, 205, -1] means slot 1 holds bid 205.
    /// </summary>
    private List<int> model_buffer = new List<int>();

    /// <summary>
    /// Bids whose download has been requested but whose model is not created yet; CreatModel* move
    /// them to load_ready. The Is check returns false for bids of 0 or less, and Del walks
    /// backwards so RemoveAt does not skip entries.
    /// </summary>
    private List<int> loaddownload_start = new List<int>();
    bool IsLoadDownloadStart(int bid) { if (loaddownload_start != null && bid > 0) { return loaddownload_start.Contains(bid); } return false; }
    void AddLoadDownloadStart(int bid) {
        if (loaddownload_start != null && !loaddownload_start.Contains(bid)) { loaddownload_start.Add(bid); }
    }
    void DelLoadDownloadStart(int bid) {
        if (loaddownload_start != null) {
            for (int i = loaddownload_start.Count - 1; i >= 0; --i) {
                if (loaddownload_start[i] == bid) { loaddownload_start.RemoveAt(i); }
            }
        }
    }

    /// <summary>
    /// Bids whose assets finished loading and whose creation was attempted; Unload* destroy the
    /// model and unload the asset only for bids in this list.
    /// </summary>
    private List<int> load_ready = new List<int>();
    bool IsLoadReady(int bid) { if (load_ready != null && bid > 0) { return load_ready.Contains(bid); } return false; }
    void AddLoadReady(int bid) {
        if (load_ready != null && !load_ready.Contains(bid)) { load_ready.Add(bid); }
    }
    void DelLoadReady(int bid) {
        if (load_ready != null) {
            for (int i = load_ready.Count - 1; i >= 0; --i) {
                if (load_ready[i] == bid) { load_ready.RemoveAt(i); }
            }
        }
    }

	/// <summary>
	/// Step machine run once per frame by Update; each step sets Func to the next step. Null means
	/// it has never been started.
	/// </summary>
	private Procedure m_proc = new Procedure();


    /// <summary>
    /// Every positive unit-slot bid plus the ship bid, used to unload everything in OnDestroy; null
    /// instead of an empty array when nothing is held.
    /// </summary>
    int[] allList {
        get {
            var list = new List<int>();
            if (model_buffer != null) foreach (var bid in model_buffer) if (bid > 0) list.Add(bid);
            if (ship_bid > 0) list.Add(ship_bid);
            if (list.Count > 0) return list.ToArray();
            return null;
        }
    }

    // 引数で指定したｂｉｄのmodelbufferの中でのインデックスを確認する
    private int GetModelBufferNo(int bid) {
        // First slot holding bid, or -1 when the bid is absent or not positive.
        var ret = -1;
        if (bid > 0 && model_buffer != null) {
            for (int i = 0; i < model_buffer.Count; ++i) {
                if (model_buffer[i] == bid) { ret = i; break; }
            }
        }
        return ret;
    }
    // モデルのバッファの空きスロットに指定したスロットをセットする
    private int MarkModelBufferUsedByBid(int bid) {
        // Claims the first free slot. It returns -1 when every slot is taken, and
        // RequestBufferUnitModel then drops the request.
        var ret = -1;
        if (bid > 0 && model_buffer != null) {
            for (int i = 0; i < model_buffer.Count; ++i) {
                if (model_buffer[i] == -1) { model_buffer[i] = bid; ret = i; break; }
            }
        }
        return ret;
    }
    // モデルのバッファの空きスロットにを作成する
    private void MarkModelBufferNotUsingByBid(int bid) {
        // Frees every slot holding the bid.
        if (bid > 0 && model_buffer != null) {
            for (int i = 0; i < model_buffer.Count; ++i) {
                if (model_buffer[i] == bid) model_buffer[i] = -1;
            }
        }
    }


    List<FinishActionList> m_CallbackSaveList = new List<FinishActionList>();
    /// <summary>
    /// Defaults give a bid of -1 and no callback.
    /// </summary>
    public FinishActionList MakeFinishItem(int base_id = -1, Action fin = null) {
        return new FinishActionList() {
            bid = base_id,
            on_finish = fin,
        };
    }


    public static UserPartyWindowModelController Inst { get { return inst; } }

    /// <summary>
    /// False while a bid is being created, while the procedure is in a creation step, or while any
    /// occupied unit slot is not ready; true when there is no instance. Comparing with a new Action
    /// works because delegate equality compares target and method.
    /// </summary>
    public static bool IsDownloadLoadFinished() {

        if (inst != null) {
            if (inst.bid_model_creating > 0) return false;

            if (inst.m_proc != null) {
                if (inst.m_proc.Func == new Action(inst.CreatModelShip)) return false;
                if (inst.m_proc.Func == new Action(inst.CreatModelUnit)) return false;
            }

            // modelのロード準備が完了しているか
            if ( inst.model_buffer != null) {
                foreach (var item in inst.model_buffer) {
                    if (item > 0 && !inst.IsLoadReady(item)) return false;
                }
            }

        }
        return true;
	}

	/// <summary>
	/// Bid currently being downloaded or created, or -1. Only one load runs at a time, and
	/// OnUpdateWaitDownloadLoadModel starts a new bid only when this is -1.
	/// </summary>
	private int			bid_model_creating = -1;
	void Start () {
	}

	// プロセッサ実行
	void Update () {
		// プロセス実行
		if ( m_proc != null )	m_proc.Execute();
	}

	// Destroyed
	void OnDestroy () {
		// Tear-down: destroys the textures, releases camera targets, unloads every held bid, stops
		// the procedure and clears inst so Create3DBase can build a new instance.
		if ( Point3DTexShip != null ) UnityEngine.Object.Destroy(Point3DTexShip);
		if ( Point3DTexUnits != null) {
			foreach( var tex in Point3DTexUnits )
				if ( tex != null ) UnityEngine.Object.Destroy(tex);
			Point3DTexUnits = null;
		}
		if ( shipCamera != null && shipCamera.targetTexture != null ) RenderTexture.ReleaseTemporary(shipCamera.targetTexture);
		if ( unitCameras != null)	{
			foreach( var camera in unitCameras )
				if ( camera != null && camera.targetTexture != null ) RenderTexture.ReleaseTemporary(camera.targetTexture);
		}

        if (allList != null)
            BattleData.AssetManager.UnloadMini(allList);
        m_proc.Func = null;
		inst = null;
	}


    /// <summary>
    /// 3DモデルのベースとなるPrefabの初回Insrantiateする
    /// これを実行することでステータス用の部屋等が作成されます
    /// </summary>
    static public UserPartyWindowModelController Create3DBase() {

        // Only the first call builds the instance; later calls return the existing one.
        if (inst == null) {

            UIManager.BeginGroup("user_party_window");
            var instObj = Instantiate(ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Prefab/3d_model_unt_pty.prefab")) as GameObject;
            if (instObj != null) {
                var con = instObj.GetComponent<UserPartyWindowModelController>();
                // Cameras stay off until CreatModelShip or CreatModelUnit enables them for a
                // created model.
                con.shipCamera.enabled = false;

                con.m_unit_objs = new List<GameObject>();
                con.rtexUnits = new List<RenderTexture>();
                con.m_anim_ctrl = new List<AnimationController>();
                con.model_buffer = new List<int>();
                con.Point3DTexShip = null;
                con.Point3DTexUnits = new List<RenderTexture>();

                // Adds one empty entry per unit camera, so the camera count sets the slot count.
                // For example, 3 cameras give model_buffer [-1, -1, -1].
                foreach (var cam in con.unitCameras) {
                    cam.enabled = false;
                    con.m_unit_objs.Add(null);
                    con.rtexUnits.Add(null);
                    con.m_anim_ctrl.Add(null);
                    con.model_buffer.Add(-1);
                    con.Point3DTexUnits.Add(null);
                }

                inst = con;
            }
            UIManager.EndGroup();
        }

        return inst;
    }

    /// <summary>
    /// 表示の更新等で再表示する時モデルなどを破棄する
    /// </summary>
    public void Destory3DBase() {
        // 船のモデル
        if (m_ship_obj != null) Destroy(m_ship_obj);

        // 兵隊のモデル
        if (m_unit_objs != null)
            foreach (var obj in m_unit_objs)
                if (obj != null) Destroy(obj);

        // 船のデータ
        if (ship_bid > 0) UnloadShipModel();
        // ship_bid is reset after UnloadShipModel, which reads it to decide what to unload.
        ship_bid = -1;

        // 兵のデータ
		foreach (var bid in model_buffer.ToArray()) { if (bid > 0) UnloadUnitModel(bid); }
        // The bids are unloaded from a copy because UnloadUnitModel writes into model_buffer while
        // it runs.
        model_buffer = new List<int>();

        // 自分のオブジェクトを消す
        Destroy(gameObject);
    }

    /// <summary>
    /// 表示の更新等で船のみを破棄する
    /// </summary>
    public void DestoryShipModelOnly() {
        if (shipTrans != null)
        {
            // Children are destroyed from last to first, so removing one does not shift the
            // indices still to be visited.
            var cnt = shipTrans.transform.childCount;
            Transform trans = null;
            for (int i = cnt - 1; i >= 0; --i)
            {
                trans = shipTrans.GetChild(i);            
                DestroyImmediate(trans.gameObject);
            }
        }
    }

    /// <summary>
    /// 表示の更新等で兵を破棄する
    /// </summary>
    public void DestoryUnitModelOnly(int bid) {
        // Does nothing when the bid holds no slot.
        var bufCount = GetModelBufferNo(bid);
        if (bufCount > -1 && unitTrans[bufCount] != null) {
            var cnt = unitTrans[bufCount].transform.childCount;
            Transform trans = null;
            for (int i = cnt - 1; i >= 0; --i) {
                trans = unitTrans[bufCount].GetChild(i);
                DestroyImmediate(trans.gameObject);
            }
        }
    }

    /// <summary>
    /// 船のデータ、モデルをすべて消し、RenderTextureを解放する
    /// RT自体はGetShipRenderTextureを呼び出さない限り再度作成はされない
    /// また更新プロセッサなどもすべてモデル破棄を通知して、停止させています
    /// </summary>
    public void UnloadShipModel() {
        // If the bid is ready, the model children are destroyed and the asset is unloaded. If its
        // download has started, its callbacks are dropped without running, downloads are aborted,
        // the asset is unloaded unless a download is still active, and a pending creation for this
        // bid is stopped. Otherwise only the queued callbacks are removed.
        if ( ship_bid > 0 ) {
            shipCamera.enabled = false;
            if (IsLoadReady(ship_bid)) {
                DestoryShipModelOnly();
                {
                    BattleData.AssetManager.UnloadMini(new int[] { ship_bid });
                    DelLoadReady(ship_bid);
                }
            }
            else if(IsLoadDownloadStart(ship_bid)){
                // ダウンロードかモデルのCreateでこのbidが動いていたら
                // 止まる部分のコールバックをすべて削除して、Assetbundle自体を止めます
                // 船に関しては兵のバインドをしていない＋アンロードが実行されない限りシーン終了するまで削除されないので
                // おそらくそのままで問題ないと思われる
                CancelCurrentCallbacks(ship_bid, false);
                AssetBundleManager.Abort();
                if (!IsDataDownloading()) { /* AssetBundleサーバでダウンロード中なら以下の処理を実行しない */
                    BattleData.AssetManager.UnloadMini(new int[] { ship_bid });
                }
                DelLoadDownloadStart(ship_bid);
                // Clearing bid_model_creating lets the next bid be chosen, and moving Func off
                // CreatModelShip stops creation for a bid that was just dropped.
                if (ship_bid == bid_model_creating) {
                    bid_model_creating = -1;
                    if (m_proc.Func == new Action(CreatModelShip))
                        m_proc.Func = new Action(OnUpdateWaitDownloadLoadModel);
                }
            } else {
                // ダウンロード自体がまだでコールバックだけセットされていた場合
                // コールバックを削除するだけで止まるので、削除処理をコール
                if ( ship_bid > -1 && !IsLoadReady(ship_bid) && !IsLoadDownloadStart(ship_bid)) {
                    CancelCurrentCallbacks(ship_bid, false);
                }
            }
        }
        // ship_bid is cleared in every branch, including when no ship was set.
        ship_bid = -1;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 兵のデータ、モデルをすべて消し、RenderTextureを解放する
    /// RT自体はGetUnitRenderTextureを呼び出さない限り再度作成はされない
    /// また更新プロセッサなどもすべてモデル破棄を通知して、停止させています
    /// </summary>
    public void UnloadUnitModel(int bid) {
        if (bid <= 0) return;
        if (model_buffer != null) {
            var bufferCount = GetModelBufferNo(bid);
            // The slot's camera is turned off first, before the load state decides what else to
            // clean up.
            if (bufferCount > -1) unitCameras[bufferCount].enabled = false;
            if (IsLoadReady(bid)) {
                DestoryUnitModelOnly(bid);
                {
                    BattleData.AssetManager.UnloadMini(new int[] { bid });
                    DelLoadReady(bid);
                }
            }
            else if (IsLoadDownloadStart(bid)) {

                CancelCurrentCallbacks(bid, false);
                AssetBundleManager.Abort();
                if (!IsDataDownloading()) { /* AssetBundleサーバでダウンロード中なら以下の処理を実行しない */
                    BattleData.AssetManager.UnloadMini(new int[] { bid });
                }
                DelLoadDownloadStart(bid);
                if (bid == bid_model_creating) {
                    bid_model_creating = -1;
                    if (m_proc.Func == new Action(CreatModelUnit))
                        m_proc.Func = new Action(OnUpdateWaitDownloadLoadModel);
                }
            } else {
                if (GetModelBufferNo(bid) > -1 && !IsLoadDownloadStart(bid) && !IsLoadReady(bid)) {
                    CancelCurrentCallbacks(bid, false);
                }
            }
        }
        // The slot is freed last, because the branches above find the slot by looking the bid up.
        MarkModelBufferNotUsingByBid(bid);
        Resources.UnloadUnusedAssets();

    }
    /// <summary>
    /// Any bid other than the current ship is treated as a unit. A bid that holds no slot only
    /// causes the UnloadUnusedAssets call.
    /// </summary>
    public void UnloadModel(int bid) {
        if (bid == ship_bid) UnloadShipModel();
        else UnloadUnitModel(bid);
    }


    #region //モデルコマンドキャンセル
    /// <summary>
    /// 指定したBIDのロード情報をキャンセルリストから消します
    /// ただし(exec_on_cancel)に正解を渡していると、最後に指定されていたコールバック関数を必ず呼び出して、終了させます
    /// 普通はload ready で抜けるためCancel時はコールし掃除を行い、ready時等は掃除のみ
    /// loadの時はモデルクリエイトのみを回避する。
    /// 事前のModelDataの切り替えで
    /// </summary>
    public void CancelCurrentCallbacks(int bid, bool exec_on_cancel) {
        // Walks backwards and removes every entry for the bid. With exec_on_cancel true each
        // callback runs first, which is how CreatModel* report completion; Unload* pass false so
        // the callbacks are discarded.
        if (m_CallbackSaveList != null && m_CallbackSaveList.Count > 0) {
            for (int i = m_CallbackSaveList.Count - 1; i >= 0; --i) {
                var item = m_CallbackSaveList[i];
                // 指定されたもののみ消す
                if (bid == item.bid) {
                    if (item.on_finish != null && exec_on_cancel) { item.on_finish(); }
                    m_CallbackSaveList.RemoveAt(i);
                }
            }
        }
    }
    #endregion


    /// <summary>
    /// モデルをダウンロード要求し、クリエイトを開始する
    /// 船と兵両方に関しては同梱を行わない（バインドせずにすべて別管理しているのはどちらにも感じ）
    /// モデルの依存情報もしていないのは全部隔離している
    /// モデルRTはバインドしていないため必ず２Dとして利用する場合enabledオンが必要
    /// </summary>
    /// <param name="unitBase">ソルジャーデータから得られるBID</param>
    public void RequestBufferUnitModel(SSvUnitBaseData unitBase, System.Action callback_delegate) {
        // 現在のバッファにすでに登録があるかの確認
        var bufferCount = GetModelBufferNo(unitBase.id);

        // A new bid clears any stale state and claims a free slot. A ready bid whose model still
        // exists runs the callback at once and queues nothing. A ready bid whose model is gone has
        // its state cleared so it loads again. A bid still queued or downloading only gets its
        // callback appended.
        if (bufferCount == -1) { // まだバッファに登録がない新規項目である

            DelLoadReady(unitBase.id);
            DelLoadDownloadStart(unitBase.id);
            bufferCount = MarkModelBufferUsedByBid(unitBase.id);
        }
        else {          //　すでに以前読み込んだものと同じbidである

            if (IsLoadReady(unitBase.id)) { // もし過去に作成済みなら即実行して終了

                if (m_unit_objs[bufferCount] != null) {
                    if (callback_delegate != null) callback_delegate();
                    return;
                }
                else {
                    // もしもモデルが消えていたら Ready、Preloadを削除して作り直し
                    DelLoadReady(unitBase.id);
                    DelLoadDownloadStart(unitBase.id);
                }
            }
            else {
                // ソルジャーが更新された時も同じ処理になる。作成済みでもモデルを作り直す
            }
        }

        // bufferCount is -1 when no slot was free. In that case nothing is queued and the callback
        // is never called.
        if (bufferCount > -1) {

            // フィニッシュのコールバックを登録しておく
            if (m_CallbackSaveList != null && callback_delegate != null) m_CallbackSaveList.Add(MakeFinishItem(unitBase.id, callback_delegate));

            // プロセス呼び出し
            if (m_proc.Func == null) m_proc.Func = new Action(OnUpdateWaitDownloadLoadModel);
        }
    }

    /// <summary>
    /// 船のモデルをダウンロード要求し、クリエイトを開始する
    /// 船と兵両方に関しては同梱を行わない（バインドせずにすべて別管理しているのはどちらにも感じ）
    /// モデルの依存情報もしていないのは全部隔離している
    /// モデルRTはバインドしていないため必ず２Dとして利用する場合enabledオンが必要
    /// </summary>
    /// <param name="shipBase">ソルジャーデータから得られるBID</param>
    public void RequestBufferShipModel(SSvCaptainBaseData shipBase, System.Action callback_delegate) {
        // A different bid replaces ship_bid after its stale state is cleared. For example, with
        // ship_bid 10 and a request for 11, ship_bid becomes 11 and 11 then waits to be
        // downloaded.
        if (shipBase.id > -1) {

            // Same bid but not yet ready: the callback is only queued and runs when creation
            // finishes.
            if (ship_bid == shipBase.id) {
                // 現在ロード完了しているのか?
                if (IsLoadReady(ship_bid)) {
                    // モデルが生きていたら
                    if (m_ship_obj != null) {
                        // callback
                        if (callback_delegate != null) callback_delegate();
                        return;
                    } else {
                        // もしもモデルが消えていたら Ready、Preloadを削除して作り直し
                        DelLoadReady(shipBase.id);
                        DelLoadDownloadStart(shipBase.id);
                    }
                }
            }
            else {
                DelLoadReady(shipBase.id);
                DelLoadDownloadStart(shipBase.id);
                ship_bid = shipBase.id;
            }

            // フィニッシュのコールバックを登録しておく
            if (m_CallbackSaveList != null && callback_delegate != null) m_CallbackSaveList.Add(MakeFinishItem(shipBase.id, callback_delegate));

            // プロセス呼び出し
            if (m_proc.Func == null) m_proc.Func = new Action(OnUpdateWaitDownloadLoadModel);

        }
    }

    /// <summary>
    /// 外部から参照するレンダテクスチャを返す。メニューウインドウ上部の船表示用
    /// カメラのﾀｰｹﾞｯﾄをRendexTextureにして、レンダリングを開始する
    /// </summary>
    /// <param name="width">テクスチャの横幅</param>
    /// <param name="height">テクスチャの高さ</param>
    /// <returns>RenderTexture/IdentityControllerで指定したイメージ（SetParentがセットされたパーティクル等を除く）</returns>
    public RenderTexture GetShipRenderTexture(int width, int height) {
        // The size is fixed by the first call; later calls reuse that texture whatever width and
        // height they pass. Render draws one frame at once, and later frames are drawn only while
        // the camera is enabled.
        if (Point3DTexShip == null) { Point3DTexShip = RenderTexture.GetTemporary(width, height, 16, RenderTextureFormat.ARGB32); }
        rtexShip = Point3DTexShip;
        shipCamera.targetTexture = rtexShip;
        shipCamera.Render();
        return rtexShip;
    }

    /// <summary>
    /// 外部から参照するレンダテクスチャを返す。にんげん
    /// カメラのﾀｰｹﾞｯﾄをRendexTextureにして、レンダリングを開始する
    /// </summary>
    /// <param name="width">テクスチャの横幅</param>
    /// <param name="height">テクスチャの高さ</param>
    /// <returns>RenderTexture/UiTextureGrayにセットし、TextureBtnで表示</returns>
    public RenderTexture GetUnitRenderTexture(int bid, int width, int height) {
        // Returns null for a bid that holds no slot.
        var bufferCount = GetModelBufferNo(bid);
        if (bufferCount > -1 && Point3DTexUnits != null && Point3DTexUnits.Count > bufferCount) {
            if (Point3DTexUnits[bufferCount] == null) { Point3DTexUnits[bufferCount] = RenderTexture.GetTemporary(width, height, 16, RenderTextureFormat.ARGB32); }
            rtexUnits[bufferCount] = Point3DTexUnits[bufferCount];
            unitCameras[bufferCount].targetTexture = rtexUnits[bufferCount];
            unitCameras[bufferCount].Render();
            return rtexUnits[bufferCount];
        }
        return null;
    }

    #region //モデルロードに関する処理

    // モデルのリクエスト時に登録（船の表示、兵の表示の時の１回のみコールされる想定）
    private void OnUpdateWaitDownloadLoadModel() {

        // 現在クリエイト中ではないなら新規ｂｉｄ特定を開始する
        if (bid_model_creating == -1) {

            // モデルの準備を開始する
            //船種
            if (ship_bid > 0 && !IsLoadDownloadStart(ship_bid) && !IsLoadReady(ship_bid)) {
                // The ship comes before units. Unit slots are scanned in order, and the first one
                // with no download or ready state is started. For example, if the ship is ready
                // and the slots hold [205, 310] with 205 ready, bid 310 is started.
                Debug.Log("UserPartyWindow : Model Download Ship" + ship_bid);
                AddLoadDownloadStart(ship_bid);
                BattleData.AssetManager.DownLoadMini(new int[] { ship_bid });
                bid_model_creating = ship_bid;
            }
            //兵種モデル
            else if (model_buffer != null) {
                for (int i = 0; i < model_buffer.Count; ++i) {
                    if (model_buffer[i] > 0 && !IsLoadDownloadStart(model_buffer[i]) && !IsLoadReady(model_buffer[i])) {
                        Debug.Log("UserPartyWindow : Model Download Ship" + model_buffer[i]);
                        AddLoadDownloadStart(model_buffer[i]);
                        BattleData.AssetManager.DownLoadMini(new int[] { model_buffer[i] });
                        bid_model_creating = model_buffer[i];
                        break;
                    }
                }
            }
        }
        // Func is never set back to null. After the first request, this step and
        // OnUpdateWaitCreateModel alternate every frame, so bids queued later are picked up
        // without restarting the procedure.
        m_proc.Func = new Action(OnUpdateWaitCreateModel); 
    }

    // ダウンロードの終了待ち ダウンロードが滞りなく終了したら生成処理に移行する
    private void OnUpdateWaitCreateModel() {
        // Moves to CreatModelShip when the bid is the ship and no ship object exists, or to
        // CreatModelUnit when a slot holds the bid and has no object. With no bid in progress it
        // returns to the selection step.
        if (bid_model_creating > 0) {

            if (ship_bid > 0 && bid_model_creating == ship_bid) {
                //	船のモデルを生成処理に移行させる
                if (m_ship_obj == null) m_proc.Func = new Action(CreatModelShip);
            }
            else if (model_buffer != null && m_unit_objs != null) {
                //	兵のモデルを生成処理に移行させる
                for (int i = 0; i < m_unit_objs.Count; ++i) {
                    if (model_buffer[i] > 0 && bid_model_creating == model_buffer[i] && m_unit_objs[i] == null){
                        m_proc.Func = new Action(CreatModelUnit);
                    }
                }
            }
        }
		else
		{
			// どちらか完了しているのなら、どっちも完了しているか再確認する
			m_proc.Func = new Action(OnUpdateWaitDownloadLoadModel); 
		}
    }

    // モデル生成
    private void CreatModelShip() {
        // Returns without changing state until the asset manager reports completion. The bid is
        // marked ready before instantiation, so it stays ready even if no object is created.
        if (BattleData.AssetManager.IsComplete) {
            if (bid_model_creating > -1) { AddLoadReady(bid_model_creating); DelLoadDownloadStart(bid_model_creating); }
            var data_ship = DataContext.GetCaptainBaseData(bid_model_creating, true);
            if (data_ship != null) {
                string asset_path = CharacterFactory.GetShipPrefabFullPath(data_ship.id);
                m_ship_obj = ResourceLoader.Instantiate(asset_path) as GameObject;
                if (m_ship_obj != null) {
                    // The prefab's local values are saved and written back after parenting,
                    // because assigning transform.parent keeps the world transform and changes the
                    // local values.
                    var posi	= m_ship_obj.transform.localPosition;
                    var angl	= m_ship_obj.transform.localEulerAngles;
                    var scal 	= m_ship_obj.transform.localScale;
                    m_ship_obj.transform.parent = shipTrans;

                    // ここでモデルが存在しないと呼び出せず警告前面表示、バインドされなくなるのを解消するため
                    // Parentをセットした後に、SetActiveをオフ-＞オンで再描画をさせています
                    shipTrans.gameObject.SetActive(false);
                    shipTrans.gameObject.SetActive(true);
                    
                    m_ship_obj.transform.localPosition		= posi;
                    m_ship_obj.transform.localEulerAngles	= angl;
                    m_ship_obj.transform.localScale			= scal;

                    shipCamera.enabled = true;
                }
            }

            ////ロード完了通知をコールバックとして実行させる
            CancelCurrentCallbacks(bid_model_creating, true);
            // Clearing the creating bid lets the selection step pick the next pending bid.
            bid_model_creating = -1;


            m_proc.Func = new Action(OnUpdateWaitDownloadLoadModel);
        }
    }
    private void CreatModelUnit() {
        if (BattleData.AssetManager.IsComplete) {
            if (bid_model_creating > -1) { AddLoadReady(bid_model_creating); DelLoadDownloadStart(bid_model_creating); }

            var data_base = DataContext.GetUnitBaseData(bid_model_creating, true);
            // This is -1 if the slot was freed while loading, and then nothing is instantiated.
            int bufCount = GetModelBufferNo(bid_model_creating);

            if (data_base != null && bufCount > -1) {
                string asset_path = CharaPrefabUtility.PrefabIDToFullPathMini(data_base.pfb_id1);
                m_unit_objs[bufCount] = ResourceLoader.Instantiate(asset_path) as GameObject;
                if (m_unit_objs[bufCount] != null) {
                    var posi	= m_unit_objs[bufCount].transform.localPosition;
                    var angl	= m_unit_objs[bufCount].transform.localEulerAngles;
                    var scal	= m_unit_objs[bufCount].transform.localScale;
                    m_unit_objs[bufCount].transform.parent = unitTrans[bufCount];
                    unitTrans[bufCount].gameObject.SetActive(true);
                    m_unit_objs[bufCount].transform.localPosition		= posi;
                    m_unit_objs[bufCount].transform.localEulerAngles	= angl;
                    m_unit_objs[bufCount].transform.localScale			= scal;
                    var script	= m_unit_objs[bufCount].GetComponent<CharaMinimumBehavior>();
                    var trans_body = script.bodyTransform;
                    m_anim_ctrl[bufCount] = trans_body.gameObject.AddComponentOnce<AnimationController>();
                    m_anim_ctrl[bufCount].PlayAnim(0, 0f, null, null, true, 1f);
                    unitCameras[bufCount].enabled = true;
                }
            }
            
            ////ロード完了通知をコールバックとして実行させる
            CancelCurrentCallbacks(bid_model_creating, true);
            bid_model_creating = -1;


            m_proc.Func = new Action(OnUpdateWaitDownloadLoadModel);
        }
    }


	/// <summary>
	/// True while the AssetBundleDownload instance reports a download; Unload* skip unloading the
	/// asset in that case.
	/// </summary>
	private bool IsDataDownloading() {
 	   // ロード中なら抜ける
    	if ( AssetBundleDownload.Instance != null && AssetBundleDownload.Instance.IsDownload )
    	    return true;
    
		return false;
	}
    #endregion
}
