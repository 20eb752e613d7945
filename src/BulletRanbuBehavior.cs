using System;
using Battle;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// Bullet of a shoot-ranbu skill (bhSkill): flies along its shooter's row from the spawn point,
/// strikes the first living enemy on the row with a ranbu hit at the given damage rate, and stays
/// on it until the skill's finishing hit destroys it. onEnd gets the unit struck, or null when
/// the bullet flew out of its life without striking.
/// </summary>
public class BulletRanbuBehavior : MonoBehaviour
{
	/// <summary>
	/// Seconds the bullet flies before it gives up, as BulletBehavior's cap.
	/// </summary>
	private const float LifeTime = 15f;

	/// <summary>
	/// Hit radius of the bullet, as BulletBehavior's.
	/// </summary>
	private const float HitRadius = 0.1f;

	private CharaBehavior _parentChara;
	private Vector2 _velocity;
	private Vector3 _startPosition;
	private float _damageRate;
	private Action<CharaBehavior> _onEnd;
	private bool _isFlying;
	private bool _isStay;
	private float _releaseCounter;

	public void Initialize(CharaBehavior parentChara, Vector2 velocity, Vector3 startPosition, Vector3 spawnPosition, float damageRate, Action<CharaBehavior> onEnd)
	{
		EffectManager.PutIntoEffectGlobal(transform, false);
		_parentChara = parentChara;
		_velocity = velocity;
		_startPosition = startPosition;
		_damageRate = damageRate;
		_onEnd = onEnd;
		transform.position = spawnPosition;
		_releaseCounter = LifeTime;
		_isFlying = true;
		_isStay = false;
	}

	/// <summary>
	/// True while the bullet stays on the unit it struck.
	/// </summary>
	public bool IsStayBullet()
	{
		return _isStay;
	}

	/// <summary>
	/// Ends the bullet now.
	/// </summary>
	public void ForceDestroy(int effectIndex)
	{
		_isFlying = false;
		_isStay = false;
		EffectManager.Release(gameObject);
	}

	private void Update()
	{
		if (!_isFlying)
		{
			return;
		}
		if (_parentChara == null)
		{
			End(null);
			return;
		}
		BattleManager battleManager = BattleManager.Get();
		if (battleManager != null && !battleManager.EnableBulletRanbuBehavior(_parentChara))
		{
			return;
		}
		float deltaTime = BattleManagerCommon.GetDeltaTime(true, _parentChara);
		_releaseCounter -= deltaTime;
		if (_releaseCounter < 0f)
		{
			End(null);
			return;
		}
		Vector3 prevPos = transform.position;
		transform.position += new Vector3(_velocity.x * deltaTime, _velocity.y * deltaTime, 0f);
		CharaBehavior target = FindTarget(prevPos.x, transform.position.x);
		if (target == null)
		{
			return;
		}
		_isFlying = false;
		_isStay = true;
		transform.position = target._transform.position;
		BattleParam param = _parentChara._battleParamInfo;
		_parentChara._attackInfo.Attack(eDamageType.Skill, target, 0, param.skill.flag,
			_parentChara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.RANBU1), _damageRate);
		if (_onEnd != null)
		{
			_onEnd(target);
		}
	}

	/// <summary>
	/// The nearest living enemy on the shooter's row whose x the bullet passed this frame.
	/// </summary>
	private CharaBehavior FindTarget(float fromX, float toX)
	{
		float minX = Mathf.Min(fromX, toX);
		float maxX = Mathf.Max(fromX, toX);
		float rowZ = _startPosition.z;
		CharaBehavior found = null;
		float foundDistance = float.MaxValue;
		CharaManager.Search(_parentChara._charaParamInfo.TargetCharaType, TagMove.All, TagStatus.AliveActive).ReadonlyForEach(chara =>
		{
			Vector3 pos = chara._transform.position;
			float range = HitRadius + chara._battleParamInfo.bodyRadius;
			if (pos.x + range < minX || pos.x - range > maxX)
			{
				return;
			}
			if (Mathf.Abs(pos.z - rowZ) > range)
			{
				return;
			}
			float distance = Mathf.Abs(pos.x - fromX);
			if (distance < foundDistance)
			{
				found = chara;
				foundDistance = distance;
			}
		});
		return found;
	}

	private void End(CharaBehavior hitChara)
	{
		_isFlying = false;
		_isStay = false;
		Action<CharaBehavior> onEnd = _onEnd;
		_onEnd = null;
		if (onEnd != null)
		{
			onEnd(hitChara);
		}
		EffectManager.Release(gameObject);
	}
}
