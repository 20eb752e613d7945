//----------------------------------------------
//  アビリティバリア用エフェクトを構成するスクリプト
//----------------------------------------------

using UnityEngine;

/// <summary>
/// 効果本体。中心点に配置する
/// </summary>
[System.Serializable]
public class AbilityBarrier : MonoBehaviour
{
	/// <summary>
	/// Inspector-assigned data, serialized as one block under _ref.
	/// </summary>
	[System.Serializable]
	private class Reference
	{
		public GameObject[] _hitEffects;		// ヒット時演出。基本的にはPrefabで記述
		public GameObject[] _breakEffects;		// 破壊時演出。基本的にはPrefabで記述
		public string _statusName;				// このエフェクトを発生させるStatus名

	}
	[SerializeField] private Reference _ref;

	private CharaBehavior _chara;
	private Transform _transform;
	private Transform _pelvis;

	private void Awake()
	{
	}

	// ----------------------------------------------
	// 即時Neo化をやると妙なところに表示されるのでアタッチポイントを指定
	public void Initialize( CharaBehavior chara, Transform transform )
	{
		// Initialize must run before either Play method, because both read _transform and _chara.
		// _pelvis stays null when no direct child named "mot_pelvis" exists.
		_chara = chara;
		_transform = transform;
		_pelvis = _transform.Find( "mot_pelvis" );
	}

	public void PlayHitEffect()
	{
		if( _ref._hitEffects == null ) return;
		foreach( GameObject hit_effect in _ref._hitEffects ){
			var temp_effect = EffectParamManager.InstantiateAndExec( hit_effect, _transform.position, _transform, _chara, false );
			if( _pelvis != null ){
				// Drops the hit effect below the pelvis by its local height; for example, a pelvis
				// at world y 1.2 with local y 0.9 gives an effect at y 0.3.
				Vector3 poss = _pelvis.position;
				poss.y -= _pelvis.localPosition.y;
				temp_effect.transform.position = poss;
			}
		}
	}

	public void PlayBreakEffect()
	{
		// Break effects stay at the root position and, unlike hit effects, are not moved by the
		// pelvis.
		if( _ref._breakEffects == null ) return;
		foreach( GameObject break_effect in _ref._breakEffects ){
			EffectParamManager.InstantiateAndExec( break_effect, _transform.position, _transform, _chara, false );
		}
	}
}
