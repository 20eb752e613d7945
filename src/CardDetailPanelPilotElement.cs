/*
 * Shows and hides this panel by moving the objects of an ObjectGroupTransformer. WindowIn snaps
 * the objects to their default positions, activates the GameObject, and animates them toward their
 * targets. WindowOut animates them back to default and sets a flag. While the flag is set, Update
 * keeps calling CheckTurnOffState, which deactivates the GameObject and clears the flag once
 * m_menuObjs.IsAnyObjInDefault_cb returns true. When m_menuObjs is null, WindowOut sets no flag,
 * so the panel stays active.
 */
using UnityEngine;

public class CardDetailPanelPilotElement : MonoBehaviour
{

	public ObjectGroupTransformer m_menuObjs;
    private bool is_to_be_turned_off = false;

    protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
        if (is_to_be_turned_off)
        {
            CheckTurnOffState();
        }
	}

    protected virtual void OnDestroy()
    {
    }

    //--------------------------------------------------------------------------
    //	初期化

    public void Init()
    {
    }

    

	//--------------------------------------------------------------------------

    public void CheckTurnOffState()
    {
        if ((m_menuObjs != null) && (m_menuObjs.IsAnyObjInDefault_cb()))
        {
            gameObject.SetActive(false);
            is_to_be_turned_off = false;
        }
    }
    
    public void WindowSetPosOut()
    {
        if (m_menuObjs != null)
        {
            m_menuObjs.SetAllPosToDefault_cb();
        }
    }
    
    public void WindowSetPosIn()
    {
        if (m_menuObjs != null)
        {
            m_menuObjs.SetAllPosToTarget_cb();
        }
    }

    public void WindowIn()
    {
        // Clearing the flag first cancels a turn-off still pending from an earlier WindowOut, so
        // the panel is not deactivated partway through sliding in.
        is_to_be_turned_off = false;
        WindowSetPosOut();
        gameObject.SetActive(true);
        if (m_menuObjs != null)
        {
            m_menuObjs.TransformAllToTarget_cb(false);
        }
    }

    public void WindowOut()
    {
        if (m_menuObjs != null)
        {
            m_menuObjs.TransformAllToDefault_cb(false);
            is_to_be_turned_off = true;
        }
    }
    
}
