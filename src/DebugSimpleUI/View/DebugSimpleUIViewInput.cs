/*
 * A text-input part of the debug panel. It exposes the text from the base class label, shows an
 * optional explanation label, and forwards the input widget's change and submit events to
 * delegates the caller registers.
 */
using UnityEngine;

namespace DebugSimpleUI.View
{
    public class DebugSimpleUIViewInput : DebugSimpleUIViewPartsBase
    {
        public delegate void InputChangeDelegate(DebugSimpleUIViewInput view);
        public delegate void InputSubmitDelegate(DebugSimpleUIViewInput view);

        // ユーザが入力したテキスト
        public string InputText
        {
            get { return text.text; }
        }

        [SerializeField]
        UIInput input;      // 入力テキストウィジェット

        [SerializeField]
        UILabel explain; // 説明テキスト

        [SerializeField]
        UISprite frame; // 入力エリアの枠
        [SerializeField]
        UISprite bg;    // 入力エリアの背景

        private InputChangeDelegate onChangeDelegate;
        private InputSubmitDelegate onSubmitDelegate;

        void Awake()
        {
            // The explanation stays hidden until SetExplain receives non-empty text.
            if ( explain != null )
            {
                explain.gameObject.SetActive(false);
            }
        }

        public void SetExplain( string explian_str )
        {
            // An empty string clears the text but does not hide a label that is already visible.
            explain.text = explian_str;
            if ( !string.IsNullOrEmpty( explian_str ) )
            {
                explain.gameObject.SetActive(true);
            }
        }

        // 入力デリゲート登録
        public void SetInputDelegate(InputChangeDelegate change, InputSubmitDelegate submit)
        {
            onChangeDelegate = change;
            onSubmitDelegate = submit;
			// EventDelegate.Set replaces the widget's handler list, so calling this again swaps
			// the stored delegates instead of stacking handlers. Either delegate may be null, and
			// its event is then ignored.
			EventDelegate.Set(input.onChange, OnChange);
			EventDelegate.Set(input.onSubmit, OnSubmit);
        }

        // デリゲートディスパッチ
        private void OnChange()
        {
            if (onChangeDelegate != null)
            {
                onChangeDelegate(this);
            }
        }

        private void OnSubmit()
        {
            if (onSubmitDelegate != null)
            {
                onSubmitDelegate(this);
            }
        }
    }
}
