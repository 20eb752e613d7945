/*
 * Extends the card list view with Unit, Ship and Support tabs driven by NGUI toggles, and with a
 * window that slides in and out. Setting CurrentType fires the matching tab callback and turns on
 * its toggle, while AddTabEvent wires toggle changes back to CurrentType. MoveWindowOut installs a
 * function on win_proc that Update polls every frame until the mover stops; the function then runs
 * the finish callback once.
 */
using UnityEngine;
using System;

public class PvPUnitListView : UnitCardListView
{
    /// <summary>
    /// Support takes the value 2 implicitly.
    /// </summary>
    public enum TabType { Unit = 0, Ship = 1, Support}
    [SerializeField] private UIToggle tglUnit;
    [SerializeField] private UIToggle tglShip;
    [SerializeField] private UIToggle tglSupport;
    [SerializeField] private ObjectTransformer ObjMover;
    [SerializeField] public GameObject objEmptyHint;
    [SerializeField] public UIEventListener BtnClose;
    private TabType currentType;
    public TabType CurrentType
    {
        get { return currentType; }
        // The field is assigned before the toggle is set. If setting the toggle fires its
        // AddTabEvent handler, that handler sees the type already matches and does not set it
        // again. Assigning the same type still reruns its callback.
        set
        {
            currentType = value;
            switch (currentType)
            {
            case TabType.Unit:
                if (tabUnit != null)
                    tabUnit();

                tglUnit.value = true;
                break;
            case TabType.Ship:
                if (tabShip != null)
                    tabShip();

                tglShip.value = true;
                break;
            case TabType.Support:
                if (tabSupport != null)
                    tabSupport();

                tglSupport.value = true;
                break;
            }
        }
    }

    public Action tabUnit;
    public Action tabShip;
    public Action tabSupport;
    
    private Procedure win_proc = new Procedure();

    void Update()
    {
        if (win_proc != null) {
			win_proc.Execute ();
		}
    }

    private void OnDestroy()
    {
        if (win_proc != null) {
            // Drops the pending function and the callback it captured. Update skips a null
            // procedure.
            win_proc.Func = null;
        }
        win_proc = null;
    }

    /// <summary>
    /// startsActive marks the initial toggle, and CurrentType then runs the tab callback for it.
    /// </summary>
    public void SetUp(TabType type)
    {
        if (type == TabType.Unit)
        {
            tglUnit.startsActive = true;
        }
        else if (type == TabType.Ship)
        {
            tglShip.startsActive = true;
        }
        else if (type == TabType.Support)
        {
            tglSupport.startsActive = true;
        }
        this.CurrentType = type;
    }

    public void SetUp_UnitOnly()
    {
        tglUnit.startsActive = true;
        tglSupport.gameObject.SetActive(false);
        tglShip.gameObject.SetActive(false);
        this.CurrentType = TabType.Unit;
    }

    public void AddTabEvent()
    {
        EventDelegate.Add(tglUnit.onChange, () =>
        {
            // Acts only when this toggle turns on and the type differs. A toggle switched off by
            // the group, or set by CurrentType itself, plays no sound.
            if (tglUnit.value && CurrentType != TabType.Unit)
            {
                SeManager.PlaySE(SECommonDef.SELECT);
                this.CurrentType = TabType.Unit;
            }
        });

        EventDelegate.Add(tglShip.onChange, () =>
        {
            if (tglShip.value && CurrentType != TabType.Ship)
            {
                SeManager.PlaySE(SECommonDef.SELECT);
                this.CurrentType = TabType.Ship;
            }
        });

        EventDelegate.Add(tglSupport.onChange, () =>
        {
            if (tglSupport.value && CurrentType != TabType.Support)
            {
                SeManager.PlaySE(SECommonDef.SELECT);
                this.CurrentType = TabType.Support;
            }
        });
    }

    public bool IsWindowMoving()
    {
        if (ObjMover != null) {
            return ObjMover.IsTransforming();
        }
        return false;
    }

    public void MoveWindowIn ()
    {
		if (ObjMover != null) {
			ObjMover.TransformToTarget_cb (true);
		}
    }
    public void MoveWindowOut (Action on_finish = null)
    {
        // The function clears itself after the first poll that finds the mover idle, so on_finish
        // runs once. It never fires without a mover.
        win_proc.Func = () => {
            if (ObjMover != null && !ObjMover.IsTransforming()) {
                if (on_finish != null) {
                    on_finish();
                }
                if (win_proc != null) {
                    win_proc.Func = null;
                }
            }
        };

        if (ObjMover != null) {
            ObjMover.TransformToDefault_cb(true);
        }
        else {
            if (on_finish != null) {
                on_finish();
            }
        }
    }
}
