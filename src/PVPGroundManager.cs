/*
 * A MonoBehaviour whose Awake, Start, Update and OnDestroy are all empty.
 */
using UnityEngine;
using Battle;

public class PVPGroundManager : MonoBehaviour
{
	void Awake()
	{
	}

    // Use this for initialization
    void Start ()
    {
    }

    void Update()
    {
    }

    private void OnDestroy()
    {
    }    
}
