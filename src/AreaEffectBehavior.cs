/*
 * Runs a ground area skill for one character. Initialize places the object in front of the owner
 * by the skill's ground length, binds an EffectMotionEvent to each of the optional intro, loop and
 * exit effect objects, hides the named meshes and enters In through PlayEffect. Update then moves
 * In → Loop → Out. In waits for the intro Animation to stop. Loop counts the skill's active time
 * and, every attack interval, strikes every target character inside a box around the object. Out
 * waits for the exit animation, gives the owner back its motion, flag and meshes, and destroys the
 * object. PlayEffect is the only method that writes _effectState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using lormeLor;

/// <summary>
/// 範囲効果オブジェクトの状態定義
/// </summary>
public enum eAreaEffectState {
	Non,	// コンポーネントのみ持っている状態(処理は動作していない)状態
	In,		// 導入状態
	Loop,	// ループ状態
	Out,	// 退場状態
	Destory	// 削除待機状態
}

/// <summary>
/// 範囲エフェクトオブジェクトの制御を行うコンポーネント
/// </summary>
[Serializable]
public class AreaEffectBehavior : MonoBehaviour {
	/// <summary> 導入エフェクト </summary>
	[SerializeField] private GameObject _effectInData = null;
	/// <summary> ループエフェクト </summary>
	[SerializeField] private GameObject _effectLoopData = null;
	/// <summary> 退場エフェクト </summary>
	[SerializeField] private GameObject _effectOutData = null;
	
	/// <summary> スキル使用中に表示しないメッシュオブジェクト名 </summary>
	[SerializeField] private string[] _hideMeshNames = null;
	
	/// <summary> 現在のエフェクトの状態 </summary>
	public eAreaEffectState _effectState { get; private set; }
	
	/// <summary> キャッシュされたトランスフォーム </summary>
	private Transform _myTransform = null;
	/// <summary> エフェクトにダメージを与えるキャラクター </summary>
	private CharaBehavior _parentChara = null;
	/// <summary> エフェクトの有効時間カウンタ </summary>
	private float _activeTime = 0.0f;
	/// <summary> 攻撃時間カウンタ </summary>
	private float _attackTime = 0.0f;
	/// <summary> ダメージ倍率 </summary>
	private float _damageRate = 0.0f;
	
	/// <summary>
	/// The transform is cached here so that Initialize, which moves the object through it, can rely
	/// on it.
	/// </summary>
	private void Awake()
	{
		// キャッシュ
		_myTransform = transform;
	}
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="parentChara">親キャラクター</param>
	/// <param name="damageRate">ダメージ倍率</param>
	public void Initialize(CharaBehavior parentChara, float damageRate)
	{
		// Either early return leaves the state at Non, the enum's first value, so Update does
		// nothing and no effect plays.
		if(parentChara == null)	return;
		if(parentChara._battleParamInfo == null)	return;
		_parentChara = parentChara;
		_parentChara._charaParamInfo.isSkillBehaviorActive = true;
		_damageRate = damageRate;
		
		// トランスフォーム計算
		_myTransform.ResetLocalTransform();
		_myTransform.localRotation = _parentChara._transform.localRotation;
		_myTransform.localScale = _parentChara._transform.localScale;
		// The offset's sign follows facing. With the owner at x 3 and a ground skill length of 2,
		// facing left puts the effect at x 1 and facing right puts it at x 5.
		float dir = _parentChara.IsDirectionLeft ? -1f : 1f;
		_myTransform.position = new Vector3(
			_parentChara._transform.position.x + dir * _parentChara._battleParamInfo.GetGroundSkillLength(),
			_parentChara._transform.position.y,
			_parentChara._transform.position.z);
		
		// オブジェクトにエフェクトの動作を止めるコンポーネントをアタッチ
		if(_effectInData != null) {
			// Each effect object that is present gets an EffectMotionEvent bound to the same owner
			// character.
			EffectMotionEvent effect = _effectInData.AddComponentOnce<EffectMotionEvent>();
			effect.SetCharaBehavior(parentChara);
		}
		if(_effectLoopData != null) {
			EffectMotionEvent effect = _effectLoopData.AddComponentOnce<EffectMotionEvent>();
			effect.SetCharaBehavior(parentChara);
		}
		if(_effectOutData != null) {
			EffectMotionEvent effect = _effectOutData.AddComponentOnce<EffectMotionEvent>();
			effect.SetCharaBehavior(parentChara);
		}

		// どうしても消したいメッシュ達
		if (_hideMeshNames != null) {
			// The hidden meshes are also registered with the mesh info. Both steps are undone in
			// the Out phase.
			_parentChara._meshInfo.SetMeshVisible(_hideMeshNames, false);
			_parentChara._meshInfo.SetSkillHideEquips(_hideMeshNames);
		}

		// これからErbaエフェクト登場
		PlayEffect(eAreaEffectState.In);
		
		// パラメータ初期化
		_activeTime = 0.0f;
		_attackTime = 0.0f;
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	private void Update()
	{
		switch(_effectState) {
		case eAreaEffectState.In:		// 導入部分
			// エフェクト再生終了後
			Animation inAnim = (_effectInData != null) ? _effectInData.GetComponent<Animation>() : null;
			// Loop starts once the intro animation has stopped. If there is no intro object at
			// all, Loop starts on the first Update.
			if(inAnim == null && _effectInData != null)	break;
			if(inAnim != null && inAnim.isPlaying)	break;
			// Erbaループ
			PlayEffect(eAreaEffectState.Loop);
			
			// ダメージ当て始める前にカウンターをクリア
			_activeTime = 0.0f;
			_attackTime = 0.0f;
			break;
		case eAreaEffectState.Loop:	// ループ部分
			// スキルの継続時間が終了したら退去アニメーション開始
			_activeTime += BattleManagerCommon.GetDeltaTime(true, null);
			// Reaching the skill's activeTime switches to Out but does not leave this case, so a
			// hit that falls due in the same frame still lands.
			if(_activeTime >= _parentChara._battleParamInfo.skill.activeTime) {
				PlayEffect(eAreaEffectState.Out);
			}
			
			// 攻撃間隔を経過していなければそのままリターン
			BattleParam btlPrm = _parentChara._battleParamInfo;
			_attackTime += BattleManagerCommon.GetDeltaTime(true, null);
			// With an attackInterval of 0.5 and 0.2 seconds per frame, the counter reads 0.2, then
			// 0.4, then 0.6. The hit lands on the third frame, and the counter restarts at 0,
			// dropping the 0.1 excess.
			if(_attackTime < btlPrm.skill.attackInterval)	break;
			
			// デフォルト必殺技エフェクト
			GameObject hitEffectPrefab = _parentChara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);
			
			// ターゲットキャラ取得
			eCharaType type = _parentChara._charaParamInfo.TargetCharaType;
			// Every character of the owner's target type inside the skill's box takes one skill
			// attack, with the shared hit effect and the damage rate passed to Initialize.
			List<Pair<CharaBehavior, float>> targets = FindChara.FindBoxForPos(
				_myTransform.position, type, btlPrm.skill.boxWidth, btlPrm.skill.boxHeight);
			// 攻撃対象のキャラそれぞれにダメージ
			targets.ForEach((tgt) => {
				_parentChara._attackInfo.Attack(eDamageType.Skill, tgt.Chara, btlPrm.skill.blowPower,
					btlPrm.skill.flag, hitEffectPrefab, _damageRate);
			});
			
			_attackTime = 0.0f;
			break;
		case eAreaEffectState.Out:		// 退去部分
			// エフェクト再生終了後
			Animation outAnim = (_effectOutData != null) ? _effectOutData.GetComponent<Animation>() : null;
			// Out mirrors In: cleanup waits until the exit animation, if there is one, has
			// stopped.
			if(outAnim == null && _effectOutData != null)	break;
			if(outAnim != null && outAnim.isPlaying)	break;
			// Ends the owner's forced loop, resumes its animation, clears the flag set in
			// Initialize and shows the hidden meshes again before the object destroys itself.
			if(_parentChara._charaMotionEvent != null) {
				_parentChara._charaMotionEvent.OnForceLoopEnd();
				_parentChara._charaMotionEvent.OnAnimationResume();
			}
			_parentChara._charaParamInfo.isSkillBehaviorActive = false;
			_parentChara._meshInfo.ResetSkillHideEquips();
			// どうしても消されてたらやだメッシュ達を表示に戻す
			_parentChara._meshInfo.SetMeshVisible(_hideMeshNames, true);
			// オブジェクトを削除
			UnityEngine.Object.Destroy(gameObject);
			return;
		// Non and Destory land here and do nothing.
		default:
			return;
		}
	}
	
	/// <summary>
	/// エフェクト再生
	/// </summary>
	/// <param name="state">エフェクトの種類</param>
	public void PlayEffect(eAreaEffectState state)
	{
		Animation anim = null;
		
		// The state changes even when the matching effect object is missing, which lets Update
		// pass straight through that phase. Non and Destory return before the state is touched.
		switch(state) {
		case eAreaEffectState.In:
			if(_effectInData == null)	break;
			_effectInData.SetActive(true);
			anim = _effectInData.GetComponent<Animation>();
			break;
		case eAreaEffectState.Loop:
			if(_effectLoopData == null)	break;
			_effectLoopData.SetActive(true);
			anim = _effectLoopData.GetComponent<Animation>();
			break;
		case eAreaEffectState.Out:
			if(_effectOutData == null)	break;
			_effectOutData.SetActive(true);
			anim = _effectOutData.GetComponent<Animation>();
			break;
		default:
			return;
		}
		
		// 状態切り替え
		_effectState = state;
		
		// アニメーション処理
		if(anim != null) {
			anim.Play();
			// Only the loop phase repeats. Its wrap mode is set after Play.
			if(_effectState == eAreaEffectState.Loop) {
				// ループアニメーション再生
				anim.wrapMode = WrapMode.Loop;
			}
		}
	}
	
	/// <summary>
	/// Places the object at startPosition and destroys it after 3 seconds. Without Initialize the
	/// state stays Non, so Update does nothing in the meantime.
	/// </summary>
	public void DebugInitialize(CharaBehavior parentChara, Vector3 startPosition)
	{
		// 生成時初期位置の登録
		_myTransform.position = parentChara._transform.position;
		_myTransform.transform.position = startPosition;
		UnityEngine.Object.Destroy(gameObject, 3.0f);
	}
}
