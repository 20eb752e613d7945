/*
 * Switches PvP battle music at most once per battle. WaveStartPlay starts the given default track
 * or the BGM_A02 fallback, SetBgmInfo stores the condition data, and CheckChangeBGM starts
 * ChangeBgm when the remaining enemy count or the boss HP drops to condVal. The static instance is
 * kept only in PvP battles.
 */
using UnityEngine;
using System.Collections;

public class PVPBgmDataManager : MonoBehaviour 
{
	static PVPBgmDataManager inst;

	VsDataManager.BgmData bgmData;
	
	void Awake() 
	{
		// Outside PvP the component disables itself and leaves Inst null.
		enabled = BattleDataManager.battle.rule.isPVP;

		if (!enabled) 
			return;

		if (inst == null) 
			inst = this;
	}

	void OnDestroy()
	{
		inst = null;
	}

	public static PVPBgmDataManager Inst 
	{
		get { return inst; }
	}

	public void SetBgmInfo(VsDataManager.BgmData bgmData)
	{
		this.bgmData = bgmData;
	}

	//BGM条件の判定
	public void CheckChangeBGM()
	{	
		//BGMの指定がない場合は、何もしない
		if (bgmData == null)
			return;

		//すでに曲が変えられている場合は、何もしない
		if (bgmData.onChanged)
			return;

		// StartCoroutine runs ChangeBgm up to its first yield at once, so onChanged is already
		// true when this returns and later calls stop at the check above.
		switch (bgmData.condType)
		{
		//全滅時にBGMを切り替える
		case (int)Constants.PVPBattleBGMCondType.PLAYER_ALL_DEAD:
				
			//残り進行数が0以下の場合は、切り替えない
			if ( PVPEnemyManager.Inst.CurrentEnemyNum <= 0 )
				return;

			//残り進行数が条件設定値以下になったら曲を切り替える
			if( PVPEnemyManager.Inst.CurrentEnemyNum <= bgmData.condVal )
				StartCoroutine(ChangeBgm());

			break;
		//ボスのHP残量で、BGMを切り替える
		case (int)Constants.PVPBattleBGMCondType.BOSS_HP_PERCENT:

			if (PVPEnemyManager.Inst.BigBoss == null )
				return;

			// After this guard, hp/hpMax is compared with condVal as a percent: condVal 30 and 250
			// of 1000 HP give 0.25 ≤ 0.30, so the music changes.
			if ( PVPEnemyManager.Inst.BigBoss._battleParamInfo.hp <= 0 )
				return;
				
			//現在のHPパーセントが、条件設定値以下の場合、曲を切り替える
			if ((float)PVPEnemyManager.Inst.BigBoss._battleParamInfo.hp / 
				(float)PVPEnemyManager.Inst.BigBoss._battleParamInfo.hpMax <= bgmData.condVal * 0.01f )
				StartCoroutine(ChangeBgm());
			
			break;
		}
	}

	//BGMを再生する
	public void WaveStartPlay()
	{
		//BGM情報がなければ、standbyを再生させる
		if (bgmData == null)
		{
			BgmManager.StartByType(BGMType.BGM_A02);	
			return;
		}

		//BGMを初期化
		string bgm = string.Empty;

		//初期BGMに指定のBGMをセット
		bgm = bgmData.defaultBgmTitle;

		//再生
		if (string.IsNullOrEmpty(bgm))
			BgmManager.StartByType(BGMType.BGM_A02);
		else
			BgmManager.StartByName(bgm);
	}

	//BGMの切り替え
	IEnumerator ChangeBgm()
	{

		//曲を切り替え済みにする
		bgmData.onChanged = true;

		//再生しているBGMを終了する
		BgmManager.EndCurrentBGM();


		//0.5秒後に次の曲を再生する
		yield return new WaitForSeconds(0.5f);

		BgmManager.StartByName(bgmData.changeBgmTitle);
	}
}
