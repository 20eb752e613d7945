/*
 * Plays character sound effects through SeManager, using the define set that Awake loads from
 * seDefineJson. CheckPlaySe filters them so that, outside PVP and with the SE option on, only
 * sounds owned by Battle.CharaManager.Current are heard; each Play method returns SeManager's
 * result, or -1 when skipped.
 */
using UnityEngine;

public class CharaSEPlayer : MonoBehaviour
{
	private string loadDefineNameKey = string.Empty;
	
	[SerializeField]
	private TextAsset seDefineJson;

	[SerializeField]
	private Object queSheet;

	void Awake()
	{
		// If any of these conditions fails, the key stays string.Empty and is still passed to
		// PlayCharaSE.
		if(seDefineJson != null && CriAtomPlugin.isInitialized && FieldMapManager.Inst == null)
		{
			loadDefineNameKey = SeManager.LoadCharaSEDefine(seDefineJson);
		}
	}
	
	private bool MoveSEPlayed;
	public void MoveSEReset()
	{
		MoveSEPlayed = false;
	}

	public bool multi_force_stop;
	public int PlaySE(string seName)
	{
		if (multi_force_stop)
		{
			return -1;
		}

		// The owner is looked up in this order: EffectParam.Cb, then a CharaBehavior among the
		// parents, then EffectMotionEvent.Cb.
		CharaBehavior cb = null;
		Battle.Effect.EffectParam ep = gameObject.GetComponent<Battle.Effect.EffectParam>();
		if (ep != null)
		{
			cb = ep.Cb;
		}

		if (cb == null)
		{
			cb = gameObject.GetComponentInParent<CharaBehavior>();
		}

		if (cb == null)
		{
			EffectMotionEvent em = gameObject.GetComponent<EffectMotionEvent>();
			if (em != null)
			{
				cb = em.Cb;
			}
		}

		if (CheckPlaySe(cb))
		{
			return SeManager.PlayCharaSE(loadDefineNameKey, seName);
		}

		return -1;
	}

	public int PlayBulletSE(string seName, CharaBehavior chara)
	{
		if (CheckPlaySe(chara))
		{
			return SeManager.PlayCharaSE(loadDefineNameKey, seName);
		}

		return -1;
	}

	public int PlayMoveSE(string seName)
	{
		// Plays at most once until MoveSEReset clears the flag. The flag is set even when
		// CheckPlaySe then blocks the sound.
		if (MoveSEPlayed)
		{
			return -1;
		}
		MoveSEPlayed = true;

		if (CheckPlaySe(gameObject.GetComponentInParent<CharaBehavior>()))
		{
			return SeManager.PlayCharaSE(loadDefineNameKey, seName);
		}

		return -1;
	}

	private bool CheckPlaySe(CharaBehavior cb)
	{
		// Online mode
		if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
		{
			return true;
		}

		// With seOption false every sound passes, while with it on only the current character's
		// sounds do.
		if (BattleDataManager.seOption == false)
		{
			return true;
		}

		if (Battle.CharaManager.Current == null)
		{
			return false;
		}

		if (cb == null)
		{
			return false;
		}

		// Player can owned SE.
		if (cb != Battle.CharaManager.Current)
		{
			return false;
		}

		return true;
	}
}
