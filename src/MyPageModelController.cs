/*
 * Shows the party's unit models one at a time in a 3D scene on the my page, with rarity-dependent
 * particle effects and a shadow. Create3DBase instantiates the 3d_robot prefab and stores its
 * controller as the static Inst, which OnDestroy clears. Init then builds a hidden model per party
 * unit and the effect particle sets, and InitMachineModel switches the visible model by party
 * index. Init must run before InitMachineModel, since the shadow, model list and particle lists it
 * uses are filled there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyPageModelController : MonoBehaviour
{
	//キャラの演出アニメ種別
	public enum CharaAnimType
	{
		LAND_WAIT = 0,
		ATTACK = 1
	}

	[Serializable]
	public class AnimSet
	{
		public float rotSpeed = 0.5f;
		public float startAngle = 60.0f;
	}
    
    #region InstPattern
    private static MyPageModelController inst = null;
	public static MyPageModelController Inst
    {
        get
        {
            return MyPageModelController.inst;
        }
        
    }

    #endregion

    #region 基地３Dコントロール
    [SerializeField]
    private UnityEngine.Transform machineTrans;  // Transform for the machine
    [SerializeField]
    private UnityEngine.Transform effectTrans;  // Transform for the effect
    [SerializeField]
    private GameObject[] effectPrefab;  // Prefab for the effect
    [SerializeField]
    private GameObject shadowPrefab;  // Prefab for the shadow
    [SerializeField]
    private AnimSet animSetData;  // Animation set data
    [SerializeField]
    private Camera robotCamera;  // Camera for the robot
    private List<Tuple<GameObject, int>> machineObjList = null;  // List of machine objects
    private GameObject shadowObj = null;  // Shadow object
    private List<CharaMinimumBehavior> charaList;  // List of character behaviors
    private List<AnimationController> animCtrlList = null;  // List of animation controllers
    private GameObject currentMachine;  // Current machine
    private List<UIParticleController> currentPt = new List<UIParticleController>();  // List of current particle controllers
    /// <summary>
    /// Eleven particle lists indexed by rarity minus one; Awake creates all of them and Init fills
    /// the first ten.
    /// </summary>
    private List<UIParticleController>[] ptCtrlList = new List<UIParticleController>[11];  // List of particle controllers
	/// <summary>
	/// Ratio of the 1.775 reference aspect to the active view's aspect, used in Awake to move the
	/// camera; it stays 1 if either ratio is not positive.
	/// </summary>
	private float scaleHeight = 1.0f;
	private const float shipModelScale = 0.7f;
	
    private void Awake()
    {
        for (int i = 0; i < 11; i++)
        {
            this.ptCtrlList[i] = new List<UIParticleController>();
        }

		//カメラのアスペクト比を調整
		Rect rect = new Rect(0f, 0f, 1f, 1f);

		float targetY;
		float targetX;
		
		Rect viewRect = Cover.Manager.GetActiveRect();
		targetX = viewRect.width;
		targetY = viewRect.height;
		
		float crrentRatio = 1.775f;
		float ratio = targetX / targetY;
		
		rect.x = 0;
		rect.width = 1;
		rect.y = 0;
		rect.height = 1;
		
		if(crrentRatio > 0f && ratio > 0)
			scaleHeight = crrentRatio / ratio;
		
		robotCamera.rect = rect;
		
		Vector3 offsetV = new Vector3(-1.1f, 0, 0);		
		// Scales the camera's offset from the point (-1.1, 0, 0) by scaleHeight. For example, a
		// 2436x1125 view gives ratio 2.165 and scaleHeight 0.82, so a local x of 0.9 becomes (0.9
		// + 1.1) * 0.82 - 1.1 = 0.54. At exactly 1.775 the position is unchanged.
		robotCamera.transform.localPosition = (robotCamera.transform.localPosition - offsetV) * scaleHeight + offsetV;

		if(SafeArea.CheckUseSafeArea())
		{
			robotCamera.transform.localPosition = robotCamera.transform.localPosition + new Vector3(0f, -0.25f, 0f);
		}
	}
    
    void OnDestroy()
    {
        MyPageModelController.inst = null;
    }
    
    public static void Create3DBase()
    {
		// Only creates an instance when none is registered; if the prefab lacks this component,
		// Inst is set to null.
		if(MyPageModelController.inst == null)
		{
			//3Dモデル表示用のアセットをロードする
			GameObject obj = UnityEngine.Object.Instantiate(ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/3d_robot.prefab")) as GameObject;

			if(obj != null)
			{
				MyPageModelController mainCnt = obj.GetComponent<MyPageModelController>();
				MyPageModelController.inst = mainCnt;
			}
		}
    }
	
    public void Init(SSvUnitParty party)
    {
        this.machineObjList = new List<Tuple<GameObject, int>>();
        charaList = new List<CharaMinimumBehavior>();
        animCtrlList = new List<AnimationController>();
        List<SSvUnit> unitList = new List<SSvUnit>(party.unit);
        //キャラの初期化
        unitList.ForEach(item =>
        {
            SSvUnitBaseData svUnitBase = DataContext.GetUnitBaseData(item.bid);
            string prefabStr = CharaPrefabUtility.PrefabIDToFullPathMini(svUnitBase.pfb_id1);
            
            GameObject baseObj = UnityEngine.Object.Instantiate(ResourceLoader.Load(prefabStr)) as GameObject;
            CharaMinimumBehavior behavior = baseObj.GetComponent<CharaMinimumBehavior>();
            Vector3 defaultPos = baseObj.transform.localPosition;
            Vector3 defaultEuler = baseObj.transform.localEulerAngles;
            Vector3 defaultScale = baseObj.transform.localScale;
            
            if(behavior != null)
            {
                charaList.Add(behavior);
                AnimationController c = behavior.bodyTransform.gameObject.AddComponentOnce<AnimationController>();
                // animCtrlList gets an entry only when the unit has a behaviour, so its indices
                // can fall out of step with machineObjList. InitMachineModel finds the controller
                // through the unit's index in charaList.
                animCtrlList.Add(c);
                
                // Units with a behaviour face their RotationStopAngle and are shifted by
                // WaitOffset, while others keep the prefab's own local transform.
                defaultEuler.y = behavior.RotationStopAngle;
                defaultPos += behavior.WaitOffset;
            }
            // Assigning transform.parent keeps the world position, so the saved local position,
            // rotation and scale are reapplied afterwards to place the model relative to
            // machineTrans.
            baseObj.transform.parent = this.machineTrans;
            baseObj.transform.localPosition = defaultPos;
            baseObj.transform.localEulerAngles = defaultEuler;
            baseObj.transform.localScale = defaultScale;
            baseObj.SetActive(false);
            // Rarity is stored minus one so it indexes ptCtrlList directly; rarity 1 selects list
            // 0.
            this.machineObjList.Add(new Tuple<GameObject, int>(baseObj, svUnitBase.rarity - 1));
        });

        // Runs for indices 0 to 9 because ptCtrlList has 11 entries, so effectPrefab needs at
        // least ten elements and list 10 stays empty. Clearing first keeps a repeated Init from
        // holding on to old controllers.
        for (int i = 0; i < this.ptCtrlList.Length - 1; i++)
        {
            this.ptCtrlList[i].Clear();
            GameObject baseObj = UnityEngine.Object.Instantiate(this.effectPrefab[i]);
            if (baseObj != null)
            {
                baseObj.transform.parent = this.effectTrans;
                baseObj.transform.localPosition = Vector3.zero;
                foreach (GameObject child in baseObj.GetChildList())
                {
                    UIParticleController cnt = child.GetComponent<UIParticleController>();
                    if (cnt != null)
                    {
                        this.ptCtrlList[i].Add(cnt);
                    }
                }
            }
        }

        // The shadow stays hidden until InitMachineModel first shows a model.
        this.shadowObj = SystemFunction.Instantiate(this.shadowPrefab, this.effectTrans, this.shadowPrefab.name);
        this.shadowObj.SetActive(false);
        this.shadowObj.transform.localPosition = new Vector3(0, -0.5f, -0.5f);
		this.shadowObj.transform.localEulerAngles = Vector3.right * 30f;
    }
    
    /// <summary>
    /// Clears the lists and destroys this object; OnDestroy then resets Inst to null so
    /// Create3DBase can build a new one.
    /// </summary>
    public void Destroy3DBase()
    {
        if(this.charaList != null)
        {
            this.charaList.Clear();
        }

        if(this.machineObjList != null)
        {
            this.machineObjList.Clear();
        }

        if(animCtrlList != null)
        {
            animCtrlList.Clear();
        }

        UnityEngine.Object.Destroy(this.gameObject);
        
    }
    
    /// <summary>
    /// index is a position in the party as passed to Init. The previous model is hidden, then the
    /// new one is shown either with an attack animation and effects or directly in its wait pose.
    /// </summary>
    public void InitMachineModel(int index, bool showEffect)
    {
        //現在のモデルを非表示にする
        if (this.currentMachine != null)
        {
            this.currentMachine.gameObject.SetActive(false);
        }

        this.shadowObj.SetActive(true);

        //新しいモデルを表示する
        this.currentMachine = this.machineObjList[index].Item1;
        CharaMinimumBehavior chara = this.currentMachine.GetComponent<CharaMinimumBehavior>();
        AnimationController currentAnimCtrl = chara != null ? this.animCtrlList[this.charaList.IndexOf(chara)] : null;
        float rotationStopAngle = chara != null ? chara.RotationStopAngle : 0f;

        if (showEffect)
        {
            // PlayAnim gets two callbacks. One activates the model and snaps it to startAngle with
            // a zero-length tween. The other cross-fades to LAND_WAIT over 0.2, and in the
            // cross-fade's callback turns the model to its stop angle over rotSpeed.
            currentAnimCtrl.PlayAnim((int)CharaAnimType.ATTACK, 0.0f, (go) =>
                                                    {
                                                        currentMachine.SetActive(true);
                                                        TweenRotation.Begin(currentMachine, 0.0f, Quaternion.AngleAxis(animSetData.startAngle, Vector3.up));
                                                    },
                                                    (go) =>
                                                    {
                                                        //待機モーションにモーションブレンドを行いかつ回転停止
                                                        currentAnimCtrl.CrossFade((int)CharaAnimType.LAND_WAIT, 0.2f, (self) =>
                                                        {
                                                            TweenRotation.Begin(currentMachine, animSetData.rotSpeed, Quaternion.AngleAxis(rotationStopAngle, Vector3.up));
                                                        });
                                                    });

            // Stops the previous set of particles, then plays every particle in the set for the
            // new unit's rarity.
            foreach (UIParticleController cnt in this.currentPt)
            {
                cnt.Stop();
            }
            this.currentPt = this.ptCtrlList[this.machineObjList[index].Item2];
            foreach (UIParticleController cnt in this.currentPt)
            {
                cnt.Play();
            }
        }
        else
        {
            this.currentMachine.SetActive(true);
            currentAnimCtrl.PlayAnim((int)CharaAnimType.LAND_WAIT, 0.0f);
            // Without the effect, only particles marked loopAnim are started from the rarity's
            // set.
            this.currentPt = this.ptCtrlList[this.machineObjList[index].Item2];
            foreach (UIParticleController cnt in this.currentPt)
            {
                if (cnt.loopAnim)
                {
                    cnt.Play();
                }
            }
        }
    }
    
    #endregion
}
