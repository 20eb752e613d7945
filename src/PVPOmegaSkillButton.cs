/*
 * Plays the first clip on enable; when there are more clips, it waits until playback stops, then
 * plays the clip at index next.
 */
using UnityEngine;
using System.Collections;

public class PVPOmegaSkillButton : MonoBehaviour {

    [SerializeField]
    private AnimationClip[] clips;

    Animation anim;
    int next = 1;

    void Awake()
    {
        anim = gameObject.GetComponent<Animation>();
    }

    void OnEnable()
    {
        if(clips.Length > 0)
        {
            anim.Play(clips[0].name);
            if (clips.Length > 1)
            {
                StartCoroutine(Wait());
            }
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitWhile(() => anim.isPlaying);
        anim.Play(clips[next].name);
    }
    void OnFinish()
    {
        var last = clips.Length;
        if (last > 0)
        {
            anim.Play(clips[last - 1].name);
            // Setting next to 0 makes a later enable replay clip 0 after the first clip.
            next = 0;
        }
    }
}
