/*
 * Keeps track of which characters carry PvP hint markers (touch icons, the lock icon and skill-hit
 * panels) so the same characters can later have them switched off. It holds one locked character
 * and three lists. Each show method fills a list through a finder helper and turns icons on. The
 * matching hide method turns those icons off and empties the list. ShowSkillRange only works on a
 * target that is already in the selectable list, so ShowSelectableCharaMarker has to run before
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle;

/// <summary>
/// PVP用キャラヒント.
/// </summary>
/// <remarks>
/// キャラヒントアイコンに係る挙動をまとめたクラス。
/// ロックタゲアイコンの表示
/// 敵、味方のタッチ対象アイコンの表示
/// スキルが当たるキャラのマーカー表示などをハンドリングする。
/// </remarks>
public class PVPCharaHint
{
	// ロック狙いしているキャラ
	private CharaBehavior lockChara = null;

	// 選択可能キャラリスト
	private List<CharaBehavior> selectableCharaList = new List<CharaBehavior>();

	// ロック対象可能キャラリスト
	private List<CharaBehavior> lockableCharaList = new List<CharaBehavior>();

	// スキルが当たるキャラ
	private List<CharaBehavior> expectedAtkHitCharaList = new List<CharaBehavior>();

	/// <summary>
	/// ロック狙いキャラクターを返す
	/// </summary>
	/// <value>ロック狙いキャラ</value>
	public CharaBehavior LockChara
	{
		get { return lockChara; }
	}

	/// <summary>
	/// 選択可能キャラクターか.
	/// </summary>
	/// <returns><c>true</c>, if selectable chara was found, <c>false</c> otherwise.</returns>
	/// <param name="cb">検索キャラ</param>
	public bool IsSelectableChara(CharaBehavior cb)
	{
		// A null or empty list returns false, so callers can query this before any marker has been
		// shown.
		if (selectableCharaList == null || selectableCharaList.Count <=0)
		{
			return false;
		}

		return selectableCharaList.Contains(cb);
	}

	/// <summary>
	/// 選択キャラのマーカーを表示
	/// </summary>
	/// <param name="currentChara">選択キャラ</param>
	/// <param name="atkType">攻撃種別</param>
	public void ShowSelectableCharaMarker(CharaBehavior currentChara, PvPCharaAction.AttackType atkType)
	{
		// まずはリセット
		HideSelectableCharaMarker();

		// True only in SEIHA_QUEST or MULTI battles with at least one big boss alive. In that case
		// enemy-targeted actions hint every alive, active enemy instead of only the front row.
		bool allHintEnemy = 
			(BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST || BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
			&& PVPEnemyManager.Inst.CurrentBigBossNum > 0;

		// スキルタイプを調べて表示内容を分ける
		if (atkType == PvPCharaAction.AttackType.NORMAL)
		{
			ShowAtkSelectableChara(currentChara, allHintEnemy);
		}
		else
		{
			// 味方へのサポートか敵に撃つ攻撃調査
			eCharaType charaType = eCharaType.ENEMY;
			// With no current character the type stays ENEMY, and ShowAtkSelectableChara then
			// returns without adding anything.
			if (currentChara != null)
			{
				charaType = PVPContext.GetSkillTargetType(currentChara);
			}
			
			// Any target type other than PLAYER or ENEMY adds no markers, so the list stays empty
			// after the reset above.
			switch (charaType)
			{
			case eCharaType.PLAYER:
				ShowSupportSelectableChara(currentChara);
				break;
			case eCharaType.ENEMY:
				ShowAtkSelectableChara(currentChara, allHintEnemy);
				break;
			}
		}
	}


	/// <summary>
	/// 選択キャラのマーカーを非表示
	/// </summary>
	public void HideSelectableCharaMarker()
	{
		if (selectableCharaList != null)
		{
			foreach (CharaBehavior cb in selectableCharaList)
			{
				// Icons are switched off before Clear, because once the list is emptied there is
				// no record left of which characters showed them.
				cb._statusGauge.SetPVPTouchIcon(false);
			}
			selectableCharaList.Clear();
		}
	}

	/// <summary>
	/// ロック対象可能キャラか.
	/// </summary>
	/// <returns><c>true</c>, if lockable_chara was found, <c>false</c> otherwise.</returns>
	/// <param name="cb">検索キャラ</param>
	public bool IsLockableChara(CharaBehavior cb)
	{
		if (lockableCharaList == null || lockableCharaList.Count <=0)
		{
			return false;
		}
		
		return lockableCharaList.Contains(cb);
	}

	/// <summary>
	/// ロックの実行
	/// </summary>
	/// <remarks>
	/// ロックを結果として実行したかどうかをboolで返す
	/// すでに同じターゲットがロックされているかどうかで結果が変わる
	/// </remarks>
	/// <returns><c>true</c>,ロックしたとき<c>false</c>, ロックしなかったとき.</returns>
	/// <param name="cb">Cb.</param>
	public bool LockCharaExec(CharaBehavior cb)
	{
		if (cb == null)
		{
			return false;
		}

		// 異なる場合に書き換え
		if (lockChara != cb && cb.IsAlive())
		{
			// 現在のロック状態を開放
			UnlockCharaExec();

			// ロック
			lockChara = cb;
			// This is reached only when cb is alive and differs from the current lock. A dead cb,
			// or the already locked one, falls through to the final false.
			cb._statusGauge.SetLockIcon(true);
			lockChara._statusGauge.PVPLockStatus = true;

			return true;
		}

		// 同じロック対象なのでロックは行わない
		return false;
	}

	/// <summary>
	/// ロックを解除する
	/// </summary>
	public void UnlockCharaExec()
	{
		// 初期状態なら何もしない
		if (lockChara == null)
		{
			return;
		}
		
		// 現在のロック状態を開放
		lockChara._statusGauge.SetLockIcon(false);
		// The flag is cleared together with the icon, mirroring LockCharaExec, so the gauge and
		// the lock state stay in step.
		lockChara._statusGauge.PVPLockStatus = false;
		
		// データを削除
		lockChara = null;
	}

	/// <summary>
	/// ロック可能なキャラのヒント表示.
	/// </summary>
	public void ShowLockableChara()
	{
		// フロント列の敵キャラを検索
		lockableCharaList = PVPCharaFindTargetAtk.FindFrontChara(eCharaType.ENEMY);

		// 検索できたら表示
		if (lockableCharaList != null)
		{
			// If FindFrontChara returns null the field stays null. IsLockableChara then returns
			// false and HideLockableCharaMarker does nothing.
			foreach (var charaTarget in lockableCharaList)
			{
				charaTarget._statusGauge.SetPVPTouchIcon(true);
			}
		}
	}

	/// <summary>
	/// ロック可能なキャラのマーカーを非表示
	/// </summary>
	public void HideLockableCharaMarker()
	{
		if (lockableCharaList != null)
		{
			foreach (CharaBehavior cb in lockableCharaList)
			{
				cb._statusGauge.SetPVPTouchIcon(false);
			}
			lockableCharaList.Clear();
		}
	}

	/// <summary>
	/// スキルが当たる場合のマーカー表示
	/// </summary>
	/// <returns><c>true</c>, マーカー表示したとき<c>false</c>, 表示しなかったとき.</returns>
	/// <param name="currentChara">現在のキャラ.</param>
	/// <param name="target">ターゲットのキャラ.</param>
	/// <param name="sType">攻撃種別.</param>
	public bool ShowSkillRange(CharaBehavior currentChara, CharaBehavior target, PvPCharaAction.AttackType sType)
	{
		if (currentChara == null)
		{
			return false;
		}

		// Only player-side characters preview skill hits.
		if (currentChara._charaParamInfo.IsEnemyChara)
		{
			return false;
		}

		// マーカーが張られているキャラじゃないならFALSE
		if (!IsSelectableChara(target))
		{
			return false;
		}

		// SKILL and COMBI spread from the target using the skill's range bits. Every other type
		// marks only the tapped target.
		if (sType == PvPCharaAction.AttackType.SKILL || sType == PvPCharaAction.AttackType.COMBI)
		{
			// スキルヒットの場合
			expectedAtkHitCharaList = PVPCharaFindTarget.FindSkillTargets(target, currentChara.pvpCharaAction.Param.SkillRangeBit, true);
		}
		else
		{
			// マーキングの場合
			expectedAtkHitCharaList = new List<CharaBehavior>();
			expectedAtkHitCharaList.Add(target);
		}

		// 範囲内のかどうかの判定表示ボードをセット
		List<CharaBehavior> charaList = CharaManager.Search(currentChara._charaParamInfo.TargetCharaType, TagMove.Chara, TagStatus.AliveActive).Copy();
		// Every alive, active character of the target type is rewritten ON or OFF, which
		// overwrites panels left from a previous target. For example, with expected {A} and
		// candidates {A,B,C}, A becomes ON while B and C become OFF.
		if (expectedAtkHitCharaList != null && charaList != null)
		{
			// 表示に使用するパネル状態切り替え
			foreach (CharaBehavior c in charaList)
			{
				c._marker.PVPHitAtkHintState = expectedAtkHitCharaList.Contains(c) ?
					CharaMarker.PVPHitAtkHint.ON : CharaMarker.PVPHitAtkHint.OFF;
			}
		}

		// Returns true even when either list came back null and no panel changed.
		return true;
	}

	/// <summary>
	/// スキルが当たる場合のマーカーを非表示
	/// </summary>
	public void HideSkillRange()
	{
		// Only characters in the expected-hit list are reset to OFF.
		if (expectedAtkHitCharaList == null || expectedAtkHitCharaList.Count <= 0)
		{
			return;
		}

		// 表示に使用するパネル状態切り替え
		foreach (CharaBehavior c in expectedAtkHitCharaList)
		{
			c._marker.PVPHitAtkHintState = CharaMarker.PVPHitAtkHint.OFF;
		}
		expectedAtkHitCharaList.Clear();
	}



	/// <summary>
	/// 攻撃対象として選択可能なキャラをマーカー表示する
	/// </summary>
	/// <param name="currentChara">現在忍法を使おうとしているキャラ</param>
	/// <param name="allSelectable">全てのキャラ</param>
	private void ShowAtkSelectableChara(CharaBehavior currentChara, bool allSelectable = false)
	{
		// 選択中のカード
		if (currentChara == null)
		{
			// The list is already empty from HideSelectableCharaMarker, so no character is
			// selectable.
			return;
		}

		// プロヴォークがある場合優先的に狙われる相手にヒント表示
		if (currentChara.pvpCharaAction.StatusEffect.ProvokeChara != null)
		{
			// プロヴォークがかかっている場合は護衛しなければならないキャラが狙われる可能性がある
			selectableCharaList.Add(currentChara.pvpCharaAction.StatusEffect.ProvokeChara);
		}
		else if(allSelectable)
		{
			// 全体ヒントを表示する状態の時は全体を攻撃対象としてアイコン表示
			selectableCharaList = CharaManager.Search(TagChara.Enemy, TagMove.Chara, TagStatus.AliveActive).Copy();
		}
		else
		{
			// 通常時はフロントラインのキャラを狙う
			selectableCharaList = PVPCharaFindTargetAtk.FindFrontChara(eCharaType.ENEMY) ?? new List<CharaBehavior>();
		}

		// 選択可能キャラにアイコン表示
		if (selectableCharaList != null)
		{
			foreach (var charaTarget in selectableCharaList)
			{
				// Under forced full auto no icons appear, but the list is still filled, so
				// IsSelectableChara keeps returning true for these characters.
				if (!BattleDataManager.battle.rule.IsForceFullAuto)
					charaTarget._statusGauge.SetPVPTouchIcon(true);
			}
		}
	}

	/// <summary>
	/// スキルに設定されたスキル発動対象になれるキャラをマーカー表示する
	/// </summary>
	/// <param name="currentChara">Current chara.</param>
	private void ShowSupportSelectableChara(CharaBehavior currentChara)
	{
		// Skill id 20 selects alive player characters with TagStatus.Alive rather than
		// AliveActive.
		if (currentChara._battleParamInfo.skill.id == 20)
		{
			// このスキルは味方全員を狙える
			selectableCharaList = CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.Alive).Copy();
		}
		else if (PVPContext.isStatusUpSkill(currentChara._battleParamInfo.skill.id))
		{
			// ステータスアップ系統のスキルなら自分
			selectableCharaList.Add(currentChara);

			// 自分に表示
			currentChara._statusGauge.SetPVPTouchIcon(true);
		}
		else
		{
			// 味方系はスキル設定に基づいて可否テーブルを作る
			selectableCharaList = PVPCharaFindTargetMySelf.FindMindTargetBuff(currentChara, currentChara._battleParamInfo.skill.pvpSkillRangeBit);
			
			// A null result leaves the field null. The hide method and IsSelectableChara both
			// treat null as an empty list.
			if (selectableCharaList == null)
			{
				return;
			}

			foreach (var charaTarget in selectableCharaList)
			{
				charaTarget._statusGauge.SetPVPTouchIcon(true);
			}
		}
	}
}
