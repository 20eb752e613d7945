/*
 * Base for submenus that show and hide their own object. Open hides the m_openAllow sprite and
 * Close shows it, while Switch toggles visibility and leaves the sprite as it is.
 */
using UnityEngine;

namespace Launcher
{
	public class SubMenuBase : MonoBehaviour
	{
		public enum MENU_TYPE
		{
			EXCHANGE,
			UNIT,
			PREPARE,
			CLOSE
		};

		[SerializeField]
		UISprite m_openAllow;
		MENU_TYPE m_type;
		public void SetType( MENU_TYPE type_ )
		{
			m_type = type_;
		}
		public MENU_TYPE MenuType { get { return m_type; } }
		public void Open()
		{
			gameObject.SetActive( true );
			DispOpenAllow( false );
		}
		public void Close()
		{
			gameObject.SetActive( false );
			DispOpenAllow( true );
		}
		public void Switch()
		{
			gameObject.SetActive( !gameObject.activeSelf );
		}
		public void DispOpenAllow( bool isDisp_ )
		{
			m_openAllow.enabled = isDisp_;
		}
	}
}
