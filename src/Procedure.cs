/*
 * Holds one optional Action that Execute runs whenever it is called, so a MonoBehaviour can call
 * Execute from Update and move between steps by swapping the action. Setting Func swaps the action
 * without running it. Setting FuncExec swaps it and runs the new action immediately. When the
 * action is null, Execute does nothing.
 */
using UnityEngine;

public class Procedure
{
    public Procedure()
    {
        this.m_Func = null;
    }

    public Procedure(System.Action f)
    {
        this.m_Func = f;
    }

    ~Procedure()
    {
        this.m_Func = null;
    }

    public System.Action Func
    {
        get { return this.m_Func; }
        set { this.VerbosePrint(value); this.m_Func = value;}
    }

    public System.Action FuncExec
    {
        // Stores the action before executing it, so an action that assigns Func during this first
        // run replaces itself.
        set { this.VerbosePrint(value); this.m_Func = value; this.Execute(); }
    }

    public bool Verbose
    {
        get { return this.m_Verbose; }
        set { this.m_Verbose = value; }
    }

    public void Execute()
    {
        if (this.m_Func != null)
        {
            this.m_Func();
        }
    }

    private void VerbosePrint(System.Delegate func)
    {
    }

    private System.Action m_Func = null;
    private bool m_Verbose = false;
}
