/*
 * Slides a detail panel in and out through an ObjectGroupTransformer and deactivates its
 * GameObject once the slide-out ends. WindowIn snaps the group to default positions, activates the
 * object, then animates it to its targets. WindowOut animates back to default and sets a flag that
 * Update polls each frame through CheckTurnOffState.
 */
using UnityEngine;

public class CardDetailPanelShip : MonoBehaviour
{
	// Objects

    public ObjectGroupTransformer m_menuObjs;

	// Private Variables

    bool is_to_be_turned_off = false;

	// MonoBehaviour functions

    protected virtual void Awake ()
    {
    }

    protected virtual void Start ()
    {
    }

    protected virtual void Update ()
    {
        if (is_to_be_turned_off)
        {
            CheckTurnOffState();
        }
    }

    protected virtual void OnDestroy ()
    {
    }

    // Functions

    public void Init ()
    {
    }

	public void CheckTurnOffState()
	{
		// Deactivates as soon as any object reports being at default, not all of them, and clears
		// the flag so polling stops.
		if (m_menuObjs != null && m_menuObjs.IsAnyObjInDefault_cb())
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
        // Snapping before activation keeps the first visible frame at the default position rather
        // than wherever the last slide ended.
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
			// The flag is only set when a group exists, so without one the panel is never
			// deactivated.
			is_to_be_turned_off = true;
        }
    }
}
