/*
 * Runs a small yes/no dialog. Init registers the window with StaticManager and hooks the two
 * buttons, SetInfo sets the labels, and SetYesMethod and SetCloseMethod store the actions. A press
 * runs the matching action once. The window then destroys itself, and OnDestroy pops it from
 * StaticManager.
 */
using UnityEngine;
using System;

// Yes/Noを選択するだけのシンプルな選択ダイアログ
public class SimpleYNWindow : MonoBehaviour {
    public enum WINDOW_MODE {
        CLOSE,
        OPEN,
    }

    public UIEventListener m_BtnYes;
    public UIEventListener m_BtnClose;

    public UILabel m_txtYes;
    public UILabel m_txtNo;
    public UILabel m_txtInfo;

    public Action m_OnWindowYes = null;
    public Action m_OnWindowClose = null;

    /// <summary>
    /// This field keeps its default, CLOSE, until Init runs, so button presses before Init are
    /// ignored.
    /// </summary>
    protected WINDOW_MODE m_mode;

    protected virtual void Awake() {}
    protected virtual void Start() {
        this.Init();
    }
    protected virtual void Update() {}

    protected virtual void OnDestroy() {
        StaticManager.Pop( this.gameObject );
    }
    /// <summary>
    /// Plays the window close sound, then takes the same path as the No button.
    /// </summary>
    private void SendMessageBack() {
		SeManager.PlaySE( SECommonDef.WINDOW_CLOSE,false );
        this.OnClosePressed( null );
    }    

    public void OnYesPressed( GameObject go )
    {
        if ( m_mode == WINDOW_MODE.CLOSE ) return ;
        // The mode is set to CLOSE before the action runs, so a second press returns at once, even
        // one triggered from inside the action.
        m_mode = WINDOW_MODE.CLOSE ;

        if ( this.m_OnWindowYes != null ) {
            this.m_OnWindowYes();
        }
        GameObject.Destroy( this.gameObject );
    }
    public void OnClosePressed( GameObject go )
    {
        if ( m_mode == WINDOW_MODE.CLOSE ) return ;
        m_mode = WINDOW_MODE.CLOSE;

        if ( this.m_OnWindowClose != null ) {
            this.m_OnWindowClose();
        }
        GameObject.Destroy( this.gameObject );
    }

    //////////////////////////////////////////////////////////////////////////
    //
    //   セット  

    public void Init()
    {
        // Without a close button the window is neither pushed nor hooked and stays in CLOSE mode,
        // so neither button responds.
        if ( m_BtnClose == null ) return ;
        StaticManager.Push( this.gameObject );

        // Handlers are added with +=, so a second Init would invoke each press handler twice. The
        // mode check makes the second invocation return early.
        m_BtnYes.onClick   += this.OnYesPressed;
        m_BtnClose.onClick += this.OnClosePressed;

        m_mode = WINDOW_MODE.OPEN;
    }

    /// <summary>
    /// A label changes only when its argument is non-empty, so the default arguments leave the
    /// prefab's texts in place.
    /// </summary>
    public void SetInfo( string btn_yes="", string btn_no="", string info="" )
    {
        // セット
        if ( m_txtYes  != null && btn_yes  != string.Empty ) m_txtYes.text  = btn_yes  ;  // Yes
        if ( m_txtNo   != null && btn_no   != string.Empty ) m_txtNo.text   = btn_no   ;  // No
        if ( m_txtInfo != null && info     != string.Empty ) m_txtInfo.text = info ;  // テキスト
    }

    public void SetYesMethod( Action on_yes )
    {
        // A null action is ignored rather than clearing one set earlier; SetCloseMethod behaves
        // the same way.
        if ( on_yes != null ) {
            this.m_OnWindowYes = on_yes;
        }
    }

    public void SetCloseMethod( Action on_close )
    {
        if ( on_close != null )  {
            this.m_OnWindowClose = on_close;
        }
    }
}
