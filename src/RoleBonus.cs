/*
 * Computes party composition bonuses: cards or units are resolved to role numbers through
 * DataContext, counted per role and turned into fractions of the party. With at least four counted
 * units, a role fraction inside a range raises critical rate, attack speed or guard rate, and a
 * balanced party gets all three plus extra max cores and starting rainbow cores, which are then
 * pushed to PlayerManager and the mana gauge when those exist. Results are read back through the
 * properties and BType.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleBonus
{
	private const int CONDITIONS_UNIT_NUM = 4;

	private float   criticalUpVal;		//クリティカル率を上げる値
	private float   atkSpeedVal;		//攻撃速度を上げる値(上の方が速い)
	private float   addGuardRate;		//防御率を上げる値
	private int     addMaxCore;			//最大コア数を増やす値
	private int     rainbowCoreNum;		//レインボーコアを発生させる個数

	private int		atkUnitNum;			//攻撃タイプのユニット数
	private int		defUnitNum;			//防御タイプのユニット数
	private int		shooterUnitNum;		//魔法タイプのユニット数
	
	private BonusType bonusTpe = BonusType.NONE;	//編成による適用されてるボーナスタイプ

	//攻撃タイプのユニット編成割合
	private BonusInfo	atkRangeInfo1;
	/// <summary>
	/// Each role has a majority range 0.51-0.99 and an exactly-1.00 range for a single-role party;
	/// the two do not overlap, so at most one fires.
	/// </summary>
	private BonusInfo	atkRangeInfo2;
	//魔法タイプのユニット編成割合
	private BonusInfo	shooterRangeInfo1;
	private BonusInfo	shooterRangeInfo2;
	//防御タイプのユニット編成割合
	private BonusInfo	defRangeInfo1;
	private BonusInfo	defRangeInfo2;
	
	//攻撃タイプの編成割合
	private float atkRate = 0.0f;
	//魔法タイプの編成割合
	private float shooterRate = 0.0f;
	//防御タイプの編成割合
	private float defRate = 0.0f;

	public enum BonusType
	{
		NONE	= 0,	//なし
		ATTACK	= 1,	//攻撃タイプ
		SHOOTER	= 2,	//射撃タイプ
		DEFENSE	= 3,	//防御タイプ
		SPECAIL	= 4,	//特殊タイプ
	}

	public class BonusInfo
	{
		public float min;
		public float max;
		public BonusInfo( float min, float max )
		{
			this.min = min;
			this.max = max;
		}
		public bool ApplyRange( float rate )
		{
			return ( rate >= this.min && rate <= this.max );
		}
	}
	
	public RoleBonus()
	{
		atkSpeedVal		= 0.0f;
		addMaxCore		= 0;
		rainbowCoreNum	= 0;
		
		atkUnitNum		= 0;
		defUnitNum		= 0;
		shooterUnitNum	= 0;
	
		atkRangeInfo1		= new BonusInfo( 0.51f, 0.99f );
		atkRangeInfo2		= new BonusInfo( 1.00f, 1.00f );
		
		shooterRangeInfo1	= new BonusInfo( 0.51f, 0.99f );
		shooterRangeInfo2	= new BonusInfo( 1.00f, 1.00f );
		
		defRangeInfo1		= new BonusInfo( 0.51f, 0.99f );
		defRangeInfo2		= new BonusInfo( 1.00f, 1.00f );
	}

	public float CriticalUpVal			{ get{ return this.criticalUpVal;	} set{ this.criticalUpVal = value;	}	}
	public float AtkSpeedVal			{ get{ return this.atkSpeedVal;		} set{ this.atkSpeedVal = value;	}	}
	public float AddGuardRate			{ get{ return this.addGuardRate;	} set{ this.addGuardRate = value;	}	}
	
	public int AddMaxCore				{ get{ return this.addMaxCore;		} }
	public int RainbowCoreNum			{ get{ return this.rainbowCoreNum;	} }

	private int AllUnitNum				{ get{ return ( this.atkUnitNum + this.defUnitNum + this.shooterUnitNum ); } }
	
	public BonusType BType 				{ get{ return this.bonusTpe; } }
	
	//割合取得
	public float AttackRate				{ get{ return this.atkRate;			} }
	public float ShooterRate			{ get{ return this.shooterRate;		} }
	public float DefanceRate			{ get{ return this.defRate;			} }

	public void CreateBonus( List<SSvCard> cardList )
	{
		List<int> roleList = new List<int>();
		foreach( SSvCard card in cardList )
		{
			// Only unit-type cards with master data are counted; the rest are skipped rather than
			// failing.
			if( card.type != GameDef.CARD_TYPE_UNIT ) continue;		// Skip: カード種別が不正
			
			SSvUnitBaseData baseUnit = DataContext.GetUnitBaseData( card.bid );
			if( baseUnit == null ) continue;	// Skip: ユニットマスタデータ取得失敗
			
			roleList.Add( baseUnit.role );
		}
		
		CreateBonus( roleList );
	}
	
	public void CreateBonus( List<SSvUnit> unitList )
	{
		List<int> roleList = new List<int>();
		foreach( SSvUnit unit in unitList )
		{
			SSvUnitBaseData baseUnit = DataContext.GetUnitBaseData( unit.bid );
			if( baseUnit == null ) continue;	// Skip: ユニットマスタデータ取得失敗
			
			roleList.Add( baseUnit.role );
		}
		
		CreateBonus( roleList );
	}
	
	public void CreateBonus( List<int> roleList )
	{
		// 役割別のユニット数集計
		foreach( int role in roleList )
		{
			// Roles other than 0, 1 and 2 are not counted. Counts and bonus values are never
			// reset, so a second call on the same instance adds to the first.
			switch( role )
			{
				case 0: this.atkUnitNum++;		break;	// 前衛
				case 1:	this.shooterUnitNum++;	break;	// 遠隔
				case 2: this.defUnitNum++;		break;	// 後衛
			}
		}
		
		// 割合計算
		this.atkRate	= this.GetRate( JOB_TYPE.FIGHTER );
		this.shooterRate = this.GetRate( JOB_TYPE.SHOOTER );
		this.defRate	= this.GetRate( JOB_TYPE.TANK );
		
		// ユニット数が規定数以下なら適用しない
		if( this.AllUnitNum < CONDITIONS_UNIT_NUM )
		{
			// Fewer than four counted units apply nothing, including no mana or gauge change.
			return;
		}
		
		//攻撃系パーティーはクリティカル率が上昇
		if( this.atkRangeInfo1.ApplyRange( this.atkRate ) )
		{
			this.criticalUpVal += 0.02f;
			// bonusTpe is overwritten by each later match, so the balanced rule has the final say:
			// 5 fighters, 2 shooters and 2 tanks (0.56, 0.22, 0.22) get this +0.02, the balanced
			// +0.02 and end as SPECAIL.
			this.bonusTpe = BonusType.ATTACK;
		}
		
		// E.g. 3 fighters of 4 give 0.75 and the first range's +0.02, while 4 of 4 give exactly
		// 1.0 and only this +0.05.
		if( this.atkRangeInfo2.ApplyRange( this.atkRate ) )
		{
			this.criticalUpVal += 0.05f;
			this.bonusTpe = BonusType.ATTACK;
		}
	
		//遠距離攻撃系パーティーは攻撃速度が１段階に上がる
		if( this.shooterRangeInfo1.ApplyRange( this.shooterRate ) )
		{
			// atkSpeedVal is lowered, by 0.4 for a shooter majority and by 1.0 for an all-shooter
			// party.
			this.atkSpeedVal -= 0.4f;
			this.bonusTpe = BonusType.SHOOTER;
		}
		if( this.shooterRangeInfo2.ApplyRange( this.shooterRate ) )
		{
			this.atkSpeedVal -= 1.0f;
			this.bonusTpe = BonusType.SHOOTER;
		}
		
		//防御系パーティーはダメージガード確率が上昇
		if( this.defRangeInfo1.ApplyRange( this.defRate ) )
		{
			this.addGuardRate += 0.25f;
			this.bonusTpe = BonusType.DEFENSE;
		}
		if( this.defRangeInfo2.ApplyRange( this.defRate ) )
		{
			this.addGuardRate += 0.50f;
			this.bonusTpe = BonusType.DEFENSE;
		}

		
		//力の編成(３タイプ均等)
		if( ( this.atkRate >= 0.21f ) && ( this.defRate >= 0.21f ) && ( this.shooterRate >= 0.21f ) )
		{
			//クリティカルアップの割合が上昇
			this.criticalUpVal += 0.02f;
		
			//遠距離攻撃系パーティーは攻撃速度が１段階に上がる
			this.atkSpeedVal -= 0.4f;
			
			//防御系パーティーはダメージガード確率が上昇
			this.addGuardRate += 0.25f;
			
			//最大コストが3アップ
			this.addMaxCore += 3;
			
			//レインボーコアが3つの状態で開始
			this.rainbowCoreNum += 3;
			
			//特殊
			this.bonusTpe = BonusType.SPECAIL;
		}
		
		//レインボーコア発生数が指定されていればそれぞれ発生させる
		if( PlayerManager.Get() != null )
		{
			// AddMana(10) is called once per rainbow core, so the balanced bonus makes three
			// calls.
			for( int i = 0; i < this.rainbowCoreNum; i++ )
			{
				PlayerManager.Get().AddMana( 10 );
			}
		}
		
		//増加したコスト数を適用
		if( InterfaceManager.Get() != null )
		{
			// The gauge maximum is 10 plus addMaxCore, so 13 with the balanced bonus.
			InterfaceManager.Get()._panelManaGage.SetMaxManaNum( 10 + this.addMaxCore );
		}
	}
	
	private float GetRate( JOB_TYPE type )
	{
		switch( type )
		{
			// 1.0f forces float division, e.g. 3 of 4 gives 0.75 instead of integer 0.
			case JOB_TYPE.FIGHTER:		return ( 1.0f * this.atkUnitNum		/ this.AllUnitNum );
			case JOB_TYPE.SHOOTER:		return ( 1.0f * this.shooterUnitNum	/ this.AllUnitNum );
			case JOB_TYPE.TANK:			return ( 1.0f * this.defUnitNum		/ this.AllUnitNum );
		}
		return 0.0f;
	}
}
