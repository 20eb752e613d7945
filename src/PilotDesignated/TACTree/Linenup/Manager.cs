/*
 * Shows a pilot's TAC tree lineup in a popup window, one at a time. The static Setup instantiates
 * the prefab into its group and sets its layer. It stores the pilot id, base data and close
 * callback on the instance, then opens the window after the tree view is initialised. Closing the
 * window calls Clear, which clears the group and drops the static instance, so IsOpen turns false
 * and Setup can run again.
 */
using UnityEngine;

namespace PilotDesignated.TACTree.Linenup
{
    public class Manager : MonoBehaviour
    {
        // UI
        [SerializeField] WindowBase                 m_window       = null;
        [SerializeField] PilotDesignated.TACTree.TreeView.Manager   m_treeViewMngr = null;

        // Pilot
        private int                 m_pilotChipBaseId   = 0;
        private SSvPilotChipBaseData m_pilotBase         = null;


        // 閉じたときのコールバック
        private System.Action<SSvInventoryPilotChip, SSvCard> m_onCloseAction = null;

        #region static method

        private const string path = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_TACtree_lineup.prefab";
        private const string group = "PilotDesignatedTACTree";
        private const string layer = "ui_object";

        private static Manager m_instance = null;

        /// <summary>
        /// 開いているかどうかのチェック
        /// </summary>
        public static bool IsOpen
        {
            get { return (m_instance != null) ? true : false; }
        }

        void Start()
        {
        }

        /// <summary>
        /// 指定したパイロットのツリーを表示する
        /// </summary>
        /// <param name="pilotChipBaseId_">パイロットの基礎データID</param>
        /// <param name="OnCloseAction_">閉じた後にコールバックする関数</param>
        public static void Setup(int pilotChipBaseId_, System.Action<SSvInventoryPilotChip, SSvCard> OnCloseAction_ = null)
        {
            // While a window is open, further Setup calls return at once and their id and callback
            // are ignored.
            if (m_instance != null)
            {
                return;
            }

            // アーカイブを読み込んでプレハブのインスタンスを作成
            var obj = UIManager.InstantiatePanel(path, group);
            obj.SetLayerRecrusively(LayerMask.NameToLayer(layer));

            m_instance = obj.GetComponent<Manager>();
            m_instance.m_pilotChipBaseId = pilotChipBaseId_;
            m_instance.m_pilotBase = DataContext.GetPilotChipBaseData( m_instance.m_pilotChipBaseId, false );
            m_instance.m_onCloseAction = OnCloseAction_;

            // InitDisp runs inside this call, so m_pilotBase must already be set above.
            m_instance.OnFinishedAllRequest();
        }

        public static void Clear()
        {
            UIManager.ClearGroup(group);
            // Clearing the instance is what lets the next Setup create a new window.
            m_instance = null;

            Window.Clear();
        }
        #endregion

        #region MonoBehaviour

        void OnDestroy()
        {
            StopAllCoroutines();
        }

        #endregion

        #region private method

        /// <summary>
        /// ウィンドウが閉じたとき
        /// </summary>
        private void OnFinishedClose(WindowBase base_)
        {
            Clear();
        }
        /// <summary>
        /// 表示用のデータをセットしてWindowを表示する
        /// </summary>
        private void OnFinishedAllRequest()
        {
            // Window表示をする
            InitDisp();
            m_window.gameObject.SetActive( true );
            // The delegates are set before Open, so closing always goes through Clear.
            m_window.ClosedDelegate = OnFinishedClose;
            m_window.OpenedDelegate = OnFinishedOpen;
            m_window.Open(SECommonDef.NONE,true);
        }

        /// <summary>
        /// Window表示が終わったとき
        /// </summary>
        /// <param name="window_"></param>
        private void OnFinishedOpen(WindowBase window_)
        {
        }

        /// <summary>
        /// 表示前の初期化を行う
        /// </summary>
        private void InitDisp()
        {
            // The pilot's skill_table_id is cast directly to the tree view's Pattern enum to
            // choose the layout.
            m_treeViewMngr.InitDispLineup(m_pilotChipBaseId, (PilotDesignated.TACTree.TreeView.Manager.Pattern)m_pilotBase.skill_table_id);
        }

        

        #endregion
    }
}
