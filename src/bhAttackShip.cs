/*
 * A ship's shot. It starts once its action time has come and findAttackRange finds a target, then
 * plays the shot motion for its length. Its action event fires two bullets, offset ±0.5 in z and
 * 0.5 up from the locator, each scaled to twice its height. findAttackRange keeps living, active
 * characters of the target type near enough in depth and ground x, not behind the ship's facing
 * and closer than Constants.FIND_LINE, then sorts them with CompareFindList.
 */
using System;
using System.Collections.Generic;
using lormeLor;
using Battle;
using Battle.UI;

public class bhAttackShip : baseBehavior
{
	/// <summary>
	/// Rolled in CheckEntry and given to both bullets of that shot.
	/// </summary>
	eDamageType _dmgType = eDamageType.Normal;

	UnityEngine.Vector3 bulletScale = new UnityEngine.Vector3(1.0f, 2.0f, 1.0f);
	float rangeZ = 1.28394f;

	UnityEngine.Vector3[] bulletPosList = { new UnityEngine.Vector3(0.0f, 0.5f, 0.5f), new UnityEngine.Vector3(0.0f, 0.5f, -0.5f) };

	public bhAttackShip(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.AttackShip;
	}
	
	public override bool CheckEntry()
	{
		if (_battleManager._battleTime < _chara._attackInfo.actionTime) {
			return false;
		}

		var _searchList = findAttackRange(_chara);
		if (_searchList.Count > 0) {
			if (UnityEngine.Random.Range(0f,1f) < _chara._battleParamInfo.criticalRate) {
				_dmgType = eDamageType.Critical;
			} else {
				_dmgType = eDamageType.Normal;
			}

			_chara._animInfo.SetState(eCharaState.Shot);
			_chara._moveInfo.ResetActionTime();

			_animetionTime = _chara._animInfo.AnimLength;
			return true;
		}
		return false;
	}
	
	public override bool Execute()
	{
		if (_chara._animInfo.isStopping) {
			return false;
		}

		if (!_chara.IsAlive()) {
			return true;
		}

	    _animetionTime -= BattleManagerCommon.GetDeltaTime();
		if (_animetionTime <= 0.0f) {
			return true;
		}
		return false;
	}

	public override void ExecEffectEvent()
	{
	}
	
	public override void ExecActionEvent()
	{
		foreach (var bulletPos in bulletPosList)
		{
			var instance = _chara.InstantiateAttackObject<BulletBehavior>();
			if (instance != null) {
				// Without a locator the bullets start from the character's own position.
				var _pos = instance.Locator != null ? instance.Locator.position : _chara._transform.position;
				_pos += bulletPos;
				
				instance.Behavior.Initialize(_chara, _pos, _dmgType);

				// The scale is set after Initialize, on each bullet.
				instance.Behavior.transform.localScale = bulletScale;
			}
		}
	}

	List<Pair<CharaBehavior, float>> findAttackRange(CharaBehavior src)
	{
		var result = new List<Pair<CharaBehavior, float>>();

		eCharaType type = _chara._charaParamInfo.TargetCharaType;
		
		CharaManager.Search(type, TagMove.All, TagStatus.AliveActive).
			ReadonlyForEach(chr => {
				{
					// Squares are compared so the sign of the gap doesn't matter: a z gap of 1.0
					// gives 1.0, under 1.648, and is kept; a gap of 1.3 gives 1.69 and is dropped.
					var _sa = UnityEngine.Mathf.Pow(src.transform.position.z - chr.transform.position.z, 2);
					var _ra = UnityEngine.Mathf.Pow(rangeZ, 2);
					if (_sa >= _ra) {
						return;
					}
				}

				{
					var _sa = UnityEngine.Mathf.Pow(GroundManager.GetGroundX(src.transform.position) - GroundManager.GetGroundX(chr.transform.position), 2);
					// The ground x gap must be strictly under the attack length from
					// CalcAtkLength.
					var _ra = UnityEngine.Mathf.Pow(src._battleParamInfo.CalcAtkLength(), 2);
					if (_sa >= _ra) {
						return;
					}
				}
				
				{
					var _v = chr._transform.position - src._transform.position;
					// A target at exactly the same x passes for either facing.
					if (src.IsDirectionLeft && _v.x > 0f) {
						return ;
					}
					if (src.IsDirectionRight && _v.x < 0f) {
						return ;
					}
					var _length = _v.magnitude;
					if (_length < Constants.FIND_LINE) {
						// The straight-line distance is stored with the target as the value the
						// list is sorted by.
						result.Add(new Pair<CharaBehavior, float>(chr, _length));
					}
				}
		});
		
		result.Sort(new CompareFindList());
		return result;
	}
}
