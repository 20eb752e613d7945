using UnityEngine;
using System;

// OK(閉じる)ボタンだけのシンプルなウィンドウ
/// <summary>
/// Window with a single close (OK) button. Init hooks the button and pushes the window on the back
/// stack; the button and the back key close it only once isClosePermission is set, which subclasses
/// do when they are ready. OnClosePressed runs m_OnWindowClose and destroys the window, once.
/// </summary>
public class SimpleOKWindow : MonoBehaviour {

    public UIEventListener m_BtnClose;
    public UILabel m_txtTitle;
    public UILabel m_txtInfo;

    public Action m_OnWindowClose = null;

    /// <summary>
    /// Init clears it; the close button and the back key do nothing until it is set.
    /// </summary>
    protected bool isClosePermission = false;

    private bool isClosed = false;

    protected virtual void Awake() {}
    protected virtual void Start() {
        this.Init();
    }
    protected virtual void Update() {}

    protected virtual void OnDestroy() {
        StaticManager.Pop( this.gameObject );
    }

    private void SendMessageBack() {
        if ( !isClosePermission ) return ;
        SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );
        this.OnClosePressed( null );
    }

    private void OnCloseButton( GameObject go )
    {
        if ( !isClosePermission ) return ;
        this.OnClosePressed( go );
    }

    /// <summary>
    /// Runs the close callback, then destroys the window; later calls do nothing.
    /// </summary>
    public void OnClosePressed( GameObject go )
    {
        if ( isClosed ) return ;
        isClosed = true;

        if ( this.m_OnWindowClose != null ) {
            this.m_OnWindowClose();
        }
        GameObject.Destroy( this.gameObject );
    }

    public void Init()
    {
        isClosePermission = false;
        StaticManager.Push( this.gameObject );
        if ( m_BtnClose != null ) {
            m_BtnClose.onClick += this.OnCloseButton;
        }
    }

    /// <summary>
    /// An empty string keeps the label's current text.
    /// </summary>
    public void SetInfo( string title="", string info="" )
    {
        if ( m_txtTitle != null && title     != string.Empty ) m_txtTitle.text = title ;
        if ( m_txtInfo  != null && info      != string.Empty ) m_txtInfo.text  = info ;
    }

    public void SetCloseMethod( Action on_close )
    {
        if ( on_close != null )  {
            this.m_OnWindowClose = on_close;
        }
    }
}
