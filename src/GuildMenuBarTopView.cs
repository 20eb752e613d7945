/*
 * Top menu bar for guild screens: Awake binds the my-page, back and help buttons to public Action
 * fields, and the setters set the title and show or hide each button.
 */
using UnityEngine;
using System;


public class GuildMenuBarTopView : MonoBehaviour
{
    public Action myPageAction;
    public Action backAction;
    public Action helpAction;

    [SerializeField]
    private UIEventListener myPageBtn;

    [SerializeField]
    private UIEventListener backBtn;

    [SerializeField]
    private UIEventListener helpBtn;

    [SerializeField]
    private Transform myPageBtnObj;

    [SerializeField]
    private Transform backBtnObj;

    [SerializeField]
    private Transform helpBtnObj;


    [SerializeField]
    UILabel title;

    #region Property
    public string Title
    {
        set
        {
            title.text = value;
        }
    }

    /// <summary>
    /// The value goes straight to SetActive, so true makes the back button visible and false hides
    /// it; the other two setters behave the same way.
    /// </summary>
    public bool HideBackBtn
    {
        set
        {
            backBtnObj.gameObject.SetActive(value);
        }
    }

    public bool HideMyPageBtn
    {
        set
        {
            myPageBtnObj.gameObject.SetActive(value);
        }
    }

    public bool HideHelpBtn
    {
        set
        {
            helpBtnObj.gameObject.SetActive(value);
        }
    }
    #endregion

    void Awake()
    {
        // Each handler reads its Action field at click time, so actions may be assigned after
        // Awake; a null action makes the click do nothing.
        myPageBtn.onClick = (go) =>
        {
            if (myPageAction != null)
                myPageAction();
        };
        backBtn.onClick = (go) =>
        {
            if (backAction != null)
                backAction();
        };
        helpBtn.onClick = (go) =>
        {
            if (helpAction != null)
                helpAction();
        };
    }
}
