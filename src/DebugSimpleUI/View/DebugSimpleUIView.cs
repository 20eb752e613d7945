/*
 * A debug panel with two grid areas, left and center, each under an ObjectTransformer root that
 * can snap or move between a default and an out position. Grids and other parts are found by the
 * tag stored in their Arg table. An empty tag means an area's default grid, and an unknown tag
 * clones that area's original grid. Work that must wait for Update, such as the first snap to the
 * default position, switching the visible grid or recalculating grids after a scale change, is
 * queued with AddFunction. Each such action removes itself through RemoveFunction.
 * InstantiatePanel and RemoveUIObject create and drop the panel through UIManager under one group
 * name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DebugSimpleUI.View
{
    // デバッグ用UI
    public class DebugSimpleUIView : MonoBehaviour
    {
        // 左右のプレハブ格納ノード
        [SerializeField] DebugSimpleUIViewGrid	    original_left_grid;
        /// <summary>
        /// These are templates that GetGrid and the Reset methods clone. They are never shown or
        /// changed themselves.
        /// </summary>
        [SerializeField] DebugSimpleUIViewGrid	    original_center_grid;

        // 左右のコントロールルート
        [SerializeField] ObjectTransformer          left_tr;
        [SerializeField] ObjectTransformer          center_tr;

        // 左右グリッドのコントロールUI
        [SerializeField] UISprite		            left_bg;
        [SerializeField] UISprite		            center_bg;

        /// <summary>
        /// Read by the SetCurrent*GridCore actions on the next Update, so the last tag set before
        /// then is the one applied.
        /// </summary>
        private string	                            center_grid_tag = null;
        private string	                            left_grid_tag = null;

        // デフォルトグリッド
        [SerializeField] DebugSimpleUIViewGrid	default_left_grid;
        /// <summary>
        /// Replaced by a fresh clone whenever the matching Reset method runs.
        /// </summary>
        [SerializeField] DebugSimpleUIViewGrid	default_center_grid;

        // 残りデフォルトゲームオブジェクトだがこれはnull防止。
        [SerializeField] GameObject parts_root;

        /// <summary>
        /// Actions that Update runs every frame. AddFunction ignores duplicates, so each action is
        /// queued at most once.
        /// </summary>
        private List<Action> function_list = new List<Action>();
        /// <summary>
        /// Removals are deferred to the next Update. A queued action calls RemoveFunction while
        /// Update is iterating function_list, and removing from a List mid-foreach would throw.
        /// </summary>
        private List<Action> remove_list = new List<Action>();

        private List<string> loaded_list = new List<string>();

        private const string UIPrefabPath = "Assets/Design/Prefabs/Debug/Panel/panel_debug_ui.prefab";
        private const string Group = "panel_debug_ui";
        private const string DEFALUT_LEFT_GRID_TAG = "Default_Left_Grid";
        private const string DEFALUT_CENTER_GRID_TAG = "Default_Center_Grid";

        /// <summary>
        /// Hides parts_root and tags both serialized default grids so tag lookups find them. It
        /// queues SetDefaultPos so positions snap on the first Update rather than during Awake.
        /// </summary>
        void Awake()
        {
            // UIはオフ
            parts_root.SetActive(false);

            InitDefaultGrid(default_left_grid, DEFALUT_LEFT_GRID_TAG);
            InitDefaultGrid(default_center_grid, DEFALUT_CENTER_GRID_TAG);


            // 開始フレームで開始位置へ戻すんだけどこの時点では戻さない。
            AddFunction(SetDefaultPos);
        }

        void Start()
        {
        }

        void Update()
        {
            // Pending removals are applied before any action runs. A self-removing action
            // therefore runs exactly once. For example, SetDefaultPos queued in Awake runs on the
            // first Update and is dropped at the start of the second.
            foreach (var key in remove_list)
            {
                if (key != null)
                {
                    function_list.Remove(key);
                }
            }

            remove_list.Clear();

            foreach (var act in function_list)
            {
                if (act != null) act();
            }
        }

        // オブジェクトの初期化
        public void ResetObject()
        {
            // Destroys every grid in both areas and clones fresh defaults. It then snaps positions
            // and clears background colours at once, not through the queue.
            ResetLeftGrid();
            ResetCenterGrid();

            SetDefaultPos();
            SetDefaultBg();
        }

        // テキストを取得
        public string GetInputText(string _tag)
        {
            // Inactive children are searched too. Left-area inputs come first, so when both areas
            // hold the tag the left one wins. Returns null if nothing matches.
            DebugSimpleUIViewInput[] left_inputs = left_tr.GetComponentsInChildren<DebugSimpleUIViewInput>(true);
            DebugSimpleUIViewInput[] center_inputs = center_tr.GetComponentsInChildren<DebugSimpleUIViewInput>(true);

            List<DebugSimpleUIViewInput> inputs = new List<DebugSimpleUIViewInput>();
            inputs.AddRangeSafely(left_inputs);
            inputs.AddRangeSafely(center_inputs);

            foreach (var view in inputs)
            {
                if (view.IsTag(_tag))
                {
                    return view.InputText;
                }
            }

            return null;
        }

        // テキストのをセット
        public void SetInputText(string _tag, string text)
        {
            // Unlike GetInputText, this sets every input carrying the tag, not just the first.
            DebugSimpleUIViewInput[] left_inputs = left_tr.GetComponentsInChildren<DebugSimpleUIViewInput>(true);
            DebugSimpleUIViewInput[] center_inputs = center_tr.GetComponentsInChildren<DebugSimpleUIViewInput>(true);

            List<DebugSimpleUIViewInput> inputs = new List<DebugSimpleUIViewInput>();
            inputs.AddRangeSafely(left_inputs);
            inputs.AddRangeSafely(center_inputs);

            foreach (var view in inputs)
            {
                if (view.IsTag(_tag))
                {
                    view.SetText(text);
                }
            }
        }
        
        public T GetParts<T>(string _tag) where T : DebugSimpleUIViewPartsBase
        {
            // Searches the whole panel, including inactive objects, and returns the first match in
            // hierarchy order, or null.
            T[] objs = this.gameObject.GetComponentsInChildren<T>(true);

            if (objs != null)
            {
                foreach (T obj in objs)
                {
                    if (obj.IsTag(_tag))
                    {
                        return obj;
                    }
                }
            }

            return null;
        }

        public List<T> GetPartsList<T>(string _tag) where T : DebugSimpleUIViewPartsBase
        {
            // Collects every part with the tag. The list is empty, not null, when none match.
            List<T> list = new List<T>();

            T[] objs = this.gameObject.GetComponentsInChildren<T>(true);

            if (objs != null)
            {
                foreach (T obj in objs)
                {
                    if (obj.IsTag(_tag))
                    {
                        list.AddSafely<T>(obj);
                    }
                }
            }

            return list;
        }

        public Dictionary<string, T> GetPartsList<T>(string[] _tag_list) where T : DebugSimpleUIViewPartsBase
        {
            // Keys are the tags from _tag_list that some part carries. Parts with other tags are
            // left out, and tags with no part get no key.
            Dictionary<string, T> list = new Dictionary<string, T>();

            T[] objs = this.gameObject.GetComponentsInChildren<T>(true);

            if (objs != null)
            {
                foreach (T obj in objs)
                {
                    foreach (string _tag in _tag_list)
                    {
                        if (obj.IsTag(_tag))
                        {
                            list.AddSafely(_tag, obj);
                        }
                    }
                }
            }

            return list;
        }

        public DebugSimpleUIViewGrid AddLeftGrid(
            DebugSimpleUIViewGrid.StartCallBack start_call_back = null,
            DebugSimpleUIViewGrid.OnEnableCallBack enable_call_back = null,
            string _tag = null
         )
        {
            // Despite the name, this returns an existing grid when one has the tag, or the default
            // grid for an empty tag. Only an unknown tag creates a new grid.
            DebugSimpleUIViewGrid ui = GetGrid(left_tr.gameObject,_tag);

            ui.SetStartCallBack(start_call_back);
            ui.SetOnEnableCallBack(enable_call_back);

            return ui;
        }

        public DebugSimpleUIViewGrid AddCenterGrid(
            DebugSimpleUIViewGrid.StartCallBack callBack = null,
            DebugSimpleUIViewGrid.OnEnableCallBack enable_call_back = null,
            string _tag = null
        )
        {
            // Center-area counterpart of AddLeftGrid, with the same lookup and creation rules.
            DebugSimpleUIViewGrid ui = GetGrid(center_tr.gameObject, _tag);

            ui.SetStartCallBack(callBack);
            ui.SetOnEnableCallBack(enable_call_back);

            return ui;
        }
        public void SetCurrentLeftGrid(string _tag = DEFALUT_LEFT_GRID_TAG)
        {
            // KEYにあった状態へ変更
            left_grid_tag = _tag;
            // Switching happens on the next Update. A second call before then only changes
            // left_grid_tag, since AddFunction will not queue the action twice.
            AddFunction(SetCurrentLeftGridCore);
        }

        public string GetCurentLeftGridKey()
        {
            // Returns the tag of the first left grid whose root is active, or null.
            return GetCurentGridKey(left_tr.gameObject);
        }

        public DebugSimpleUIViewGrid GetLeftGrid(string tag)
        {
            // Lookup only: returns null rather than creating a grid.
            return GetGridDirect(left_tr.gameObject, tag);
        }

        public void SetCurrentCenterGrid(string _tag = DEFALUT_CENTER_GRID_TAG)
        {
            // KEYにあった状態へ変更
            center_grid_tag = _tag;
            AddFunction(SetCurrentCenterGridCore);
        }

        public string GetCurentCenterGridKey()
        {
            return GetCurentGridKey(center_tr.gameObject);
        }

        public DebugSimpleUIViewGrid GetCenterGrid(string tag)
        {
            return GetGridDirect(center_tr.gameObject, tag);
        }


        public void ResetLeftGrid()
        {
            GameObject node = left_tr.gameObject;

            // Every child under the left root goes, the old default grid included. That is why a
            // new default is cloned and tagged.
            node.transform.DeleteChildsIfExist();

            default_left_grid = AddGrid(node, original_left_grid, DEFALUT_LEFT_GRID_TAG);
            InitDefaultGrid(default_left_grid, DEFALUT_LEFT_GRID_TAG);
        }


        public void ResetCenterGrid()
        {
            GameObject node = center_tr.gameObject;

            node.transform.DeleteChildsIfExist();

            // Same rebuild as ResetLeftGrid, for the center area.
            default_center_grid = AddGrid(node, original_center_grid, DEFALUT_CENTER_GRID_TAG);

            InitDefaultGrid(default_center_grid, DEFALUT_CENTER_GRID_TAG);
        }

        public void SetDefaultBg()
        {
            // Alpha 0 makes both backgrounds fully transparent.
            SetBgColor(left_bg, new Color(0, 0, 0, 0));
            SetBgColor(center_bg, new Color(0, 0, 0, 0));
        }

        public void SetLeftBgColor(Color color)
        {
            SetBgColor(left_bg, color);
        }

        public void SetCenterBgColor(Color color)
        {
            SetBgColor(center_bg, color);
        }

        public void SetDefaultPos()
        {
            // It also removes itself from the queue, so calling it before the first Update cancels
            // the snap queued in Awake.
            left_tr.SetPosToDefault_cb();
            center_tr.SetPosToDefault_cb();

            RemoveFunction(SetDefaultPos);
        }

        public void SetDefultLeft()
        {
            left_tr.SetPosToDefault_cb();
        }

        public void SetDefultCenter()
        {
            center_tr.SetPosToDefault_cb();
        }

        public void SetOutPostLeft()
        {
            left_tr.SetPosToTarget_cb();
        }

        public void SetOutPosCenter()
        {
            center_tr.SetPosToTarget_cb();
        }

        /// <summary>
        /// Left area at its default position and center at its out position. SetCenterGridOnly is
        /// the mirror case.
        /// </summary>
        public void SetLeftGridOnly()
        {
            SetDefultLeft();
            SetOutPosCenter();
        }

        public void SetCenterGridOnly()
        {
            SetOutPostLeft();
            SetDefultCenter();
        }

        public void SetAllOut()
        {
            SetOutPostLeft();
            SetOutPosCenter();
        }

        public void MoveInLeft()
        {
            // The Move methods call the Transform*_cb variants, while the SetDefult/SetOutPos
            // methods call the SetPos*_cb variants.
            left_tr.TransformToDefault_cb(false);
        }

        public void MoveOutLeft()
        {
            left_tr.TransformToTarget_cb(false);
        }

        public void MoveInCenter()
        {
            center_tr.TransformToDefault_cb(false);
        }

        public void MoveOutCenter()
        {
            center_tr.TransformToTarget_cb(false);
        }

        public void MoveInAll()
        {
            left_tr.TransformToDefault_cb(false);
            center_tr.TransformToDefault_cb(false);
        }

        public void MoveOutAll()
        {
            left_tr.TransformToTarget_cb(false);
            center_tr.TransformToTarget_cb(false);
        }

        public void SetLeftScale(Vector3 local_scale, string _tag = null)
        {
            DebugSimpleUIViewGrid grid_ui = GetGrid(left_tr.gameObject, _tag);

            // The scale is applied now. Grid layout is recalculated on the next Update through
            // CalcGrid, so several scale changes in one frame lead to one recalculation.
            grid_ui.Root.transform.localScale = local_scale;
            AddFunction(CalcGrid);
        }
        public void SetCenterScale(Vector3 local_scale, string _tag = null)
        {
            DebugSimpleUIViewGrid grid_ui = GetGrid(center_tr.gameObject, _tag);

            grid_ui.Root.transform.localScale = local_scale;
            AddFunction(CalcGrid);
        }

        // Privateメソッド 

        /// <summary>
        /// デフォルトグリッドの初期化
        /// </summary>
        /// <param name="grid_view"></param>
        /// <param name="_tag"></param>
        private void InitDefaultGrid( DebugSimpleUIViewGrid grid_view ,string _tag )
        {
            if ( grid_view != null )
            {
                grid_view.SetTag(_tag);
            }
        }

        // グリッドに子供を作る
        private DebugSimpleUIViewGrid AddGrid( GameObject parent_node, DebugSimpleUIViewGrid grid_origin, string _tag = null, string explain = null )
        {
            // Clones the origin's GameObject and tags the copy. The explain text is only shown
            // when it is non-empty.
            DebugSimpleUIViewGrid grid = grid_origin.Clone<DebugSimpleUIViewGrid>();

            grid.SetText(explain);
            grid.SetTag(_tag);

            // The suffix is the count of grids already under the parent, taken before the clone is
            // attached. With three existing grids the new one gets "_003".
            grid.Root.name = (grid_origin.Root.name + "_" + GetChildCount<DebugSimpleUIViewGrid>(parent_node).ToString("000")); ;
            grid.Root.transform.parent = parent_node.transform;

            // Placed at local x 110, y -40 with unit scale, whatever the origin's transform was.
            grid.Root.transform.SetLocalPosition(110, -40);
            grid.Root.transform.localScale = Vector3.one;

            return grid;
        }

        // グリッドのキーから該当のオブジェクトを返す
        private DebugSimpleUIViewGrid GetGrid(GameObject parent, string _tag)
        {
            // Only the left and center roots are recognised; any other parent returns null. An
            // empty tag gives the default grid. If that default is missing, the whole area is
            // rebuilt, which deletes its other grids. A tag with no grid creates one from the
            // original prefab.
            if (parent == left_tr.gameObject)
            {
                if ( string.IsNullOrEmpty(_tag))
                {
                    if (default_left_grid == null)
                    {
                        ResetLeftGrid();
                    }
                    return default_left_grid;
                }
                else
                {
                    DebugSimpleUIViewGrid grid = GetChildTarget<DebugSimpleUIViewGrid>(parent, _tag);

                    if (grid == null)
                    {
                        return AddGrid(left_tr.gameObject, original_left_grid, _tag);
                    }
                    return grid;
                }
            }
            else if (parent == center_tr.gameObject)
            {
                if (string.IsNullOrEmpty(_tag))
                {
                    if (default_center_grid == null)
                    {
                        ResetCenterGrid();
                    }
                    return default_center_grid;
                }
                else
                {
                    DebugSimpleUIViewGrid grid = GetChildTarget<DebugSimpleUIViewGrid>(parent, _tag);
                    if (grid == null)
                    {
                        return AddGrid(center_tr.gameObject, original_center_grid, _tag);
                    }
                    return grid;
                }
            }

            return null;
        }

        void SetCurrentCenterGridCore()
        {
            // Runs from Update after SetCurrentCenterGrid, then takes itself off the queue.
            SetCurrenGridCore(center_tr.gameObject, center_grid_tag);

            RemoveFunction(SetCurrentCenterGridCore);
        }

        void SetCurrentLeftGridCore()
        {
            SetCurrenGridCore(left_tr.gameObject, left_grid_tag);

            RemoveFunction(SetCurrentLeftGridCore);
        }

        void SetCurrenGridCore(GameObject node, string _tag)
        {
            List<DebugSimpleUIViewGrid> modules = GetChildList<DebugSimpleUIViewGrid>(node);

            foreach (DebugSimpleUIViewGrid grid in modules)
            {
                // Every grid whose tag matches becomes active and every other grid inactive. An
                // unknown tag hides them all.
                grid.SetActive(grid.IsTag(_tag));    
            }
        }

        string GetCurentGridKey(GameObject node)
        {
            List<DebugSimpleUIViewGrid> modules = GetChildList<DebugSimpleUIViewGrid>(node);

            foreach (DebugSimpleUIViewGrid grid in modules)
            {
                // activeSelf looks at the grid root's own flag, so a grid counts as current even
                // while a parent is hidden. The first such grid in hierarchy order wins.
                if (grid.Root.activeSelf)
                {
                    return grid.Arg["tag"].ToString();
                }
            }

            return null;
        }

        DebugSimpleUIViewGrid GetGridDirect( GameObject node, string tag )
        {
            List<DebugSimpleUIViewGrid> modules = GetChildList<DebugSimpleUIViewGrid>(node);

            foreach (DebugSimpleUIViewGrid grid in modules)
            {
                // Unlike GetGrid, this never creates a grid; it returns null when no grid has the
                // tag.
                if (grid.Arg["tag"].ToString().Equals(tag))
                {
                    return grid;
                }
            }

            return null;
        }

        void CalcGrid()
        {
            // Grids under both the left and center roots are recalculated.
            List<DebugSimpleUIViewGrid> grid_uis = new List<DebugSimpleUIViewGrid>();
            grid_uis.AddRange(left_tr.GetComponentsInChildren<DebugSimpleUIViewGrid>(true));
            grid_uis.AddRange(center_tr.GetComponentsInChildren<DebugSimpleUIViewGrid>(true));

            foreach (var grid_ui in grid_uis)
            {
                // Each grid lays itself out again, including grids that are currently inactive.
                grid_ui.CalcGrid();
            }

            RemoveFunction(CalcGrid);
        }

        void AddFunction(Action act)
        {
            // Delegates built from the same instance method compare equal, so passing a method
            // group again is treated as a duplicate.
            if (!function_list.Contains(act))
            {
                function_list.Add(act);
            }
        }

        void RemoveFunction(Action act)
        {
            if (!remove_list.Contains(act))
            {
                remove_list.Add(act);
            }
        }

        void SetBgColor(UISprite bg, Color col)
        {
            bg.color = col;
        }

        int GetChildCount<T>(GameObject node)
        {
            int count = 0;

            // GetComponentsInChildren includes the node itself and inactive descendants at any
            // depth.
            T[] temps = node.GetComponentsInChildren<T>(true);

            if (temps != null)
            {
                count = temps.Length;
            }

            return count;
        }

        List<T> GetChildList<T>(GameObject node) where T : DebugSimpleUIViewPartsBase
        {
            List<T> temp = new List<T>();

            T[] objs = node.GetComponentsInChildren<T>(true);

            if (objs != null)
            {
                temp.AddRange(objs);
            }

            return temp;
        }

        T GetChildTarget<T>(GameObject node, string _tag) where T : DebugSimpleUIViewPartsBase
        {
            // Returns the first match in hierarchy order, or null. GetGrid relies on this to
            // decide whether to clone.
            T[] objs = node.GetComponentsInChildren<T>(true);

            if (objs != null)
            {
                foreach (T obj in objs)
                {
                    if (obj.IsTag(_tag))
                    {
                        return obj;
                    }
                }
            }

            return null;
        }

        public static DebugSimpleUIView InstantiatePanel()
        {
            // Uses UIManager to instantiate the panel prefab under Group and returns the view
            // component from it. RemoveUIObject removes by the same Group.
            return UIManager.InstantiatePanel(UIPrefabPath, Group).GetComponent<DebugSimpleUIView>();
        }

        public static void RemoveUIObject()
        {
            UIManager.RemoveUIObject(Group);
        }
    }
}
