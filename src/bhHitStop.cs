using Battle;

/// <summary>
/// Holds the character still while a hit stop is on (CharaBehavior.ChangeHitStopState).
/// CharaBehavior puts it first in the list so it outranks every other behaviour.
/// </summary>
public class bhHitStop : baseBehavior
{
	//コンストラクタ
	public bhHitStop(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.HitStop;
	}

	// エントリチェック
	override public bool CheckEntry()
	{
		return _chara._isHitStopping;
	}

	// The behaviour ends when the hit stop is released.
	override public bool Execute()
	{
		return !_chara._isHitStopping;
	}
}
