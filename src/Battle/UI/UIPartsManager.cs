/*
 * Keeps pools of battle UI parts (mana icons, damage texts, status messages, treasure icons) as
 * instances parked under a hidden panel. Setup is deferred: Update runs procedure, whose Func
 * starts as WaitUIManager, switches to Initialize once UIManager exists, then to the empty
 * WaitRequest. Until Initialize has run, the static Take methods return null and Release destroys
 * the object instead of pooling it. Released parts go back under the hidden panel. On singleton
 * destruction every buffer is released and the UI group is cleared.
 */
namespace Battle.UI
{
    using UnityEngine;
    using Battle;

    /// <summary>
    /// UIパーツ(要素)を管理するクラス
    /// </summary>
    public class UIPartsManager : SingletonBase<UIPartsManager>
    {
        // パス
        private const string UIGroupName = "battle";
        /// <summary>
        /// Panel created in the battle UI group and kept inactive; it serves only as the parent for
        /// pooled instances.
        /// </summary>
        private const string ManagerPanelPrefabPath = "Assets/Design/Prefabs/Battle/panel_ui_parts_buffer.prefab";
        private const string DebugUIPartsInfoPrefabPath = "Assets/Resources/Prefabs/Debug/debug_ui_parts_info.prefab";
        private const string ManaIconPrefabPath = "Assets/Design/Prefabs/Battle/mana_icon.prefab";
        private const string DamageTextPrefabPath = "Assets/Design/Prefabs/Battle/damage_text.prefab";
        private const string StatusMessagePrefabPath = "Assets/Design/Prefabs/Battle/status_message.prefab";
        private const string TreasureIconPrefabPath = "Assets/Design/Prefabs/Battle/treasure_icon.prefab";
        
        /// <summary>
        /// Number of instances created per buffer in Initialize.
        /// </summary>
        public const int DefaultManaIconBufferSize = 15;
        public const int DefaultTxtDamageBufferSize = 20;
        public const int DefaultStatusMessageBufferSize = 20;
        public const int DefaultTreasureIconBufferSize = 5;

        /// <summary>
        /// Created in OnSingletonAwake; its Func is switched from WaitUIManager to Initialize to
        /// WaitRequest, so setup runs at most once.
        /// </summary>
        private Procedure procedure;

        // 管理用Panel
        private GameObject managerPanel;
        /// <summary>
        /// Parent that ReleaseInstance returns parts to; it is only set once Initialize has run.
        /// </summary>
        private Transform managerPanelTrans;

        /// <summary>
        /// Becomes true only at the end of Initialize, after all four buffers exist.
        /// </summary>
        private bool isInitialized;

        // パーツのインスタンスを生成、保持するバッファ
        private UIPartsBuffer<ManaIcon> manaIconBuffer = new UIPartsBuffer<ManaIcon>();
        /// <summary>
        /// Each buffer is filled in Initialize and emptied in Termination or, for damage texts, in
        /// ReleaseTxtBuffer.
        /// </summary>
        private UIPartsBuffer<TxtDamage> txtDamageBuffer = new UIPartsBuffer<TxtDamage>();
        private UIPartsBuffer<StatusMessage> statusMessageBuffer = new UIPartsBuffer<StatusMessage>();
        private UIPartsBuffer<TreasureIcon> treasureIconBuffer = new UIPartsBuffer<TreasureIcon>();


        #region プロパティ

        /// <summary>
        /// False both when no singleton exists and before deferred initialization has finished.
        /// </summary>
        public static bool IsInitialized
        {
            get
            {
                return Instance != null ? Instance.isInitialized : false;
            }
        }

        // 現在のバッファのサイズ
        public static int StatusMessageCurrentSize
        {
            get
            {
                // Reports 0 rather than throwing when no singleton exists.
                return (Instance != null) ? Instance.statusMessageBuffer.Size : 0;
            }
        }

        public static int ManaIconCurrentSize
        {
            get
            {
                return (Instance != null) ? Instance.manaIconBuffer.Size : 0;
            }
        }

        public static int TxtDamageCurrentSize
        {
            get
            {
                return (Instance != null) ? Instance.txtDamageBuffer.Size : 0;
            }
        }

        public static int TreasureIconCurrentSize
        {
            get
            {
                return (Instance != null) ? Instance.treasureIconBuffer.Size : 0;
            }
        }

        #endregion

        #region インスタンス取得

        /// <summary>
        /// ステータスメッセージUIを取得する
        /// </summary>
        public static StatusMessage TakeStatusMessage(Transform parent = null)
        {
            // Before initialization there is no buffer to take from, so callers get null.
            if (IsInitialized == true)
            {
                // Take can yield null; callers must handle a null result as well as the
                // uninitialized case.
                var instance = Instance.statusMessageBuffer.Take();

                if (instance != null)
                {
                    instance.gameObject.SetParent(parent);
                    return instance;
                }
            }

            // Callers get null when the manager is not initialized or the buffer gave nothing.
            return null;
        }

        /// <summary>
        /// ダメージTextUIを取得する
        /// </summary>
        public static TxtDamage TakeTxtDamage(Transform parent = null)
        {
            if (IsInitialized == true)
            {
                var instance = Instance.txtDamageBuffer.Take();

                if (instance != null)
                {
                    instance.gameObject.SetParent(parent);
                    return instance;
                }
            }

            return null;
        }

        /// <summary>
        /// マナアイコンUIを取得する
        /// </summary>
        public static ManaIcon TakeManaIcon(Transform parent = null)
        {
            if (IsInitialized == true)
            {
                ManaIcon instance = Instance.manaIconBuffer.Take();

                if (instance != null)
                {
                    instance.gameObject.SetParent(parent);
                    return instance;
                }
            }

            return null;
        }

        /// <summary>
        /// トレジャーアイコンUIを取得する
        /// </summary>
        public static TreasureIcon TakeTreasureIcon(Transform parent = null)
        {
            if (IsInitialized == true)
            {
                var instance = Instance.treasureIconBuffer.Take();

                if (instance != null)
                {
                    instance.gameObject.SetParent(parent);
                    return instance;
                }
            }

            return null;
        }


        /// <summary>
        /// UIパーツのインスタンスを解放する
        /// </summary>
        public static void Release<Type>(Type instance) where Type : MonoBehaviour, IBufferable
        {
            // Initialized: the instance is returned to the pool. Otherwise a non-null instance is
            // destroyed, because there is no panel to park it under.
            if(IsInitialized == true)
                Instance.ReleaseInstance<Type>(instance);
            else if (instance != null)
                Destroy(instance.gameObject);
        }
        #endregion


        #region Override

        protected override void OnSingletonAwake()
        {
            // Setup waits for UIManager, because Initialize needs it to create the panel.
            procedure = new Procedure(WaitUIManager);
        }

        protected override void OnSingletonDestroy()
        {
            // Buffers and the UI group are freed together with the singleton.
            Termination();
        }

        #endregion

        #region 終了
        /// <summary>
        /// 終了処理を行う
        /// </summary>
        void Termination()
        {
            // バッファを解放する
            manaIconBuffer.ReleaseAllBuffer();
            // Every pool is emptied before the group clear removes the hidden panel they were
            // parked under.
            txtDamageBuffer.ReleaseAllBuffer();
            statusMessageBuffer.ReleaseAllBuffer();
            treasureIconBuffer.ReleaseAllBuffer();
            
            // グループのを削除する
            UIManager.ClearGroup(UIGroupName);
        }

        #endregion

        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {
            // Calls the current step each frame; after setup this is the empty WaitRequest.
            if (procedure != null)
                procedure.Execute();
        }

        /// <summary>
        /// UIManagerを待機する
        /// </summary>
        void WaitUIManager()
        {
            // Polled every frame until UIManager exists; the next frame then runs Initialize.
            if (UIManager.Instance != null)
                procedure.Func = Initialize;
        }

        /// <summary>
        /// 初期化を行う
        /// </summary>
        void Initialize()
        {
            // グループを開く
            UIManager.BeginGroup(UIGroupName);

            // Panelをレイヤー階層に追加
            managerPanel = UIManager.InstantiatePanel(ManagerPanelPrefabPath);

            // 確保したインスタンスは、管理することが目的で表示する必要がないので非表示
            managerPanel.SetActive(false);

            // 参照をキャッシュしておく
            managerPanelTrans = managerPanel.transform;

            // バッファを確保する 
            manaIconBuffer.Create(DefaultManaIconBufferSize, ResourceLoader.Load(ManaIconPrefabPath) as GameObject, managerPanelTrans);
            // Each pool gets its default count of instances of its loaded prefab, parented to the
            // hidden panel.
            txtDamageBuffer.Create(DefaultTxtDamageBufferSize, ResourceLoader.Load(DamageTextPrefabPath) as GameObject, managerPanelTrans);
            statusMessageBuffer.Create(DefaultStatusMessageBufferSize, ResourceLoader.Load(StatusMessagePrefabPath) as GameObject, managerPanelTrans);
            treasureIconBuffer.Create(DefaultTreasureIconBufferSize, ResourceLoader.Load(TreasureIconPrefabPath) as GameObject, managerPanelTrans);

            // グループを閉じる
            UIManager.EndGroup();

            // Set after the buffers exist so that no Take call reaches an unfilled buffer.
            isInitialized = true;

            // Moves to the empty step so Initialize is not run again.
            procedure.Func = WaitRequest;
        }

        /// <summary>
        /// 要請を待機する
        /// </summary>
        void WaitRequest()
        {

        }

        /// <summary>
        /// インスタンスの解放を行う
        /// </summary>
        void ReleaseInstance<Type>(Type instance) where Type : MonoBehaviour, IBufferable
        {
            // A null instance is ignored. Otherwise it is notified so it can reset, then moved
            // back under the hidden panel.
            if (instance != null)
            {
                // 開放イベントコール
                instance.OnReleaseInstance();

                // 親を管理用Panelに
                instance.gameObject.SetParent(managerPanelTrans);
            }
        }

        /// <summary>
        /// Empties only the damage-text pool; the other pools are left as they are.
        /// </summary>
        public void ReleaseTxtBuffer()
        {
            txtDamageBuffer.ReleaseAllBuffer();
        }
    }
}
