/*
 * Spawns a damage-number panel from a prefab into its own UI group, writes the damage into a
 * label, and hands the position and lifetime on to the base attack effect's Init. Show is the
 * entry point. Destory clears the whole group, not just this one object.
 */
using UnityEngine;

public class MultiDamageBossEffect : MultiAttackBossEffect 
{
	private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/field_boss_damage.prefab";

	/// <summary>
	/// 演出用グループ。
	/// </summary>
	private const string Group = "multi_damage_boss_effect";

	[SerializeField]
	private UILabel dmgTxt;

	protected override void Update () 
	{
		base.Update();
	}

	/// <summary>
	/// パネルを表示.
	/// </summary>
	/// <param name="pos">表示位置.</param> 
	/// <param name="destoryTime">破棄までの時間.</param>
	/// <param name="dmg">表示するダメージ.</param>
	public static void Show(Vector3 pos, float destoryTime, int dmg)
	{
		// コアを生成する.
		var obj = UIManager.InstantiatePanel(PrefabPath, Group);
		if( obj == null ){ return; }

		// 演出呼び出し.
		var eff = obj.GetComponent<MultiDamageBossEffect>();
		eff.Init(pos, destoryTime, dmg);
	}

	/// <summary>
	/// 利用前準備
	/// </summary>
	private void Init(Vector3 pos, float destoryTime, int dmg)
	{
		// Formats the integer with no separators or sign padding, so 12345 shows as "12345".
		this.dmgTxt.text = string.Format("{0}",dmg);

		base.Init(pos, destoryTime);
	}

	/// <summary>
	/// 利用後破棄
	/// </summary>
	protected override void Destory()
	{
		UIManager.ClearGroup(Group);
	}
}
