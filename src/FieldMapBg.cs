/*
 * Builds the map background as one chip-based sprite on top of FieldMapChipBase, centred in the
 * field and outlined by a frame of line renderers. Create loads the prefab, parents it to the map
 * transform and calls Init, which takes the BG depth, starts the atlas-loading coroutine,
 * positions the object and draws the frame. The coroutine waits for the BG atlas bundle through
 * DelayLoadData, then calls InitBase and SetCreateEnd. The base class queries SetScale, GetAtlas,
 * GetSpriteName and TexCoords, which here return the map-wide background size, the BG atlas for
 * this map, one sprite name and the map rectangle.
 */
using System;
using System.Collections;
using UnityEngine;

public class FieldMapBg : FieldMapChipBase
{
	private const string BGPrefab = "Assets/Design/FieldMap/Map/Prefab/field_map_bg.prefab";

	private const string SpriteName = "multi_bg";

	private const string LineRenderObjPath = "Assets/Design/FieldMap/Map/Prefab/field_frame_line_renderer.prefab";

	private int mapId;

	private Rect mapRect;

	private string bg_atlas_path = string.Empty;

	/// <summary>
	/// The id is zero-padded to at least two digits: mapId 3 gives multi_bg03 and mapId 123 gives
	/// multi_bg123.
	/// </summary>
	private string BgSpName
	{
		get
		{
			return "multi_bg" + string.Format("{0:D2}", this.mapId);
		}
	}

	protected override void Awake()
	{
	}

	protected override void Start()
	{
	}

	protected override void Update()
	{
		this.DelayUpdate();
		base.Update();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public static FieldMapBg Create(int mapId, Rect mapRect)
	{
		UnityEngine.Object @object = ResourceLoader.Load("Assets/Design/FieldMap/Map/Prefab/field_map_bg.prefab");
		GameObject gameObject = UnityEngine.Object.Instantiate(@object) as GameObject;
		if (gameObject == null)
		{
			return null;
		}
		gameObject.transform.parent = FieldMapManager.Inst.MapTrans;
		FieldMapBg component = gameObject.GetComponent<FieldMapBg>();
		component.Init(mapId, mapRect);
		return component;
	}

	private void Init(int mapId, Rect mapRect)
	{
		// createEnd stays false until the atlas coroutine reaches SetCreateEnd, after the atlas
		// has loaded and InitBase has run.
		this.createEnd = false;
		this.mapId = mapId;
		this.mapRect = mapRect;
		this.depth = FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BG];
		base.StartCoroutine(this.DelayLoadCorutine());
		float centerX = FieldMapManager.Inst.FieldSizeX * 0.5f;
		float centerY = FieldMapManager.Inst.FieldSizeY * 0.5f;
		this.SetWorldPositon(new Vector3(centerX, centerY, 0f));
		this.CreateFrame();
	}

	protected override void SetScale()
	{
		this.scaleX = FieldMapManager.Inst.MapBGSizeX;
		this.scaleY = FieldMapManager.Inst.MapBGSizeY;
	}

	protected override UIAtlas GetAtlas()
	{
		return FieldMapResource.Inst.GetAtlas(FieldMapResource.ATLAS_TYPE.BG, this.mapId);
	}

	/// <summary>
	/// Every x and y returns the same sprite name, which matches the single column and row passed
	/// to InitBase.
	/// </summary>
	protected override string GetSpriteName(int x, int y)
	{
		return this.BgSpName;
	}

	protected override Rect TexCoords(UISpriteData spriteData)
	{
		return this.mapRect;
	}

	private void CreateFrame()
	{
		// Corners run (0,0), (W,0), (W,H), (0,H), where W and H are the field sizes; the four
		// lines join consecutive corners and the last closes the rectangle back at the origin.
		Vector3[] linePositions = new Vector3[]
		{
			Vector3.zero,
			Vector3.right * FieldMapManager.Inst.FieldSizeX,
			new Vector3(FieldMapManager.Inst.FieldSizeX, FieldMapManager.Inst.FieldSizeY, 0),
			Vector3.up * FieldMapManager.Inst.FieldSizeY
		};
		CreateLine(linePositions[0], linePositions[1]);
		CreateLine(linePositions[1], linePositions[2]);
		CreateLine(linePositions[2], linePositions[3]);
		CreateLine(linePositions[3], linePositions[0]);
	}
	
	private void CreateLine(Vector3 startPos, Vector3 endPos)
	{
		// Both ends take a z one unit less than the BG resource depth, so the frame sits at a
		// different depth from the background sprite.
		startPos.z = FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BG] - 1;
		endPos.z = FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BG] - 1;
		UnityEngine.Object @object = ResourceLoader.Load(LineRenderObjPath);
		GameObject line = UnityEngine.Object.Instantiate(@object) as GameObject;
		line.transform.parent = transform;
		// The line takes this object's layer, so it renders on the same layer as the background.
		line.SetLayer(transform.gameObject.layer);
		LineRenderer lineRenderer = line.GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, startPos);
		lineRenderer.SetPosition(1, endPos);
	}

	private IEnumerator DelayLoadCorutine()
	{
		bool load_end1 = false;
		this.bg_atlas_path = FieldMapResource.Inst.GetPath(FieldMapResource.ATLAS_TYPE.BG, this.mapId);
		// Only a null exception sets the flag, so if the load reports an error the loop keeps
		// yielding every frame and InitBase and SetCreateEnd are never reached.
		this.DelayLoadData(this.bg_atlas_path, delegate(Exception ee)
		{
			if (ee == null)
			{
				load_end1 = true;
			}
		});
		while (!load_end1)
		{
			yield return new WaitForEndOfFrame();
		}
		this.InitBase(1, 1, this.depth);
		this.SetCreateEnd();
		yield break;
	}
}
