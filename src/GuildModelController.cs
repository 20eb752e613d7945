/*
 * Holds one 3D guild scene, made by instantiating a prefab in Create3DBase and reachable through
 * the static Inst. Awake fits the robot camera to the screen aspect. Init loads a unit model by
 * base id, parents it under machineTrans and keeps it inactive, and InitMachineModel shows that
 * model and plays its wait animation. Destroy3DBase clears the lists and destroys the object,
 * after which OnDestroy resets Inst so Create3DBase can build a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildModelController : MonoBehaviour
{
    public enum CharaAnimType
    {
        LAND_WAIT = 0,
        ATTACK,
    }

    private const float shipModelScale = 0.7f;

    private static GuildModelController inst;

    public static GuildModelController Inst
    {
        get { return inst; }
    }
    
    [SerializeField]
    private Transform machineTrans;					// 機体を表示するTransform位置
    [SerializeField]
    private AnimSet animSetData;					// 全般的なアニメーション設定
    [SerializeField]
    private Camera robotCamera;						// キャラ表示用カメラ

    private List<Tuple<GameObject, int>> machineObjList;		// 生成した機体のGameObject
    private List<CharaMinimumBehavior> charaList;
    private List<AnimationController> animCtrlList;
    private GameObject currentMachine;                      // 現在の機体

    void Awake()
    {
        // レターボックス処理
        {
            // カメラ描画位置を設定
            Rect r = new Rect(0f, 0f, 1f, 1f);

            var targetAspect = 1.775f;

            // 現状のアスペクト比を算出
            float screenAspect = (float)Screen.width / (float)Screen.height;

            r.x = 0f;
            r.width = 1f;
            r.y = 0f;
            r.height = 1f;

            // アスペクト比を調整
            if ((targetAspect > 0.0f) && (screenAspect > 0.0f))
            {
                // scaleHeight is 1.775 over the screen aspect: about 0.998 on 1920x1080 (aspect
                // 1.778) and about 0.80 on 2400x1080 (2.222). It stays 1 if either ratio is not
                // positive.
                scaleHeight = targetAspect / screenAspect;
            }

            robotCamera.rect = r;
            var offset = new Vector3(-1.1f, 0.0f, 0.0f);
            // Scales the camera's local position around (-1.1, 0, 0): x at 0 with scaleHeight 0.8
            // becomes (0 + 1.1) × 0.8 − 1.1 = −0.22, so wider screens pull the camera toward that
            // point.
            robotCamera.transform.localPosition = (robotCamera.transform.localPosition - offset) * scaleHeight + offset;
        }
    }

    void OnDestroy()
    {
        inst = null;
    }

    private float scaleHeight = 1f;


    public static void Create3DBase()
    {
        // Inst stays null if the prefab does not load or has no GuildModelController.
        if (inst == null)
        {
            GameObject  work_base = ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/3d_robot_guild.prefab") as GameObject;
            if (work_base != null)
            {

                GameObject work_obj = Instantiate(work_base) as GameObject;
                if (work_obj != null)
                {
                    GuildModelController work_inst = work_obj.GetComponent<GuildModelController>();
                    inst = work_inst;
                }
            }
        }
    }

    /// <summary>
    /// 3Dベースを初期化
    /// </summary>
    public void Init(int _unit_base_id)
    {
        // The lists are replaced on each call, so only the one model loaded here sits at index 0;
        // an unknown base id returns with all three lists empty.
        machineObjList = new List<Tuple<GameObject, int>>();
        charaList = new List<CharaMinimumBehavior>();
        animCtrlList = new List<AnimationController>();

        SSvUnitBaseData _unit_base_data = DataContext.GetUnitBaseData(_unit_base_id);
        if (_unit_base_data == null) { return; }
        {
            string name = CharaPrefabUtility.PrefabIDToFullPathMini(_unit_base_data.pfb_id1);
            GameObject work_base = ResourceLoader.Load(name) as GameObject;
            GameObject work_go = Instantiate(work_base) as GameObject;
            CharaMinimumBehavior chara = work_go.GetComponent<CharaMinimumBehavior>();

            // 親のローカル位置、ローカル回転、ローカルスケールを保持
            Vector3 tmpLocalPosition = work_go.transform.localPosition;
            Vector3 tmpLocalAngles = work_go.transform.localEulerAngles;
            Vector3 tmpLocalScale = work_go.transform.localScale;

            if (chara != null)
            {
                charaList.Add(chara);

                AnimationController animCtrl = chara.bodyTransform.gameObject.AddComponentOnce<AnimationController>();
                animCtrlList.Add(animCtrl);

                // The chara's stop angle and wait offset adjust the prefab's own transform values,
                // which are restored after parenting under machineTrans.
                tmpLocalAngles.y = (float)chara.RotationStopAngle;
                tmpLocalPosition += chara.WaitOffset;
            }

            work_go.transform.parent = machineTrans;
            work_go.transform.localPosition = tmpLocalPosition;
            work_go.transform.localEulerAngles = tmpLocalAngles;
            work_go.transform.localScale = tmpLocalScale;
            work_go.SetActive(false);
            // Item2 holds rarity minus one, so rarity 3 is stored as 2.
            machineObjList.Add(new Tuple<GameObject, int>(work_go, _unit_base_data.rarity - 1));
        }
    }

    /// <summary>
    /// 3Dベースを破棄
    /// </summary>
    public void Destroy3DBase()
    {
        if (charaList != null)
            charaList.Clear();

        if (machineObjList != null)
            machineObjList.Clear();

        if (animCtrlList != null)
            animCtrlList.Clear();

        Destroy(this.gameObject);
    }

    public void InitMachineModel(int index)
    {
        if (currentMachine != null)
        {
            currentMachine.gameObject.SetActive(false);
        }

        // Both lists share an index only if the loaded model had a CharaMinimumBehavior; the
        // previous model is hidden first so only one shows at a time.
        currentMachine = machineObjList[index].Item1;
        AnimationController anim = animCtrlList[index];

        currentMachine.SetActive(true);
        anim.PlayAnim((int)CharaAnimType.LAND_WAIT);
    }
    
    [System.Serializable]
    public class AnimSet
    {
        public float rotSpeed = 0.5f;		// 回転の補間速度
        public float startAngle = 60.0f;	// 機体動作終端角度
    }
}
