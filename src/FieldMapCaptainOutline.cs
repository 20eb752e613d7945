/*
 * Places an outline sprite for a captain on the field map. Create instantiates the outline prefab
 * under a parent at its local origin and calls Init. Init stores the captain id and type, sets up
 * a one-by-one chip through the base class, tints the material with the type's color and marks
 * creation done. The base class reads the atlas, sprite name and scale through the overridden
 * GetAtlas, GetSpriteName and SetScale.
 */
using UnityEngine;

public class FieldMapCaptainOutline : FieldMapChipBase
{
    private const string CaptainOutLinePrefab = "Assets/Design/FieldMap/Map/Prefab/field_captain_outline.prefab";

    private int capID;                                              // キャプテンID
    private FieldCapData.CaptainType capType;

    /// <summary>
    /// Writing through meshRenderer.material gives this renderer its own material instance, so the
    /// tint does not carry over to other outlines that share the prefab's material.
    /// </summary>
    protected Color SetMatColor
    {
        set
        {
            meshRenderer.material.color = value;
        }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    protected override void Awake()
    {

    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected override void Start()
    { }

    /// <summary>
    /// Update this instance.
    /// </summary>
    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    protected override void OnDestroy()
    {
        
    }

    public static FieldMapCaptainOutline Create(int capID, FieldCapData.CaptainType capType, Transform parent)
    {
        // When the loaded asset does not instantiate as a GameObject, Create returns null and
        // callers must check for it.
        GameObject prefab = UnityEngine.Object.Instantiate(ResourceLoader.Load(CaptainOutLinePrefab)) as GameObject;

        if (prefab == null)
        {
            return null;
        }

        prefab.transform.parent = parent;
        prefab.transform.localPosition = Vector3.zero;

        FieldMapCaptainOutline script = prefab.GetComponent<FieldMapCaptainOutline>();
        script.Init(capID, capType);

        return script;
    }

    public void Init(int capID, FieldCapData.CaptainType capType)
    {
        // The fields are assigned before anything else because GetOutLineColor and GetSpriteName
        // read them.
        this.capID = capID;
        this.capType = capType;

		InitBase (1, 1, FieldMapResource.Inst.ResourceDepth [FieldMapResource.ATLAS_TYPE.CAPTAIN_OUTLINE]);
        SetMatColor = this.GetOutLineColor();
		SetCreateEnd ();
    }
		
	protected override UIAtlas GetAtlas()
	{
		return FieldMapResource.Inst.GetAtlas(FieldMapResource.ATLAS_TYPE.CAPTAIN_OUTLINE, 0);
	}

	protected override string GetSpriteName(int x, int y)
	{
		return FieldMapContext.GetCaptainOutLineName(this.capType, this.capID);
	}

	protected override void SetScale()
	{
		// The scale is a fixed 80 by 80 for every captain type.
		this.scaleX = 80f;
		this.scaleY = 80f;
	}

    private Color GetOutLineColor()
    {
        return FieldMapContext.GetCaptainOutLineColor(capType);
    }

}
