/*
 * Plays the first clip on start, waits until it stops, then plays the second clip.
 */
using UnityEngine;
using System.Collections;

public class DefeatBattleBG : MonoBehaviour
{
	[SerializeField] private AnimationClip[] clips;
	
	Animation anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		StartCoroutine(PlayAnim());
	}
	
	IEnumerator PlayAnim()
	{
		anim.Play(clips[0].name);
		yield return new WaitWhile(()=>{ return anim.isPlaying; });
		anim.Play(clips[1].name);
	}
}
