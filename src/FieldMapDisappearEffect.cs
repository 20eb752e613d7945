/*
 * Plays a boss leaving the field map as a per-frame state machine. Create instantiates the prefab,
 * and Init starts at CREATE_OBJ, which spawns the boss model at the boss's chip, waits for it to
 * load and then idles. StartDisappear queues FOCUS: the camera moves to the boss, the DEAD
 * animation plays with sounds and effects, and after a timed wait the model and this object are
 * destroyed. OnDestroy then passes bossData to onFinish.
 */
using UnityEngine;
using System;

public class FieldMapDisappearEffect : MonoBehaviour
{
	// 状態
	public enum Status {
		NONE = 0,
		CREATE_OBJ,	//アニメポイントのオブジェを作る
		LOAD_END,	//アニメポイントのアニメがロードし終わった
		FOCUS,		//カメラ移動して寄る
		FOCUS_WAIT,	//寄るまで待つ
		PLAY,		//再生
		WAIT,		//景色を戻すまでのウエイト（キャラだけ残るので）
		CLEAR_OBJ,	//アニメポイントのオブジェを消す
	}
	
	public System.Action<SSvMultiBoss> onFinish = null;	//終了時コールバック
	
	const string PrefabPath = "Assets/Design/FieldMap/Map/Prefab/field_boss_disappear.prefab";
	[SerializeField]
	float animWaitSeconds = 8f;
	[SerializeField]
	Transform bossTrans = null;
	
	[SerializeField]
	GameObject effectObj = null;
	
	
	FieldMapBoss animBoss = null;		//3dオブジェメッシュ

	SSvMultiBoss bossData;
	
	Status currentStatus;
	Status nextStatus;
	
	Vector3 pos;
	float timer = 0f;
	int bossType = 0;

	// 毎フレーム処理
	void Update () {
		switch(currentStatus) {
		case Status.CREATE_OBJ:
			//0.ボスのモデルを生成する
			SSvMultiBossAppearBaseData baseData = DataContext.GetMultiBossBaseData(bossData.boss_id, false);
			// With no base data for boss_id, the effect goes straight to CLEAR_OBJ, which destroys
			// it and still fires onFinish through OnDestroy.
			if( baseData == null ) {
				currentStatus = Status.CLEAR_OBJ;
				break;
			}
			bossType = baseData.type;
			pos = FieldMapChip.ChipPosToWorldPos(bossData.x, bossData.y);
			gameObject.transform.position = pos;
			animBoss = FieldMapBoss.CreateBossAnim(baseData.type, bossData.model, FieldMapManager.Inst.CharaTrans);
			// The effect object keeps the chip's world position; only the boss model gets the
			// BIG_BOSS depth, and FOCUS later targets this z-adjusted pos.
			pos.z = FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BIG_BOSS];
			animBoss.transform.position = pos;
			animBoss.gameObject.name = "disappear_boss";
			currentStatus = Status.LOAD_END;
			break;
		case Status.LOAD_END:
			//1.3Dモデルのロードを検知する
			if (animBoss.IsLoadEnd) {
				animBoss.PlayAnim(FieldMapBoss.AnimState.LAND_WAIT);
				// After loading, the machine idles in NONE until StartDisappear queues FOCUS, so
				// StartDisappear may be called before the model has loaded.
				currentStatus = Status.NONE;
			}
			break;
			
		case Status.FOCUS:
			FieldMapManager.Inst.FieldCamera.MoveToTargetPosition(pos, 1f);
			currentStatus = Status.FOCUS_WAIT;
			break;
			
		case Status.FOCUS_WAIT:
			//カメラの移動終了を待ち
			if (FieldMapManager.Inst.FieldCamera.IsMoving) {
				return;
			}
			
			//3.再生
			currentStatus = Status.PLAY;
			break;
		
		case Status.PLAY:
			animBoss.CrossFade(FieldMapBoss.AnimState.DEAD);
			// The big boss waits the serialized animWaitSeconds (8 by default). Invoke finds the
			// sound methods by name, so renaming PlayBrokenSE or PlayExplotionSE silences them
			// without a compile error.
			if( bossType == (int)MstMultiBossData.Type.FIELD_BIG_BOSS ) {
				//大ボスの場合
				Invoke("PlayBrokenSE", 0.5f);
				Invoke("PlayExplotionSE", 4.5f);
				FieldMapManager.Inst.FieldCamera.PlayBossBreakAnim();
				effectObj.gameObject.SetActive(true);
			} else {
				//小ボス、中ボスの場合
				FieldMapParticleManager.Inst.CreateParticle(FieldMapParticleData.ParticleType.EXPLOSION_M, (int)bossData.x, (int)bossData.y);
				animWaitSeconds = 2f;
			}
			
			timer = 0f;
			
			currentStatus = Status.WAIT;
			break;
		
		case Status.WAIT:
			// The timer adds frame time; for a small or medium boss the wait is 2 seconds, so
			// clearing happens on the first frame after that.
			if ((timer += Time.deltaTime) > animWaitSeconds) {
				timer = 0f;
				FieldMapManager.Inst.FieldCamera.StopCameraAnim();
				currentStatus = Status.CLEAR_OBJ;
			}
			break;
			
		//4.
		case Status.CLEAR_OBJ:
			//アニメーションを終了させる
			Destory();
			currentStatus = Status.NONE;
			break;
			
		case Status.NONE:
			if (nextStatus != Status.NONE) {
				currentStatus = nextStatus;
				nextStatus = Status.NONE;
			}
			break;
		}
	}
	
	void OnDestroy() {
		if( onFinish != null ) {
			onFinish( bossData );
		}
	}
	
	
	public static FieldMapDisappearEffect Create(SSvMultiBoss bossData, System.Action<SSvMultiBoss> onFinish = null) {
		GameObject obj = Instantiate(ResourceLoader.Load(PrefabPath)) as GameObject;
		FieldMapDisappearEffect effectObj = obj.GetComponent<FieldMapDisappearEffect>();
		effectObj.Init(bossData, onFinish);
		return effectObj;
	}
	
	public void Destory() {
		if (animBoss != null) {
			GameObject.Destroy(animBoss.gameObject);
		}
		GameObject.Destroy(this.gameObject);
	}
	
	//画面を下げて大ボス退場
	public void StartDisappear (System.Action<SSvMultiBoss> onFinish = null) {
		// Replaces any callback given to Create, even with null; the queued status is taken up
		// only while currentStatus is NONE.
		this.onFinish = onFinish;
		nextStatus = Status.FOCUS;
	}
	
	void Init(SSvMultiBoss bossData, System.Action<SSvMultiBoss> onFinish) {
		//大ボス退場モーション
		this.bossData = bossData;
		this.onFinish = onFinish;
		currentStatus = Status.CREATE_OBJ;
		effectObj.gameObject.SetActive(false);
	}
	
	void PlayExplotionSE() {
		SeManager.PlaySE(Multi.Sound.SEMultiDef.BIG_BOSS_BROKEN_EXPLOSION, false);
	}
	void PlayBrokenSE() {
		SeManager.PlaySE(Multi.Sound.SEMultiDef.BIG_BOSS_BROKEN1, false);
	}
	
	public Vector3 TransPosition {
		get {
			return transform.position;
		}
	}
	
	//MonoBehaviourのコールバック
	void Awake() {}
	
	void Start() {}
	

}
