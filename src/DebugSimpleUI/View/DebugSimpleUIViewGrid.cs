/*
 * Builds one column of the debug panel. AddButton, AddLabel and AddInput each clone a template
 * part, name it, attach it under the NGUI grid and queue CalcGrid. Queued actions in function_list
 * run on every Update, so once anything is added the grid repositions every frame; AddFunction
 * keeps a single copy of each action. Inputs are found again by tag through GetInputText and
 * SetInputText. The start callback fires from Start, or at once if it is set after Start, and the
 * enable callback reports OnEnable and OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DebugSimpleUI.View
{
    public class DebugSimpleUIViewGrid : DebugSimpleUIViewPartsBase
    {
        [SerializeField] private DebugSimpleUIViewButton original_button;
        [SerializeField] private DebugSimpleUIViewInput original_input;
        [SerializeField] private UIGrid grid;

        private DebugSimpleUIView parent_view;

        private StartCallBack start_call_back;
        private OnEnableCallBack on_enable_call_back;

        private bool is_started;

        /// <summary>
        /// Actions run on every Update; entries in remove_list are taken out of this list first.
        /// </summary>
        private List<System.Action> function_list = new List<System.Action>();
        private List<System.Action> remove_list = new List<System.Action>();

        public UIGrid Grid { get { return grid; } }

        public delegate void StartCallBack( DebugSimpleUIViewGrid grid_view );
        public delegate void OnEnableCallBack( bool active, DebugSimpleUIViewGrid grid_view );


        private void Awake()
        {
            // Hides the base class text object on wake.
            if( text != null )
            {
                text.gameObject.SetActive( false );
            }
        }

        private void Start()
        {
            // The callback runs here only if it was set before Start; if it is set later,
            // SetStartCallBack runs it instead.
            if( is_started )
            {
                return;
            }

            if( start_call_back != null )
            {
                start_call_back( this );
            }
            is_started = true;
        }

        private void Update()
        {
            // Pending removals are applied before the run loop, so function_list is never modified
            // while it is being enumerated.
            foreach( var func in remove_list )
            {
                if( func != null )
                {
                    function_list.Remove( func );
                }
            }
            remove_list.Clear();

            // Runs every queued action on each frame, not once, so CalcGrid calls Reposition every
            // frame after the first part is added.
            foreach( var func in function_list )
            {
                if( func != null )
                {
                    func();
                }
            }
        }

        private void OnEnable()
        {
            if( on_enable_call_back != null )
            {
                on_enable_call_back( true, this );
            }
        }

        private void OnDisable()
        {
            if( on_enable_call_back != null )
            {
                on_enable_call_back( false, this );
            }
        }

        public DebugSimpleUIViewButton AddLabel( string text, string tag = null )
        {
            var btn = original_button.Clone<DebugSimpleUIViewButton>();
            btn.SetLabel();
            btn.SetText( text );
            // The suffix is the number of DebugSimpleUIViewButton components under the grid,
            // inactive ones included, padded to three digits: with 7 present, the label is named
            // after the template plus _Label_007.
            btn.Root.name = original_button.Root.name + "_Label_" + GetChildCount<DebugSimpleUIViewButton>( grid.gameObject ).ToString( "000" );
            grid.AddChild( btn.Root.transform );
            btn.SetActive( true );
            btn.Root.transform.localScale = Vector3.one;

            if( !string.IsNullOrEmpty( tag ) )
            {
                btn.SetTag( tag );
            }

            AddFunction( CalcGrid );
            return btn;
        }

        public DebugSimpleUIViewButton AddButton( string text, DebugSimpleUIViewButton.ButtonDelegate onClick, DebugSimpleUIViewButton.BtnColor color = DebugSimpleUIViewButton.BtnColor.Green, string tag = null )
        {
            var btn = original_button.Clone<DebugSimpleUIViewButton>();
            // The colour is applied on the button's next Update, not here.
            btn.SetBtnColor( color );
            btn.SetText( text );
            btn.SetOnClick( onClick );
            btn.Root.name = original_button.Root.name + "_" + GetChildCount<DebugSimpleUIViewButton>( grid.gameObject ).ToString( "000" );
            grid.AddChild( btn.Root.transform );
            btn.SetActive( true );
            btn.Root.transform.localScale = Vector3.one;

            if( !string.IsNullOrEmpty( tag ) )
            {
                btn.SetTag( tag );
            }

            AddFunction( CalcGrid );
            return btn;
        }

        public DebugSimpleUIViewInput AddInput( string _tag, string text, string explain = null, 
            DebugSimpleUIViewInput.InputChangeDelegate inputChangeDelegate = null, 
            DebugSimpleUIViewInput.InputSubmitDelegate inputSubmitDelegate = null )
        {
            var input_view = original_input.Clone<DebugSimpleUIViewInput>();
            input_view.SetText( text );
            input_view.SetInputDelegate( inputChangeDelegate, inputSubmitDelegate );
            input_view.SetTag( _tag );
            input_view.SetExplain( explain );
            // Inputs are numbered by the count of buttons, not of inputs, so an input added after
            // two buttons gets suffix 002 however many inputs already exist.
            input_view.Root.name = original_input.Root.name + "_" + GetChildCount<DebugSimpleUIViewButton>( grid.gameObject ).ToString( "000" );
            grid.AddChild( input_view.Root.transform );
            input_view.SetActive( true );
            input_view.Root.transform.localScale = Vector3.one;

            AddFunction( CalcGrid );
            return input_view;
        }

        public string GetInputText( string _tag )
        {
            // Searches all descendants, inactive ones included, and returns the text of the first
            // input whose tag matches, or null when none matches.
            var input_objs = GetComponentsInChildren<DebugSimpleUIViewInput>( true );
            foreach( var io in input_objs )
            {
                if( io.IsTag( _tag ) )
                {
                    return io.InputText;
                }
            }

            return null;
        }

        public void SetInputText( string _tag, string text )
        {
            // Unlike GetInputText, this updates every matching input, not only the first.
            var input_objs = GetComponentsInChildren<DebugSimpleUIViewInput>( true );
            foreach( var io in input_objs )
            {
                if( io.IsTag( _tag ) )
                {
                    io.SetText( text );
                }
            }
        }

        public void SetParentView( DebugSimpleUIView _parent_view )
        {
            this.parent_view = _parent_view;
        }

        public void SetStartCallBack( StartCallBack callBack )
        {
            start_call_back = callBack;
            // Runs the callback immediately when Start has already happened, so it fires whether
            // it is set before or after Start.
            if( is_started )
            {
                if( start_call_back != null )
                {
                    start_call_back( this );
                }
            }
        }

        public void SetOnEnableCallBack( OnEnableCallBack callBack )
        {
            on_enable_call_back = callBack;
        }

        public void CalcGrid()
        {
            grid.Reposition();
        }

		public void ResetGrid()
		{
			// Deletes the grid's children and queues a reposition; after any Add call CalcGrid is
			// already queued, so AddFunction adds nothing.
			this.grid.transform.DeleteChildsIfExist();
			AddFunction(CalcGrid);
		}

        private void AddFunction( System.Action act )
        {
            // Delegates made from the same method on the same instance compare equal, so repeated
            // AddFunction(CalcGrid) calls keep a single entry.
            if( !function_list.Contains( act ) )
            {
                function_list.Add( act );
            }
        }

        private void RemoveFunction( System.Action act )
        {
            remove_list.Remove( act );
        }

        /// <summary>
        /// Counts components of type T under node, inactive objects included; a null result counts
        /// as zero.
        /// </summary>
        private int GetChildCount<T>( GameObject node )
        {
            int retCount = 0;
            var ids = node.GetComponentsInChildren<T>( true );
            if( ids != null )
            {
                retCount = ids.Length;
            }
            return retCount;
        }

        private List<T> GetChildList<T>( GameObject node ) where T : DebugSimpleUIViewPartsBase
        {
            List<T> retList = new List<T>();
            var ids = node.GetComponentsInChildren<T>( true );
            if( ids != null )
            {
                retList.AddRange( ids );
            }
            return retList;
        }

        /// <summary>
        /// Returns the first descendant part of type T whose tag matches, or null when none does.
        /// </summary>
        private T GetChildTarget<T>( GameObject node, string _tag ) where T : DebugSimpleUIViewPartsBase
        {
            var ids = node.GetComponentsInChildren<T>( true );
            if( ids != null )
            {
                foreach( var id in ids )
                {
                    if( id.IsTag( _tag ) )
                    {
                        return id;
                    }
                }
            }

            return null;
        }
    }
}
