/*
 * Finds and ranks opposing characters around one CharaBehavior. UpdateEnemyList fills enemyList
 * from FindChara.FindNearList for the owner's target type, sorts it with CompareFindList and picks
 * mostNearChara. The query methods then scan that cached list in its stored order, so they see old
 * data until UpdateEnemyList runs again. GetSkillList can trigger that refresh through isUpdate.
 */
using lormeLor;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

// キャラクターの最も近い敵を検索するクラス
public class CharaNearEnemy
{
	private CharaBehavior myBehavior;
	public CharaNearEnemy(CharaBehavior chr)
	{
		myBehavior = chr;
		mostNearChara = null;
		enemyList = new List<Pair<CharaBehavior, float>>();
	}
	// 攻撃対象
	public CharaBehavior mostNearChara { get; private set; }
	// 検索リスト
	public List<Pair<CharaBehavior, float>> enemyList { get; set; }
	
	public void UpdateEnemyList()
	{
		// 対象リスト（FindCharaクラスを使用）
		enemyList = FindChara.FindNearList(myBehavior,myBehavior._charaParamInfo.TargetCharaType);
		if(enemyList.Count > 0)
		{	
			// 検索リストを距離順にソート
			enemyList.Sort(new CompareFindList());
			// 対象リストから攻撃に適した対象を探して攻撃対象に設定
			mostNearChara = GetEnemydirection(null,Constants.NEAR_ATTACK_RATE);
		}
		else
		{
			mostNearChara = null;
		}
	}

	//進行方向にいるキャラクターの優先度を高くする
	public CharaBehavior GetEnemydirection(CharaBehavior target, float nearRate)
	{
		//進行方向を優先する際のフォールバック用
		CharaBehavior fallbackChar = null;
		
		foreach (Pair<CharaBehavior, float> item in enemyList)
		{
			// The range is attackRadius times nearRate: a radius of 2 and a rate of 1.5 give 3, so
			// an entry at length 2.5 passes and one at 3.5 is skipped.
			float len = myBehavior._battleParamInfo.attackRadius * nearRate;
			if (item.Length <= len)
			{
				//特定のキャラクターのみを対象とする時，対象でないかをチェック
				if (target == null || target == item.Chara)
				{
					if (myBehavior.IsDirectionLeft)
					{
						//左方向を向いていて，敵が左方向にいるなら採用
						if (item.Chara._transform.position.x < myBehavior._transform.position.x)
						{
							return item.Chara;
						}
					}
					else if (myBehavior.IsDirectionRight)
					{
						//右方向を向いていて，敵が右方向にいるなら採用
						if (item.Chara._transform.position.x > myBehavior._transform.position.x)
						{
							return item.Chara;
						}
					}
					// Only the first qualifying entry in list order is kept. It is returned when
					// no entry lies on the faced side, or when the owner faces neither way; null
					// comes back only if nothing is in range.
					if (fallbackChar == null)
					{
						fallbackChar = item.Chara;
					}
				}
			}
		}
		return fallbackChar;
	}
	public bool IsFindBigBoss()
	{
		foreach(Pair<CharaBehavior, float> _item in enemyList)
		{
			if(_item.Chara._battleParamInfo.IsBigBossType)
			{
				return true;
			}
		}
		return false;
	}

	public List<Pair<CharaBehavior, float>> GetSkillList(bool isUpdate = false)
	{
		if (isUpdate)
		{
			UpdateEnemyList();
		}
		
		// Skills outside ChangeSkillHitList get the cached list object itself, so any change the
		// caller makes to it also alters enemyList.
		if(Constants.ChangeSkillHitList.Contains(myBehavior._battleParamInfo.skill.id) == false)
		{
			// 通常当たり判定
			return enemyList;
		}
		
		// 前方強制当たり判定
		bool isAttackTarget = false;
		if(Constants.ChangeSkillHitNearAttackList.Contains(myBehavior._battleParamInfo.skill.id))
		{
			isAttackTarget = true;
		}
		
		List<Pair<CharaBehavior, float>> ret = new List<Pair<CharaBehavior, float>>();
		foreach(Pair<CharaBehavior, float> _item in enemyList)
		{
			// 船or大物ボスは当たる
			if(_item.Chara._battleParamInfo.moveType == MOVE_TYPE.SHIP || _item.Chara._battleParamInfo.IsBigBossType)
			{
				ret.Add(_item);
				continue;
			}
			
			// それ以外は当たり判定で求める
			float hitRadius = 0.4f + (_item.Chara._battleParamInfo.modelScale >= 1.0f ? 0.52f : 0.4f);

			bool isForce = false;
			// 強制当たり判定
			if(isAttackTarget && _item.Chara == myBehavior._charaParamInfo.attackTarget)
			{
				isForce = true;
			}

			float ratio = BattleManager.Get().IsCircleToCircleHitCheck(_item.Chara._transform.position, myBehavior._transform.position, hitRadius, 0.0f, 0.0f);
			if(ratio > 0.0f || isForce)
			{
				ret.Add(_item);
			}
		}
		return ret;
	}

	// 指定した敵リスト内に近いのが居るか？
	public CharaBehavior GetNearEnemy(CharaBehavior target, float nearRate)
	{
		// Unlike GetEnemydirection, this ignores facing and returns the first in-range match in
		// list order, or null.
		foreach (Pair<CharaBehavior, float> item in enemyList)
		{
			if (item.Length <= myBehavior._battleParamInfo.attackRadius * nearRate)
			{
				//特定のキャラクターのみを対象とする時，対象でないかをチェック
				if (target == null || target == item.Chara)
				{
					return item.Chara;
				}
			}
		}
		return null;
	}
}
