/*
 * Holds three inspector-assigned Animation references on a SingletonBase instance.
 */
using UnityEngine;

public class GashaMenuAnimationBG : SingletonBase<GashaMenuAnimationBG>
{
	[SerializeField]
	public Animation m_anim_walk_stage;

	[SerializeField]
	public Animation m_anim_color_change;

	[SerializeField]
	public Animation m_anim_bg;
}
