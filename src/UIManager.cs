/*
 * Keeps a static registry of UI GameObjects created under a singleton root. Initialize clones the
 * root prefab and caches the main camera, the UI camera, every child panel and the first panel
 * named like "dialog"; most helpers return null or do nothing until that has run. The instantiate
 * helpers load or clone a prefab and strip "(Clone)" from its name. They tag the object with a
 * UIGroup when a group name is given or one is open via BeginGroup, set its layer from a
 * PanelType, and register it under a unique name. Removal goes by name, by object, or by group.
 * The dialog stack raises panel depths and moves event reception so that only the top dialog, or
 * the main panel when none is open, takes input.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.Collections.Generic;

public class UIManager : SingletonBase<UIManager>
{
    /// <summary>
    /// Holds every UIGroup tag added by the instantiate helpers; ClearGroup scans it by group name.
    /// </summary>
    static List<UIGroup> m_GroupList = new List<UIGroup>();
    /// <summary>
    /// Maps a GameObject name to the registered object. AppendUIObject keeps keys unique, and a
    /// destroyed object can remain here as a null value until a key is reused or ClearGroup sweeps
    /// it.
    /// </summary>
    static Dictionary<string, GameObject> m_UiList = new Dictionary<string, GameObject>();
    static List<UIPanel> m_panelList = new List<UIPanel>();    // NOTE:UIDialog含む全Panelを保持

    /// <summary>
    /// Lower bound for dialog panel depth; PushDialog never assigns a depth below it.
    /// </summary>
    public const int DialogDepthDefault = 8001;
    /// <summary>
    /// Group applied to objects instantiated without an explicit group name; null or empty means no
    /// group.
    /// </summary>
    private static string m_Group;

    // ダイアログ格納スタック
    private static System.Collections.Generic.Stack<CommonDialog> m_dialogStack = new System.Collections.Generic.Stack<CommonDialog>();

    //  Native
    private static UIRoot m_Root;
    /// <summary>
    /// Set in Initialize and cleared in Termination. Instantiate and the InstantiatePanel overload
    /// without a parent return null while it is null.
    /// </summary>
    public static UIRoot DefaultUIRoot2D { get { return m_Root; } }
    private static Action m_InitializedDelegate;
    /// <summary>
    /// Called once at the end of Initialize, so it only fires if assigned before the singleton
    /// wakes.
    /// </summary>
    public static Action InitializedDelegate { get { return m_InitializedDelegate; } set { m_InitializedDelegate = value; } }

    // ダイアログrootノード
    private static GameObject m_dialogRoot;
    // メインカメラ
    private static Camera m_mainCamera;
    public static Camera MainCamera { get { return m_mainCamera; } }
    // UICamera
    private static UICamera m_uiCamera;

    /// <summary>
    /// 指定PanelのCMLレイヤーをオンオフさせる
    /// </summary>
    public static void CullingMaskSwitch(PanelType panelType, bool enable)
    {
        if (m_mainCamera != null)
        {
            // ToLayer gives one layer index, for example 9, which makes mask 512. The expression
            // clears that bit and sets it again only when enable is true, leaving other layers as
            // they are.
            var mask = 1 << panelType.ToLayer();
            m_mainCamera.cullingMask = (m_mainCamera.cullingMask & ~mask) | (enable ? mask : 0);	// NOTE:カメラのカリング設定をオンオフ
        }
    }
    /// <summary>
    /// 指定Panelのイベント受信レイヤーをオンオフさせる
    /// </summary>
    public static void EventMaskSwitch(PanelType panelType, bool enable)
    {
        if (m_uiCamera != null)
        {
            var mask = 1 << panelType.ToLayer();
            // Same single-bit switch as CullingMaskSwitch, applied to the layers the UICamera
            // accepts events from.
            m_uiCamera.eventReceiverMask = (m_uiCamera.eventReceiverMask & ~mask) | (enable ? mask : 0);	// NOTE:カメラのイベント受信設定をオンオフ
        }
    }
    /// <summary>
    /// Returns false both when the layer bit is off and when no main camera is cached.
    /// </summary>
    public static bool IsCullingMaskEnable(PanelType panelType)
    {
        if (m_mainCamera != null)
        {
            var mask = 1 << panelType.ToLayer();
            return ((m_mainCamera.cullingMask & mask) == 0) ? false : true;
        }
        return false;
    }
    public static bool IsEventMaskEnable(PanelType panelType)
    {
        if (m_uiCamera != null)
        {
            var mask = 1 << panelType.ToLayer();
            return ((m_uiCamera.eventReceiverMask & mask) == 0) ? false : true;
        }
        return false;
    }

    /// <summary>
    /// グループの開始
    /// </summary>
    public static void BeginGroup(string group)
    {
        // A second BeginGroup replaces the first rather than nesting. The name applies to every
        // later instantiation without its own group until EndGroup.
        m_Group = group;
    }

    /// <summary>
    /// グループの終了
    /// </summary>
    public static void EndGroup()
    {
        m_Group = null;
    }

    /// <summary>
    /// 指定したパネルが存在するかどうか
    /// </summary>
    public static bool IsExist(string name)
    {
        // Checks only the key, so it also returns true for a registered object that has since been
        // destroyed.
        if (!m_UiList.ContainsKey(name))
            return false;

        return true;
    }

    public static bool IsExist(GameObject go)
    {
        if (!m_UiList.ContainsValue(go))
            return false;

        return true;
    }


    /// <summary>
    /// 指定したグループの削除
    /// </summary>
    public static void ClearGroup(string group)
    {
        // Walks backwards so removals do not shift entries not yet visited. Destroyed tags compare
        // equal to null and are dropped along the way.
        for (int ii = m_GroupList.Count - 1; 0 <= ii; --ii)
        {
            UIGroup g = m_GroupList[ii];
            if (g == null)
            {
                m_GroupList.Remove(g);
                continue;
            }

            if (!g.IsEqualGroup(group))
                continue;

            m_GroupList.Remove(g);
            m_UiList.Remove(g.gameObject.name);
            // Unity's Destroy takes effect at the end of the frame, so objects destroyed here are
            // not yet null for the sweep below. The sweep only catches entries already gone.
            GameObject.Destroy(g.gameObject);
        }

        // オブジェクトが削除されてたら削除する
        List<string> del = new List<string>();
        foreach (KeyValuePair<string, GameObject> pair in m_UiList)
        {
            if (pair.Value == null)
                del.Add(pair.Key);
        }

        foreach (string key in del)
        {
            m_UiList.Remove(key);
        }
    }

    /// <summary>
    /// UIの追加。
    /// 既存の場合は名前に0を付けて重複しないようにする
    /// </summary>
    public static void AppendUIObject(GameObject go)
    {
        // The object itself is renamed, so its name stays equal to its key. For example, "menu"
        // becomes "menu0" when "menu" is taken, then "menu00". A key whose object is destroyed
        // (null) is overwritten instead.
        while (m_UiList.ContainsKey(go.name) && m_UiList[go.name] != null)
        {
            go.name = go.name + "0";
        }
        m_UiList[go.name] = go;
    }


    /// <summary>
    /// 指定したUIの削除
    /// </summary>
    public static void RemoveUIObject(string name)
    {
        if (!m_UiList.ContainsKey(name))
            return;

        GameObject go = m_UiList[name];
        // A destroyed entry yields an empty array, so its key is still removed.
        UIGroup[] groups = go != null ? go.GetComponentsInChildren<UIGroup>() : new UIGroup[0];
        foreach (UIGroup g in groups) { m_GroupList.Remove(g); }
        m_UiList.Remove(name);
        GameObject.Destroy(go);
    }


    /// <summary>
    /// 指定したUIの削除。未登録の場合はそのまま破棄します
    /// </summary>
    public static void RemoveUIObject(GameObject go)
    {
        // Objects that are not registered are still destroyed.
        if (!m_UiList.ContainsValue(go))
        {
            GameObject.Destroy(go);
            return;
        }

        // Fetched by go's name, which AppendUIObject made equal to its key.
        GameObject tmp = m_UiList[go.name];

        UIGroup[] groups = tmp.GetComponentsInChildren<UIGroup>();
        foreach (UIGroup g in groups) { m_GroupList.Remove(g); }
        m_UiList.Remove(go.name);
        GameObject.Destroy(tmp);
        tmp = null;
    }

    /// <summary>
    /// 全クリア
    /// </summary>
    public static void Clear()
    {
        // Destroys only panels on the ui_main layer; dialog, system and other panels stay listed.
        // m_UiList and m_GroupList are left unchanged.
        int layerMain = LayerMask.NameToLayer("ui_main");

        // Iterates backwards because matching panels are removed inside the loop; null panels are
        // skipped, not removed.
        for (int i = m_panelList.Count - 1; i >= 0; --i)
        {
            if (m_panelList[i] == null)
            {
                continue;
            }
            if (m_panelList[i].gameObject == null)
            {
                continue;
            }
            if (m_panelList[i].gameObject.layer == layerMain)	// NOTE:MainPanelのみ対象
            {
                GameObject.Destroy(m_panelList[i].gameObject);
                m_panelList.Remove(m_panelList[i]);
            }
        }
    }

    /// <summary>
    /// マルチタッチ有効
    /// </summary>
    public static void EnabledMultiTouch()
    {
        // Does nothing before the singleton exists.
        if (SingletonBase<UIManager>.Instance == null)
            return;

        // Covers every UICamera under the manager, including those in ui_root.
        UICamera[] cams = SingletonBase<UIManager>.Instance.GetComponentsInChildren<UICamera>();
        foreach (UICamera c in cams)
        {
            c.allowMultiTouch = true;
        }
    }

    /// <summary>
    /// マルチタッチ無効
    /// </summary>
    public static void DisabledMultiTouch()
    {
        if (SingletonBase<UIManager>.Instance == null)
            return;

        UICamera[] cams = SingletonBase<UIManager>.Instance.GetComponentsInChildren<UICamera>();
        foreach (UICamera c in cams)
        {
            c.allowMultiTouch = false;
        }
    }

    /// <summary>
    /// get camera position
    /// </summary>
    public static bool GetCameraPosition(Camera other, Vector3 ref_pos, out Vector3 out_pos)
    {
        if (m_mainCamera == null)
        {
            out_pos = Vector3.zero;
            return false;
        }
        // Projects ref_pos to screen space through other, then back to world space through the
        // main camera. The screen point's z, its distance from other, becomes the depth in front
        // of the main camera.
        out_pos = m_mainCamera.ScreenToWorldPoint(other.WorldToScreenPoint(ref_pos));
        return true;
    }

    /// <summary>
    /// GameObject instance
    /// </summary>
    public static GameObject InstantiateObj(GameObject obj, Transform parent, string group = "", PanelType panelType = PanelType.Main)
    {
        // An empty group falls back to the name set by BeginGroup inside _Instantiate.
        return _Instantiate(obj, parent, panelType, group);
    }

    /// <summary>
    /// instance
    /// </summary>
    public static GameObject Instantiate(PanelType type, UnityEngine.Object obj)
    {
        if (m_Root == null)
            return null;

        return _Instantiate(obj, m_Root.transform, type);
    }

    /// <summary>
    /// パネルTypeのインスタンス
    /// </summary>
    public static GameObject InstantiatePanel(string path, Transform parent, string groupName = "")
    {
        return _Instantiate(path, parent, PanelType.Main, groupName);
    }

    public static GameObject InstantiatePanel(string path, string groupName = "")
    {
        if (m_Root == null)
            return null;

        return _Instantiate(path, m_Root.transform, PanelType.Main, groupName);
    }

    /// <summary>
    /// ダイアログtypeのインスタンス
    /// </summary>
    public static GameObject InstantiateDialog(string path)
    {
        // Parents under the dialog panel found in Initialize and tags the object with the group
        // "dialog".
        return _Instantiate(path, m_dialogRoot.transform, PanelType.Dialog, "dialog");
    }

    public static GameObject InstantiateDialog(string path, string groupName)
    {
        return _Instantiate(path, m_dialogRoot.transform, PanelType.Dialog, groupName);
    }

    /// <summary>
    /// ルートにプレハブを生成する
    /// </summary>
    public static GameObject InstantiateRoot(string path)
    {
        // A null name keeps the prefab's name without "(Clone)".
        return InstantiateRoot(path, null);
    }
    public static GameObject InstantiateRoot(string path, string name)
    {
        return InstantiateRoot(ResourceLoader.Load(path), name);
    }
    public static GameObject InstantiateRoot(UnityEngine.Object obj, string name)
    {
        return _InstantiateRoot(obj, name);
    }

    /// <summary>
    /// 当たり判定
    /// </summary>
    public static bool TryGetHit(ref Vector2 screen_pos, out RaycastHit? hit)
    {
        // Builds a layer mask from child cameras that look like plain UI cameras: orthographic
        // with size 1, at local origin with no rotation, and without UIDraggableCamera or
        // UIViewport.
        Camera[] children = SingletonBase<UIManager>.Instance.GetComponentsInChildren<Camera>();
        int mask = 0;

        foreach (Camera c in children)
        {
            if (c.GetComponent<UIDraggableCamera>() != null)
                continue;

            if (c.GetComponent<UIViewport>() != null)
                continue;

            if (!c.orthographic)
                continue;

            if (c.orthographicSize != 1f)
                continue;

            if (c.transform.localPosition != Vector3.zero)
                continue;

            if (c.transform.localRotation != Quaternion.identity)
                continue;

            mask |= 1 << c.gameObject.layer;
        }

        RaycastHit h;

        // The ray is always cast from the main camera, against colliders on the collected layers;
        // a mask of 0 hits nothing.
        Camera cam = m_mainCamera;
        Ray ray = cam.ScreenPointToRay(screen_pos);

        if (Physics.Raycast(ray, out h, Mathf.Infinity, mask))
        {
            // Returned as a nullable, so a miss yields null instead of a default RaycastHit.
            hit = h;
            return true;
        }

        hit = null;
        return false;
    }

    /// <summary>
    ///  NGUI専用の当たり判定
    /// </summary>
    public static bool TryGetHitNGUI(Vector2 screen_pos, GameObject target)
    {
        RaycastHit hit;
        if (UICamera.Raycast(screen_pos, out hit))
        {
            if (hit.collider.gameObject.Equals(target))	// NOTE:キャッシュがNullになるのでEqualsを使用。
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 当たり判定
    /// </summary>
    public static bool IsHit(ref Vector2 screen_pos)
    {
        // Uses the same camera filter as TryGetHit, but any qualifying camera adds the same four
        // fixed UI layers. The mask is therefore either 0 or exactly those layers.
        Camera[] children = SingletonBase<UIManager>.Instance.GetComponentsInChildren<Camera>();
        int mask = 0;

        foreach (Camera c in children)
        {
            if (c.GetComponent<UIDraggableCamera>() != null)
                continue;

            if (c.GetComponent<UIViewport>() != null)
                continue;

            if (!c.orthographic)
                continue;

            if (c.orthographicSize != 1f)
                continue;

            if (c.transform.localPosition != Vector3.zero)
                continue;

            if (c.transform.localRotation != Quaternion.identity)
                continue;

            mask |= 1 << LayerMask.NameToLayer("ui_main");
            mask |= 1 << LayerMask.NameToLayer("ui_dialog");
            mask |= 1 << LayerMask.NameToLayer("ui_system");
            mask |= 1 << LayerMask.NameToLayer("ui_object");
        }

        Camera cam = m_mainCamera;
        Ray ray = cam.ScreenPointToRay(screen_pos);

        RaycastHit h;

        if (Physics.Raycast(ray, out h, Mathf.Infinity, mask))
        {
            return true;
        }

        return false;
    }

    public static bool IsHit(string layer, ref Vector2 screen_pos)
    {
        Camera cam = m_mainCamera;
        // Delegates to the Camera overload with the main camera, so the hit layer is that camera's
        // own layer.
        return IsHit(cam, ref screen_pos);
    }

    public static bool IsHit(Camera cam, ref Vector2 screen_pos)
    {
        if (cam == null)
            return false;

        // A camera with no child transforms returns false without casting.
        if (cam.transform.childCount <= 0)
            return false;

        Ray ray = cam.ScreenPointToRay(screen_pos);

        RaycastHit h;

        // Only colliders on the camera's own layer count.
        if (Physics.Raycast(ray, out h, Mathf.Infinity, (1 << cam.gameObject.layer)))
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// uiのゲームオブジェクトを取る
    /// </summary>
    public static GameObject GetUIObject(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Splits at the first slash: "menu/button/icon" looks up the registered "menu", then its
        // child path "button/icon" with Transform.Find.
        int index = name.IndexOf('/');
        if (index >= 0)
        {
            string ui_name = name.Substring(0, index);
            string sub_name = name.Substring(index + 1);
            if (!m_UiList.ContainsKey(ui_name)) return null;
            if (m_UiList[ui_name] == null) return null;
            Transform trans = m_UiList[ui_name].transform.Find(sub_name);
            if (trans == null) return null;
            return trans.gameObject;
        }
        else
        {
            if (!m_UiList.ContainsKey(name)) return null;
            // Can return a destroyed (null) object whose key is still registered.
            return m_UiList[name];
        }
    }

    /// <summary>
    /// Forgets the object and its group tags without destroying it.
    /// </summary>
    public static void Unset(string name)
    {
        if (!m_UiList.ContainsKey(name))
            return;

        UIGroup[] groups = m_UiList[name].GetComponentsInChildren<UIGroup>();
        foreach (UIGroup g in groups) { m_GroupList.Remove(g); }

        m_UiList.Remove(name);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize()
    {
        // Camera lookups below take the first Camera and UICamera found under the cloned root.
        GameObject root = UnityEngine.Object.Instantiate(ResourceLoader.Load("Assets/Resources/Prefabs/System/ui_root.prefab")) as GameObject;

        // メインカメラを取得
        m_mainCamera = root.GetComponentInChildren<Camera>();
        m_uiCamera = root.GetComponentInChildren<UICamera>();

        root.transform.parent = this.transform;
        root.name = "ui_root";

        m_Root = root.GetComponent<UIRoot>();

        // 上下左右枠はクリッピング範囲よりも小さい縦or横を持つので使用できない
        root.transform.Find("02_system_panel/anc_bottom/frame_bottom").gameObject.SetActive(false);
        root.transform.Find("02_system_panel/anc_left/frame_left").gameObject.SetActive(false);
        root.transform.Find("02_system_panel/anc_right/frame_right").gameObject.SetActive(false);
        root.transform.Find("02_system_panel/anc_top/frame_top").gameObject.SetActive(false);

        // Indicatorを追加
        SystemFunction.Instantiate("Assets/Resources/Prefabs/Indicator/panel_indicator.prefab", root.transform.Find("02_system_panel/anc_center"));

        // パネルリストを取得
        m_panelList.AddRange(GetComponentsInChildren<UIPanel>());		// NOTE:Panelリスト

        // ダイアログが入ったパネルを取得
        foreach (var panel in m_panelList)	// NOTE:Panelを取得
        {
            if (panel == null)
                continue;
            // The first panel whose name contains "dialog" becomes the dialog root.
            // InstantiateDialog and the first PushDialog depend on it.
            if (panel.name.Contains("dialog"))
            {
                m_dialogRoot = panel.gameObject;
                break;
            }
        }

        // メインパネルのイベントを有効にしておく
        EventMaskSwitch(PanelType.Main, true);

        if (m_InitializedDelegate != null)
            m_InitializedDelegate();
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    public void Termination()
    {
        // NOTE: 下記EVENT MASK有効化はカットシーン開始時にDisableにされた状態で残ったケースが有った為実施
        EventMaskSwitch(PanelType.Main, true);

        m_Group = null;

        m_UiList.Clear();
        m_GroupList.Clear();
        m_dialogStack.Clear();

        m_Root = null;

        // Destroys every child, including ui_root, walking backwards by index.
        for (int ii = base.transform.childCount - 1; 0 <= ii; --ii)
        {
            Transform trans = base.transform.GetChild(ii);
            GameObject.Destroy(trans.gameObject);
        }
    }

    /// <summary>
    /// Calls are compiled out unless DEBUG_LOG_OUT is defined; the loops only count entries.
    /// </summary>
    [Conditional("DEBUG_LOG_OUT")]
    public static void DebugLog()
    {
        int i = 0;
        foreach (KeyValuePair<string, GameObject> iter in m_UiList)
        {
            i++;
        }

        i = 0;
        foreach (UIGroup iter in m_GroupList)
        {
            i++;
        }
    }

    /// <summary>
    /// Awake時に呼ばれる生成処理
    /// </summary>
    protected override void OnSingletonAwake()
    {
        // 初期化処理
        Initialize();
    }

    /// <summary>
    /// 破棄時に呼ばれる処理
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        // 終了処理
        Termination();
    }

    /// <summary>
    /// instantiate
    /// </summary>
    private static GameObject _Instantiate(string path, Transform trs, PanelType panelType = PanelType.Main, string groupName = "")
    {
        // A path that fails to load returns null without registering anything.
        UnityEngine.Object obj = ResourceLoader.Load(path);
        if (obj == null)
        {
            return null;
        }
        return _Instantiate(obj, trs, panelType, groupName);
    }

    private static GameObject _Instantiate(UnityEngine.Object obj, Transform trs, PanelType panelType = PanelType.Main, string groupName = "")
    {
        if (obj == null)
        {
            return null;
        }

        GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
        // Unity appends "(Clone)" to instantiated names; removing it makes the registry key match
        // the prefab name.
        go.name = go.name.Replace("(Clone)", string.Empty);

        // An explicit groupName wins over m_Group, and at most one UIGroup is added. The component
        // is left disabled and kept in m_GroupList as a tag.
        if (!groupName.IsNullOrEmpty())
        {
            var group = go.AddComponent<UIGroup>();
            group.Group = groupName;
            group.enabled = false;
            m_GroupList.Add(group);
        }
        else if (!string.IsNullOrEmpty(m_Group))
        {
            UIGroup group = go.AddComponent<UIGroup>();
            group.Group = m_Group;
            group.enabled = false;
            m_GroupList.Add(group);
        }

        // その前に位置やスケール情報退避
        Vector3 pos = go.transform.localPosition;
        Vector3 euler = go.transform.localEulerAngles;
        Vector3 scale = go.transform.localScale;

        // instance
        go.transform.parent = trs;
        go.transform.localPosition = pos;
        go.transform.localEulerAngles = euler;
        go.transform.localScale = scale;

        // CML Layerの設定
        NGUITools.SetLayer(go, panelType.ToLayer());

        AppendUIObject(go);

        return go;
    }

    /// <summary>
    /// instance
    /// </summary>
    private static GameObject _InstantiateRoot(UnityEngine.Object obj, string name)
    {
        GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
        if (string.IsNullOrEmpty(name))
        {
            go.name = go.name.Replace("(Clone)", string.Empty);
        }
        else
        {
            go.name = name;
        }

        if (!string.IsNullOrEmpty(m_Group))
        {
            UIGroup group = go.AddComponent<UIGroup>();
            group.Group = m_Group;
            group.enabled = false;
            m_GroupList.Add(group);
        }

        // Parented under the manager itself rather than the UI root, and no layer is set.
        go.transform.parent = SingletonBase<UIManager>.Instance.transform;
        AppendUIObject(go);

        return go;
    }
    #region Dialog
    /// <summary>
    /// PanelのDepthを制御して、スタックする
    /// </summary>
    public static bool PushDialog(CommonDialog newFrontDialog)
    {
        // スタックが無ければ何もしない
        if (m_dialogStack == null)
        {
            return false;
        }

        // ダイアログスタック取得
        if (m_dialogStack.Count > 0)
        {
            CommonDialog frontDialog = m_dialogStack.Peek();
            // For example, a top dialog at depth 8005 gives the new dialog 8006; a null top gives
            // 8001.
            int newDepth = frontDialog != null ? frontDialog.PanelDepth + 1 : 8001;

            // Keeps the depth at or above DialogDepthDefault.
            if (8001 > newDepth) // 表示が他UIに隠れないように調整
            {
                newDepth = DialogDepthDefault;
            }

            // The covered dialog stops taking events, so only the new top one responds.
            if (frontDialog != null)
                frontDialog.SetEventEnabled(false);
            newFrontDialog.PanelDepth = newDepth;
        }
        else
        {
            // ダイアログパネルが初めてスタックに入る場合
            int newDepth = Mathf.Max(m_dialogRoot.GetComponent<UIPanel>().depth + 1, DialogDepthDefault);
            newFrontDialog.PanelDepth = newDepth;
            EventMaskSwitch(PanelType.Main, false);
        }

        // NOTE:スタックPush
        m_dialogStack.Push(newFrontDialog);
        return true;
    }

    /// <summary>
    /// PanelのUIをpopして、下にあるパネルを有効にする
    /// </summary>
    public static CommonDialog PopDialog()
    {
        if (m_dialogStack == null)
        {
            return null;
        }
        if (m_dialogStack.Count <= 0)
        {
            return null;
        }

        // The popped dialog's depth and event state are left unchanged; only the new top dialog is
        // re-enabled.
        CommonDialog frontDialog = m_dialogStack.Pop();
        if (m_dialogStack.Count > 0)
        {
            if (m_dialogStack.Peek() != null)
                m_dialogStack.Peek().SetEventEnabled(true);
        }
        else
        {
            // The last dialog is gone, so main panel input is restored, undoing the first push.
            EventMaskSwitch(PanelType.Main, true);
        }

        return frontDialog;
    }

    /// <summary>
    /// 現在のダイアログスタックの一番上のダイアログを返す
    /// </summary>
    public static CommonDialog GetPeekDialog()
    {
        if (m_dialogStack == null)
        {
            return null;
        }
        if (m_dialogStack.Count <= 0)
        {
            return null;
        }
        // Returns the top dialog without removing it.
        return m_dialogStack.Peek();
    }
    #endregion

}
