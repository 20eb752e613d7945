/*
 * Prepares the assets for an upcoming battle and then hands control back to the battle scene. On
 * Start it stops any running bundle loads and opens the Waiting scene with the telop type from the
 * scene args. It then fades in from black, collects the stage IDs and units for either a PVP match
 * or a quest, and passes them to BattleData.AssetManager. Update runs a Procedure that polls Wait
 * each frame until no download is needed or the asset manager reports completion. Wait then warms
 * shaders, calls ReturnBattle and clears the procedure. OnSingletonDestroy removes the download
 * scene and, if its singleton still exists, the Waiting scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトルデータダウンロードメイン.
/// ダウンロードが必要な正式戦闘用のデータをダウンロードするシーンのメイン処理
/// </summary>
public class BattleDownloadMain : SingletonBase<BattleDownloadMain> {

	private Procedure m_Proc;
	private AssetBundleWaitMain m_Waiting;

	// Use this for initialization
	private void Start () {

		// Any bundle loading still in progress is aborted before the new download request below is
		// issued.
		AssetBundleManager.Abort();

		AssetBundleWaitMain.TelopType type = AssetBundleWaitMain.TelopType.NONE;
		if (SceneManager.CurrentScene.args != null) {
			object val = null;
			if (SceneManager.CurrentScene.args.TryGetValue("telopType", out val)) {
				// The args entry must hold a boxed TelopType, or this unboxing cast throws; a
				// missing key leaves the type at NONE.
				type = (AssetBundleWaitMain.TelopType)val;
			}
		}

		//暗転するシーン開始
		GameObject waiting = SceneManager.LoadAdditive (SceneManager.SceneList.Waiting);
		// If the Waiting scene gives no object, m_Waiting stays null, so SetTelopType and the
		// Reload at the end of Start are both skipped.
		if (waiting != null) {
			m_Waiting = waiting.GetComponent<AssetBundleWaitMain> ();
			m_Waiting.SetTelopType (type);
		}

		//フェードイン開始
		Fade.SetColor (Color.black);
		Fade.Start (Color.clear, 0.5f);

		//リソースダウンロード
		m_Proc = new Procedure (Wait);

		// In PVP, enemy, big boss and boss units are flattened into one enemy array, while
		// guardians and assist units go in their own arrays.
		if (BattleDataManager.battle.rule.isPVP) {
			List<SSvUnit> enemyunit = new List<SSvUnit> ();

			foreach (KeyValuePair<int, SSvUnit[]> dir in BattleDataManager.vs_data.enemyUnitDir) {
				foreach (SSvUnit unit in dir.Value) {
					enemyunit.Add (unit);
				}
			}

			foreach (KeyValuePair<int, SSvUnit[]> dir in BattleDataManager.vs_data.bigBossUnitDir) {
				foreach (SSvUnit unit in dir.Value) {
					enemyunit.Add (unit);
				}
			}

			List<SSvUnit> guadianunit = new List<SSvUnit>();
			foreach (KeyValuePair<int, SSvUnit> dir in BattleDataManager.vs_data.guardianUnit) {
				// Guardian entries are single units and null slots are dropped; array entries from
				// the other dictionaries are added as they are.
				if (dir.Value != null) guadianunit.Add (dir.Value);
			}

			foreach (KeyValuePair<int, SSvUnit[]> dir in BattleDataManager.vs_data.bossUnitDir) {
				foreach (SSvUnit unit in dir.Value) {
					enemyunit.Add (unit);
				}
			}

			List<SSvUnit> supporter = new List<SSvUnit> ();

			// A null MultiAssist list gives an empty supporter array rather than an error.
			if (BattleDataManager.vs_data.MultiAssist != null) {
				foreach (SSvMultiBattleAssist multiassist in BattleDataManager.vs_data.MultiAssist) {
					supporter.Add (multiassist.assist_unit);
				}
			}

			List<int> stageid = null;

			// A quest-type match downloads only the quest's single stage; other match types use
			// the stage list carried in the vs data.
			if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST) {
				SSvQuestBaseData data = BattleDataManager.quest_base;
				stageid = new List<int> ();
				stageid.Add (BattleDataManager.quest_base.stage_id);
			} else {
				stageid = BattleDataManager.vs_data.stageIDList;
			}

			BattleData.AssetManager.PVPDownloadLoad(
				stageid.ToArray(),
				BattleDataManager.vs_data.MyParty,
				enemyunit.ToArray(),
				guadianunit.ToArray(),
				supporter.ToArray(),
				BattleDataManager.vs_data.enemyBattleShip
			);
		} else {
			// The quest stage comes first, followed by one stage per wave, while mapsets come only
			// from waves; with three waves, stageids has 4 entries and mapsets has 3.
			List<int> stageids = new List<int>();
			List<int> mapsets = new List<int> ();
			stageids.Add (BattleDataManager.quest_base.stage_id);
			if (BattleDataManager.enemy_wave != null) {
				foreach (SSvEnemyWave wave in BattleDataManager.enemy_wave) {
					stageids.Add (wave.stage_id);
					mapsets.Add (wave.mapset_id);
				}
			}

			BattleData.AssetManager.DownloadLoad(
				stageids.ToArray(),
				mapsets.ToArray(),
				BattleDataManager.party,
				BattleDataManager.friend,
				BattleDataManager.quest_id,
				BattleDataManager.enemy_wave
			);
		}

		// Reload is called only after the download request has been issued.
		if (m_Waiting != null) {
			m_Waiting.Reload ();
		}
	}

	// Update is called once per frame
	private void Update () {

		m_Proc.Execute ();
	}

	/// <summary>
	/// シングルトンでAwake時に通るルート.継承必須
	/// </summary>
	protected override void OnSingletonAwake(){
	}
	
	/// <summary>
	/// シングルトンでOnDestroy時に通るルート.継承必須
	/// </summary>
	protected override void OnSingletonDestroy(){
		SceneManager.RemoveScene (SceneManager.SceneList.DownLoad);
		//ウェイティング周りもここにくる前に終了させておくこと
		if (SingletonBase<AssetBundleWaitMain>.Instance != null) {
			SceneManager.RemoveScene (SceneManager.SceneList.Waiting);
		}
		m_Waiting = null;
	}

	/// <summary>
	/// フェードイン完了通知.
	/// </summary>
	private void SendCompleteFadein (){
	}

	/// <summary>
	/// ベースデータ接続完了通知.
	/// </summary>
	private void SendCompleteConnect ()
	{
	}

	/// <summary>
	/// アセットバンドル通信完了通知.
	/// </summary>
	private void SendCompleteAssetBundle ()
	{
	}

	/// <summary>
	/// シーン終了.
	/// </summary>
	private void SendCompleteFadeout() {
	}

	/// <summary>
	/// データ処理を親へ.
	/// </summary>
	private void SendMessageBack (){
	}

	/// <summary>
	/// 最終的にフェードアウト.
	/// </summary>
	private void Wait(){

		bool isEnd = false;

		// When no download is needed, the scene finishes on the first poll without consulting the
		// asset manager.
		if (!ResourceLoader.NeedDownloadData) {
			isEnd = true;
		} else {
			isEnd = BattleData.AssetManager.IsComplete;
		}

		if (isEnd) {

			//全アセットロード完了後に色々バックグラウンドで読み込ませる
			UnityEngine.Shader.WarmupAllShaders();

			//戦闘シーンに戻る.

			SceneManager.ReturnBattle ();

			// Clearing Func ends the polling, so ReturnBattle is requested only once.
			m_Proc.Func = null;

		}
	}
}
