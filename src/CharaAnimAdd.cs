/*
 * Holds two serialized sets, each an extra animation clip with its effect data, for added purge
 * and combi motions; ShowPurgeAnimInfoEffect fires one purge effect by index.
 */
using System;
using UnityEngine;

public class CharaAnimAdd : MonoBehaviour
{
	[Serializable]
	public class AddAnimInfo
	{
		public AnimationClip newClip;

		public EffectData[] effectData;
	}

	public const string purgeBreateAnimName = "purge";

	public const string CombiSkillAnimName = "combi";

	[SerializeField]
	public AddAnimInfo addPurgeInfo;

	[SerializeField]
	public AddAnimInfo addCombiInfo;

	public void ShowPurgeAnimInfoEffect(int index)
	{
		// An index at or past the end of effectData does nothing rather than throwing.
		if (index < addPurgeInfo.effectData.Length)
		{
			EffectParamManager.InstantiateAndExec(addPurgeInfo.effectData[index], null);
		}
	}
}
