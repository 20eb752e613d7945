/*
 * Gives animation events public methods that play battle or multi sound effects. Enum values are
 * turned into names with ToSEName and handed to SeManager.
 */
using UnityEngine;
using Battle.Sound;
using Multi.Sound;

// アニメーションイベントからSEを鳴らす
public class SoundAnimationEvent : MonoBehaviour
{
	
	private void PlayCommonSE(SECommonDef common)
	{
		SeManager.PlaySE(common);
	}

	private void PlayCommonSEString(string commonSEName)
	{
		SeManager.PlayCommonSE(commonSEName);
	}

	// batlle系
	public void PlayBattleSE(SEBattleDef battle)
	{
		// The enum overload only converts to a name and shares the string path.
		PlayBattleSEString(battle.ToSEName());
	}

	public void PlayBattleSEString(string battleSeName)
	{
		SeManager.PlayBattleSE(battleSeName);
	}

	//Multi系
	public void PlayMultSE(SEMultiDef multi)
	{
		PlayMultiSEString(multi.ToSEName());
	}

	public void PlayMultiSEString(string multiSeName)
	{
		SeManager.PlayMultiSE(multiSeName);
	}
}
