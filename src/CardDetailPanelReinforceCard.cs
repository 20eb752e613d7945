/*
 * Animates a reinforce-card menu in and out and deactivates it after the out-animation. WindowIn
 * snaps the menu objects to default, activates the object, then animates them to target. WindowOut
 * animates them back to default and raises a flag that Update polls until CheckTurnOffState sees
 * an object at default.
 */
using UnityEngine;

public class CardDetailPanelReinforceCard : MonoBehaviour
{
    //Param
    public ObjectGroupTransformer m_menuObjs;

    //Member
    bool is_to_be_turned_off = false;

    //Method
    protected virtual void Awake()
    {
    }
    protected virtual void Start()
    {
    }
    protected virtual void Update()
    {
        // The flag stays set and is rechecked every frame until the deactivation happens.
        if (is_to_be_turned_off == true)
        {
            CheckTurnOffState();
        }
    }
    protected virtual void OnDestroy()
    {
    }

    public void Init()
    {
    }

    public void CheckTurnOffState()
    {
        if (m_menuObjs != null && m_menuObjs.IsAnyObjInDefault_cb() == true)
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
        is_to_be_turned_off = false;

        // Snapping to default first makes each opening start from the same place.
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
            // If m_menuObjs is null, the flag is never set, so the window stays active.
            is_to_be_turned_off = true;
        }

    }

}
