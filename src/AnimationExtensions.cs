using UnityEngine;

/// <summary>
/// Animation の拡張
/// </summary>
public static class AnimationExtensions
{
	/// <summary>
	/// 再生中のステート名を返す (再生中のものがなければ空文字)
	/// </summary>
	public static string GetPlayingName(this Animation anim)
	{
		foreach (AnimationState state in anim)
		{
			if (anim.IsPlaying(state.name))
			{
				return state.name;
			}
		}
		return string.Empty;
	}
}
