/*
 * Draws a pulsing cyan grid overlay around a captain on the field map. Movement cells use a sprite
 * given by the caller, attack-only cells use a fixed zone sprite, and every other cell uses a
 * second fixed sprite. Create or CreateAttack instantiates the prefab under the manager's effect
 * transform and runs Init or InitAttack, which compute the cell sets and size the base chip grid
 * to cover the larger range. ShowRange or ShowAttackRange then places the object, recomputes the
 * cells around the captain position, calls SetupMeshUV and activates it; HideRange deactivates it.
 * While the object is active, Update swings the material alpha between 0.8 and 1.
 */
using UnityEngine;
using System.Collections.Generic;


public class FieldMapCaptainRange : FieldMapChipBase
{

	const string CaptainRangePrefabPath = "Assets/Design/FieldMap/Map/Prefab/field_captain_range.prefab";

	const float MinAlpha = 0.8f;
	const float MaxAlpha = 1f;

	string spriteName;
	int range;
	int atkRange;

	/// <summary>
	/// Cells that take the caller's sprite. GetSpriteName checks this list before atkMeshPoint, so
	/// a cell that is in both lists shows the movement sprite.
	/// </summary>
	List<Vector2> showMeshPoint = new List<Vector2>();
	List<Vector2> atkMeshPoint = new List<Vector2>();

	public enum DISP_TYPE
	{
		HIDE,
		SHOW
	};
	public DISP_TYPE DispType{ get; private set; }

	float alpha = 1f;
	/// <summary>
	/// Sign of the alpha change per frame: +1 while rising, -1 while falling. Update flips it at
	/// either clamp bound.
	/// </summary>
	float dir = 1f;

    protected override void Awake()
    {
    }

	protected override void Start ()
	{
	}
	
	protected override void Update ()
	{
		// Alpha moves 0.3 per second, so one sweep from 0.8 to 1 takes about 0.67 s. After
		// ShowRange sets alpha to 0, the first clamp lifts it straight to 0.8 and dir becomes +1.
		alpha += Time.deltaTime * 0.3f * dir;
		alpha = Mathf.Clamp (alpha, MinAlpha, MaxAlpha);
		if (alpha >= MaxAlpha) {
			dir = -1;
		} else if (alpha <= MinAlpha) {
			dir = 1;
		}
		meshRenderer.material.color = new Color (0, 1, 1, alpha);
	}

    protected override void OnDestroy()
    {
    }
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
   	}

	/// <summary>
	/// Returns null if the loaded prefab does not instantiate as a GameObject. Otherwise it returns
	/// the component already initialised with both ranges.
	/// </summary>
	public static FieldMapCaptainRange Create(int range, int attackRange, string spriteName)
	{
		GameObject effObj = Instantiate(ResourceLoader.Load(CaptainRangePrefabPath)) as GameObject;
		if (effObj == null) {
			return null;
		}

        //生成の都度ペアレント変更するなら移動先のペアレントで初期化
        //nguiが必要なら親をRootのコンポーネントのついたものにして生成して変更
        effObj.transform.parent = FieldMapManager.Inst.EffectTrans;

		FieldMapCaptainRange rangeScr = effObj.GetComponent<FieldMapCaptainRange>();
		rangeScr.Init(range, attackRange, spriteName);//range = range & attackrange

		return rangeScr;
		
	}

    public static FieldMapCaptainRange CreateAttack(int attackRange, string spriteName)
    {
        GameObject effObj = Instantiate(ResourceLoader.Load(CaptainRangePrefabPath)) as GameObject;
        if (effObj == null)
        {
            return null;
        }

        //生成の都度ペアレント変更するなら移動先のペアレントで初期化
        //nguiが必要なら親をRootのコンポーネントのついたものにして生成して変更
        effObj.transform.parent = FieldMapManager.Inst.EffectTrans;

        FieldMapCaptainRange rangeScr = effObj.GetComponent<FieldMapCaptainRange>();
        rangeScr.InitAttack(attackRange, spriteName);

        return rangeScr;

    }

    // 初期化  range = range & attackrange
    public void Init(int range, int attackRange, string spriteName)
	{
		this.range = range;
		this.spriteName = spriteName;
		atkRange = attackRange;
        // Builds the cell sets at position (-1,-1). ShowRange rebuilds them for the real captain
        // position before the overlay becomes visible.
        UpdateShowMeshPoint(new Vector2(-1f, -1f));


		// The side 2*size+1 is always odd, which leaves size cells on either side of a middle
		// cell. For example, range 3 and attack 5 give an 11 by 11 grid.
		int size = Mathf.Max (range, atkRange);
		InitBase(size * 2 + 1, size * 2 + 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.CAPTAIN_RANGE]);
	
	}

    // 初期化  
    public void InitAttack(int attackRange, string spriteName)
    {
        this.spriteName = spriteName;
        atkRange = attackRange;
        UpdateShowAttackMeshPoint(new Vector2(-1f, -1f));

        // range is not set here, so it keeps the value the instance already had (0 on a fresh
        // one). The grid is sized by the attack range alone.
        int size = atkRange;
        InitBase(size * 2 + 1, size * 2 + 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.CAPTAIN_RANGE]);

    }


    public void HideRange()
	{
		// Repeated calls return early, so the object is not deactivated twice.
		if (DispType == DISP_TYPE.HIDE) {
			return;
		}
		gameObject.SetActive (false);
		DispType = DISP_TYPE.HIDE;
	}

	public  void ShowRange(Vector2 chipPos,Vector2 capPos)
	{
		// Returns early while shown, so a new position only takes effect after HideRange. Until
		// then the position and cell sets stay as they were.
		if (DispType == DISP_TYPE.SHOW) {
			return;
		}

		//座標更新

		gameObject.transform.position = FieldMapChip.ChipPosToWorldPos(chipPos.x, chipPos.y);
		UpdateShowMeshPoint (capPos);
		SetupMeshUV ();
		
		// Starts at the lower alpha bound. alpha is set to 0, so the next Update clamps it back up
		// to 0.8 and it begins rising.
		meshRenderer.material.color = new Color (0, 1, 1, MinAlpha);
		alpha = 0.0f;
		gameObject.SetActive (true);
		DispType = DISP_TYPE.SHOW;
	}

    public void ShowAttackRange(Vector2 chipPos, Vector2 capPos)
    {
        if (DispType == DISP_TYPE.SHOW)
        {
            return;
        }

        //座標更新

        gameObject.transform.position = FieldMapChip.ChipPosToWorldPos(chipPos.x, chipPos.y);
        // Only atkMeshPoint is rebuilt. showMeshPoint keeps the cells it already held, which is an
        // empty list on an object made by CreateAttack.
        UpdateShowAttackMeshPoint(capPos);
        SetupMeshUV();

        meshRenderer.material.color = new Color(0, 1, 1, MinAlpha);
        alpha = 0.0f;
        gameObject.SetActive(true);
        DispType = DISP_TYPE.SHOW;
    }

	protected override UIAtlas GetAtlas (){
        return FieldMapResource.Inst.GetAtlas(FieldMapResource.ATLAS_TYPE.CAPTAIN_RANGE);		
	}
	
	/// <summary>
	/// Chooses a sprite per cell in this order: the caller's sprite for movement cells, then the
	/// attack zone sprite, then the plain sprite. List.Contains makes each lookup linear in the
	/// size of the set.
	/// </summary>
	protected override string GetSpriteName (int x, int y){

		Vector2 pos = new Vector2 (x, y);
		if (showMeshPoint.Contains (pos)) {
			return spriteName;
		}
		
		if (atkMeshPoint.Contains (pos)) {
			return "multi_mapgrid_zone_03";
		}
		
		return "multi_mapgrid_zone_00";
	}

	void UpdateShowMeshPoint(Vector2 capPos)
	{
		showMeshPoint.Clear ();
        // The fifth argument is how far the other range exceeds this one, never negative. For
        // example, range 2 and attack 4 pass 2 here and 0 for the attack set. Each list is
        // replaced by the returned one, so Clear only empties the previous list.
        showMeshPoint = FieldMapContext.GetMovablePoint(range, (int)capPos.x, (int)capPos.y, false, Mathf.Max(0, (atkRange - range)), true);
		atkMeshPoint.Clear ();
        atkMeshPoint = FieldMapContext.GetMovablePoint(atkRange, (int)capPos.x, (int)capPos.y, false, Mathf.Max(0, (range - atkRange)), false);
	}

    void UpdateShowAttackMeshPoint(Vector2 capPos)
    {
        atkMeshPoint.Clear();
        atkMeshPoint = FieldMapContext.GetMovablePoint(atkRange, (int)capPos.x, (int)capPos.y, false, Mathf.Max(0, (range - atkRange)), false);
    }

}
