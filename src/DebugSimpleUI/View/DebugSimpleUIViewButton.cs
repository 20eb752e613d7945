/*
 * Wraps an NGUI button as one part of the debug panel. SetOnClick sends the listener's clicks to a
 * stored delegate, passing this view and the clicked object. SetBtnColor and SetLabel do not touch
 * the sprites at once: each stores a single pending action that Update runs on the next frame. If
 * both are called before that frame, the later call wins.
 */
using UnityEngine;

namespace DebugSimpleUI.View
{
    public class DebugSimpleUIViewButton : DebugSimpleUIViewPartsBase
    {
        public delegate void ButtonDelegate( DebugSimpleUIViewButton view, GameObject go );

        [SerializeField] private UIButton button;
		[SerializeField] private UIEventListener listener;
        [SerializeField] private UISprite frame;
        [SerializeField] private UISprite frameInnner;

        private ButtonDelegate onClickDelegate;

        private const string BtnColorAtlasPreName = "cmnbtn_b_base_";

		public enum BtnColor
		{
			Green,
			Red,
			Blue,
            Gray,
		}

        public void SetOnClick( ButtonDelegate _onClick )
        {
            onClickDelegate = _onClick;
            listener.onClick = OnClickCustom;
        }

        public void SetBtnColor( BtnColor color )
        {
            proc = () =>
            {
                // The name is the prefix plus the lower-cased enum name, so BtnColor.Gray gives
                // cmnbtn_b_base_gray; it is used for the inner frame and all three button states.
                var spriteNameStr = BtnColorAtlasPreName + color.ToString().ToLower();
                frameInnner.spriteName = spriteNameStr;
                button.normalSprite = spriteNameStr;
                button.hoverSprite = spriteNameStr;
                button.pressedSprite = spriteNameStr;
            };
        }

        public void SetLabel()
        {
            proc = () =>
            {
                var spriteNameStr = "btlform_friend_container_bl_frame05";
                frameInnner.spriteName = spriteNameStr;
                button.normalSprite = spriteNameStr;
                button.hoverSprite = spriteNameStr;
                button.pressedSprite = spriteNameStr;
                // Turns the part into a non-clickable label by disabling the button script, the
                // base class collider and the outer frame.
                button.enabled = false;
                box_collider.enabled = false;
                frame.enabled = false;
            };
        }

        private void OnClickCustom( GameObject go )
        {
            if( onClickDelegate != null )
            {
                onClickDelegate( this, go );
            }
        }

        System.Action proc;

        void Update()
        {
            if( proc != null )
            {
                proc();
                proc = null;
            }
        }
    }
}
