/*
 * Shows one pooled battle popup: a status texture picked by name or by eStatusType, plus an
 * optional genre sprite for the skill type. A pool drives the life cycle through the IBufferable
 * members. OnTakeInstance resets the transform to the values kept in Awake, and a caller then runs
 * SetStatus and Show, which activates the object at an offset from that kept position. While the
 * object is active, Update waits out any game pause and hands the instance back through
 * UIPartsManager.Release once its Animation has stopped. OnReleaseInstance hides the object and
 * stops the animation, so CanUse reports it free again.
 */
using UnityEngine;
using System.Collections.Generic;
using BattleData;

namespace Battle.UI
{
	/// <summary>
	/// ステータスメッセージ.
	/// </summary>
	public class StatusMessage : MonoBehaviour, IBufferable
	{
		/// <summary>
		/// 内部ステータス.
		/// </summary>
		public enum eStatusType
		{
			AttackUp,				//能力アップ.
			GuardUp,				//守備アップ.
			AgiUp,					//敏捷アップ.
			HitUp,					//命中アップ.
			AvoidUp,				//回避アップ.
			MoveSpeedUp,			//移動速度アップ.
			AtkSpeedUp,				//攻撃速度アップ.
			AttackDown,				//能力ダウン.
			GuardDown,				//守備ダウン.
			AgiDown,				//敏捷ダウン.
			HitDown,				//命中ダウン.
			AvoidDown,				//回避ダウン.
			MoveSpeedDown,			//移動速度ダウン.
			AtkSpeedDown,			//攻撃速度ダウン.
			AtkLengthUp,			//攻撃範囲拡大.
			CriticalRateUp,			//クリアイト率アップ.
			CriticalRateDown,		//クリティカル率ダウン.
			Barrier,				//バリア状態.
			ShadowCloning,			//分身状態.
			Avoid,					//回避状態.
			Guard,					//ガード状態.
			Critical,				//渾身状態.
			Poison,					//毒状態.
			Stun,					//スタン状態.
			Blind,					//盲目状態.
			Slow,					//鈍足状態.
			SkillBan,				//スキル封じ.
			MindBan,				//マインド封じ.
			HealBan,				//回復封じ.
			MultiHit,				// 多段ヒット.
			Invisible,				//透明化.
			AllResist,				//行動不能状態異常無効化.
			BarrierAvoid,			//バフバリア無効化.
			StunResist,				//スタン状態無効化.
			SlowResist,				//鈍足状態無効化.
			BlindResist,			//盲目状態無効化.
			PoisonResist,			//毒状態無効化.
			SkillBanResist,			// スキル封じ無効化
			MindBanResist,			// マインド封じ無効化
			Provoke,
			/// <summary>
			/// Maps to the same texture name as GuardUp, so both show the same message.
			/// </summary>
			DefDamage,
			ShootBlowResist,
			BlowResist,
			AntiMultHit,
			DropManaAll,
			Regenerate,
			EventSpecific,
			PVPMoveSpeedUp,
			PVPMoveSpeedDown,
			PVPMoveGaugeDel,		// ゲージ減少排除.
			CriticalDamageUp,
			CriticalDamageUpPer,	// 渾身倍率.
			GuardVoid,				//ガード無効.
			ShadowCloningVoid,		//分身解除.
			CounterAttackVoid,			//PVP:反撃消去.
			ReducedDamageVoid,			//PVP:被ダメージ軽減消去.
			PVPCounter,					//PVP:反撃.
			SkillPowerDown,				//PVP:スキル威力ダウン.
			SkillPowerUp,				//PVP:スキル威力アップ.
			RushAtack,					//PVP:ラッシュ攻撃.
			AddAttack,					//PVP:追加攻撃.
			ComboAttack,				//PVP:コンボ攻撃.
			Spark,						//痺れ.
			Guts,						//根性.
			HealDown,					//PVP:回復力ダウン.
			ResistDown,					//PVP:抵抗力ダウン.
			BreakDamageHp,				//PVP:HP破壊攻撃.
			WasteOfCore,				//PVP:コアを無駄に.
			DefVoid,					//PVP:防御無効.
			/// <summary>
			/// Maps to the same texture name as HitUp, so the two are shown alike.
			/// </summary>
			ForceHit,					//PVP:命中強制状態.
			HealDownHalf,				//PVP:回復力ダウン(半減未満).
		};

		/// <summary>
		/// スキルタイプ.
		/// </summary>
		public enum eSkillType
		{
			/// <summary>
			/// None is the default of both SetStatus overloads and always leaves the genre sprite
			/// hidden.
			/// </summary>
			None = 0,
			Ability,
			Skill,
			Mind,
			Ship,
			Leader,
			/// <summary>
			/// PvpSkill has no entry in skillTypeMessageName, so it hides the genre sprite just as
			/// None does.
			/// </summary>
			PvpSkill
		};

		// ステータスメッセージの名前.
		public static readonly Dictionary<eStatusType, string> typeMessagetName = new Dictionary<eStatusType, string> {
			{ eStatusType.AttackUp ,"battle_attack_up" },
			{ eStatusType.GuardUp ,"battle_armor_up" },
			{ eStatusType.AgiUp ,"battle_excspd_up" },
			{ eStatusType.HitUp ,"battle_hit_up" },
			{ eStatusType.AvoidUp ,"battle_avoid_up" },
			{ eStatusType.MoveSpeedUp ,"battle_movspd_up" },
			{ eStatusType.AtkSpeedUp ,"battle_atkspd_up" },
			{ eStatusType.AttackDown ,"battle_attack_down" },
			{ eStatusType.GuardDown ,"battle_armor_down" },
			{ eStatusType.AgiDown ,"battle_excspd_down" },
			{ eStatusType.HitDown ,"battle_hit_down" },
			{ eStatusType.AvoidDown ,"battle_avoid_down" },
			{ eStatusType.MoveSpeedDown ,"battle_movspd_down" },
			{ eStatusType.AtkSpeedDown ,"battle_atkspd_down" },
			{ eStatusType.AtkLengthUp ,"battle_atklength_up" },
			{ eStatusType.CriticalRateUp ,"battle_critical_up" },
			{ eStatusType.CriticalRateDown ,"battle_critical_down" },
			{ eStatusType.Barrier ,"battle_barrier" },
			{ eStatusType.ShadowCloning ,"battle_clone" },
			{ eStatusType.Avoid ,"battle_avoid" },
			{ eStatusType.Guard ,"battle_guard" },
			{ eStatusType.Critical ,"battle_critical" },
			{ eStatusType.Poison ,"battle_burn" },
			{ eStatusType.Stun ,"battle_stun" },
			{ eStatusType.Blind ,"battle_dark" },
			{ eStatusType.Slow ,"battle_slow" },
			{ eStatusType.SkillBan ,"battle_deadly_sealed" },
			{ eStatusType.MindBan ,"battle_mind_sealed" },
			{ eStatusType.HealBan ,"battle_heal_sealed" },
			{ eStatusType.MultiHit ,"battle_multihit" },
			{ eStatusType.Invisible ,"battle_invisible" },
			{ eStatusType.AllResist ,"battle_resist_all" },
			{ eStatusType.BarrierAvoid,"battle_barrier_avoid" },
			{ eStatusType.StunResist ,"battle_resist_stun" },
			{ eStatusType.SlowResist ,"battle_resist_slow" },
			{ eStatusType.BlindResist ,"battle_resist_blind" },
			{ eStatusType.PoisonResist ,"battle_resist_burn" },
			{ eStatusType.SkillBanResist ,"battle_resist_deadlysealed" },
			{ eStatusType.MindBanResist ,"battle_resist_mindsealed" },
			{ eStatusType.Provoke ,"battle_provoke" },
			{ eStatusType.DefDamage ,"battle_armor_up" },
			{ eStatusType.BlowResist ,"battle_resist_blow" },
			{ eStatusType.ShootBlowResist ,"battle_resist_shot" },
			{ eStatusType.AntiMultHit ,"battle_bounce_multihit" },
			{ eStatusType.DropManaAll ,"battle_core_drop" },
			{ eStatusType.Regenerate ,"battle_auto_heal" },
			{ eStatusType.EventSpecific ,"ability_specific_event" },
			{ eStatusType.PVPMoveSpeedUp ,"battle_action_up" },
			{ eStatusType.PVPMoveSpeedDown ,"battle_action_down" },
			{ eStatusType.PVPMoveGaugeDel ,"battle_resist_gauge_decrease" },
			{ eStatusType.CriticalDamageUp ,"battle_critical_damage_up" },
			{ eStatusType.CriticalDamageUpPer ,"battle_criticalbai_up" },
			{ eStatusType.GuardVoid,"battle_guard_void" },
			{ eStatusType.ShadowCloningVoid ,"battle_shadow_cloning_void" },

			{ eStatusType.PVPCounter , "battle_counter"},
			{ eStatusType.SkillPowerDown , "battle_skill_power_down"},
			{ eStatusType.SkillPowerUp , "battle_skill_power_up"},
			{ eStatusType.RushAtack , "battle_rush"},
			{ eStatusType.AddAttack , "battle_add"},
			{ eStatusType.ComboAttack , "battle_combo"},
			{ eStatusType.Spark , "battle_spark"},
			{ eStatusType.Guts , "battle_guts"},
			{ eStatusType.HealDown, "battle_heal_jammer"},
			{ eStatusType.ResistDown, "battle_all_resist_down"},
			{ eStatusType.CounterAttackVoid, "battle_counter_void"},
			{ eStatusType.ReducedDamageVoid, "battle_reduced_damage_void"},
			{ eStatusType.BreakDamageHp, "battle_break_hp"},
			{ eStatusType.WasteOfCore, "battle_core_waste"},
			{ eStatusType.DefVoid, "battle_armor_avoid"},
			{ eStatusType.ForceHit, "battle_hit_up"},
		};

		// スキルタイプによって表示用の画像名を変更する.
		public Dictionary<eSkillType, string> skillTypeMessageName = new Dictionary<eSkillType, string>() {
			{eSkillType.Ability, "textgenre_ability"},
			{eSkillType.Skill, "textgenre_skill"},
			{eSkillType.Mind, "textgenre_mind"},
			{eSkillType.Ship, "textgenre_captain"},
			{eSkillType.Leader, "textgenre_leader"},
		};

		// ※以下はPrefabへの設定を必要とする項目.
		// ステータスメッセージ画像.
		[SerializeField]
		private UITexture _messageTexture = null;
		// スキルの種類画像.
		[SerializeField]
		private UISprite _skillTypeSprite = null;

		/// <summary>
		/// Filled from the transform in Awake and reapplied in OnTakeInstance, so each reuse starts
		/// from the same local values before Show adds its offset.
		/// </summary>
		private TransformValueKeeper _awakeTransformKeeper = new TransformValueKeeper();

		// ※ここから下は主に内部で使用する項目.
		private Transform _myTrans;	//キャッシュ用.
		/// <summary>
		/// Its isPlaying state decides both pool availability in CanUse and when Update releases
		/// the instance. Awake gets it with GetComponent, so the prefab needs an Animation
		/// component or these checks throw.
		/// </summary>
		private Animation _myAnim;	//キャッシュ用.
		private GameObject _myObject; //キャッシュ用.

		Dictionary<string, Texture2D> _statusTexCache = new Dictionary<string, Texture2D>();

		/// <summary>
		/// Called when the instance is handed out. Without it, the offsets from successive Show
		/// calls would pile up on localPosition.
		/// </summary>
		public void OnTakeInstance()
		{
			_awakeTransformKeeper.ApplyLocalToTransform(_myTrans);
		}

		/// <summary>
		/// Free only when the object is both hidden and not animating. An object that is active but
		/// not playing, or inactive but still playing, counts as neither free nor displaying.
		/// </summary>
		public bool CanUse()
		{
			return !_myObject.activeInHierarchy && !_myAnim.isPlaying;
		}

		/// <summary>
		/// Deactivating the object also stops Unity from calling Update on it, so the release check
		/// cannot fire again for this instance.
		/// </summary>
		public void OnReleaseInstance()
		{
			_myObject.SetActive(false);
			_myAnim.Stop();
		}

		/// <summary>
		/// Is displaying.
		/// </summary>
		/// <value><c>true</c> if is displaying; otherwise, <c>false</c>.</value>
		public bool IsDisplaying
		{
			// True only while the object is both active and animating, which is the mirror
			// condition of CanUse.
			get
			{
				return _myObject.activeInHierarchy && _myAnim.isPlaying;
			}
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		void Awake()
		{
			_myTrans = this.transform;
			_myAnim = GetComponent<Animation>();
			_myObject = this.gameObject;

			// The values saved here are the prefab's own, taken before any Show has moved the
			// object.
			_awakeTransformKeeper.SaveTransformFrom(_myTrans);
			// Starting inactive makes a fresh instance pass the activeInHierarchy half of CanUse
			// and keeps it hidden until Show.
			_myObject.SetActive(false);
		}

		/// <summary>
		/// Unity runs this only while the object is active, that is between Show and release.
		/// </summary>
		void Update()
		{
			// ポーズ中は一時停止.
			if (BattleDataManager.battle.rule.isPVP)
			{
				// In PvP the pause flag comes from PVPBattleManager, elsewhere from BattleManager.
				// While paused, the release check is skipped even if the animation has stopped.
				if (PVPBattleManager.Inst.GamePause == true)
				{
					return;
				}
			}
			else
			{
				if (BattleManager.Get().IsGamePause == true)
				{
					return;
				}
			}

			if (!_myAnim.isPlaying)
			{
				// A stopped animation means the popup has run its course, so the instance is
				// handed back to the pool here.
				UIPartsManager.Release(this);
			}
		}

		/// <summary>
		/// ステータスメッセージのセット.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="skillType">Skill type.</param>
		public bool SetStatus(string name, eSkillType skillType = eSkillType.None)
		{
			// Returns false when the texture field is unassigned or BattleTextureCache yields
			// nothing for name. On either failure the genre sprite is left as it was.
			if (_messageTexture != null)
			{
				_messageTexture.mainTexture = BattleTextureCache.Get(name);
				if (_messageTexture.mainTexture != null)
				{
					// NGUI resizes the widget to the texture's native size, so messages of
					// different widths keep their proportions.
					_messageTexture.MakePixelPerfect();
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			// スキルタイプ.
			_skillTypeSprite.gameObject.SetActive(false);
			// The sprite is hidden first so that a genre from an earlier use does not stay on. It
			// is shown again only for a type with a sprite name: Mind gives textgenre_mind, while
			// PvpSkill stays hidden. _skillTypeSprite is not null-checked, so the prefab must set
			// it.
			if (skillType != eSkillType.None && skillTypeMessageName.ContainsKey(skillType))
			{
				_skillTypeSprite.spriteName = skillTypeMessageName[skillType];
				_skillTypeSprite.gameObject.SetActive(true);
			}

			return true;
		}

		/// <summary>
		/// ステータスメッセージのセット.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="skillType">Skill type.</param>
		public void SetStatus(eStatusType type, eSkillType skillType = eSkillType.None)
		{
			// Unlike the string overload, this one reports nothing. A missing texture leaves
			// mainTexture as the cache returned it, possibly null, and the genre sprite is still
			// set.
			if (_messageTexture != null)
			{
				// The status type becomes a texture name through typeMessagetName before the cache
				// lookup; for example, Poison looks up battle_burn.
				_messageTexture.mainTexture = BattleTextureCache.Get(typeMessagetName.GetSafely(type));
				if (_messageTexture.mainTexture != null)
				{
					_messageTexture.MakePixelPerfect();
				}
			}

			// スキルタイプ.
			_skillTypeSprite.gameObject.SetActive(false);
			if (skillType != eSkillType.None && skillTypeMessageName.ContainsKey(skillType))
			{
				_skillTypeSprite.spriteName = skillTypeMessageName[skillType];
				_skillTypeSprite.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// 表示する.
		/// </summary>
		/// <param name="pos">Position.</param>
		public void Show(Vector3 pos)
		{
			// The 25-unit rise changes only this method's copy of the struct, never the caller's
			// vector.
			pos.y += 25.0f;

			if (_myTrans == null)
			{
				return;
			}

			// The offset is added to the current local position rather than assigned, so the
			// result depends on OnTakeInstance having restored the saved one. With a saved (0,0,0)
			// and pos (10,40,0), the popup lands at (10,65,0).
			_myTrans.localPosition += pos;
			
			// From now on Update runs each frame and releases the instance once the animation is
			// no longer playing.
			this.gameObject.SetActive(true);
		}
	}
}
