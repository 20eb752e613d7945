/*
 * Draws a shadow quad 15 units below a captain, as a child of it. Create instantiates the prefab,
 * and Init stores the captain's ID and type, sets one cell at shadow depth and starts a coroutine.
 * That coroutine polls until the shadow material and the captain's texture have loaded, then
 * builds the mesh. Scale matches the captain, and FieldMapCaptain.Disp switches the shadow's
 * visibility along with its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Multi;

using System;
using FieldCapData;

public class FieldMapCaptainShadow : FieldMapChipBase
{
	private const string CaptainShadowPrefab = "Assets/Design/FieldMap/Map/Prefab/field_captain_shadow.prefab";
	int capID = 0;
	/// <summary>
	/// The sprite name and texture are chosen from the stored type and capID, so Init must set them
	/// before loading starts.
	/// </summary>
	FieldCapData.CaptainType capType = FieldCapData.CaptainType.PLAYER;

	//--------------------------------------------------------------
	// 動作
	//--------------------------------------------------------------
	protected override void Awake()
	{
	}
	protected override void Start()
	{
	}
	protected override void Update()
	{
		base.Update();
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	//--------------------------------------------------------------
	// 生成
	//--------------------------------------------------------------
	public static FieldMapCaptainShadow Create(int capID, FieldCapData.CaptainType capType ,Transform parent)
	{
		// プレハブから生成
		var obj = GameObject.Instantiate(ResourceLoader.Load(CaptainShadowPrefab)) as GameObject;
		if (obj == null)
			return null;
		
		// オブジェクトの基礎設定
		obj.transform.parent    = parent;
		// Placed below the parent in local space, so it follows the captain as it moves.
		obj.transform.localPosition = Vector3.down * 15.0f;
		//--
		var capObj = obj.GetComponent<FieldMapCaptainShadow>();
		capObj.Init(capID, capType);

		return capObj;
	}
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="capID">キャラID</param>
	/// <param name="capType">キャラ種別</param>
	private void Init(int capID, FieldCapData.CaptainType capType)
	{
		this.capID = capID;
		this.capType = capType;
		//--
		SetParametor(1, 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.CAPTAIN_SHADOW]);
		StartCoroutine(DelayLoadCorutine());
	}
	protected override void InitBase(int x, int y, float depth)
	{
		meshFilter = gameObject.AddComponent<MeshFilter>();
		meshRenderer = gameObject.AddComponent<MeshRenderer>();
		mesh = meshFilter.mesh;
		xNum = x;
		yNum = y;
		this.depth = depth;
		SetScale();
		CreateFieldMesh();
		gameObject.layer = FieldMapResource.Layer;
	}
	protected override UIAtlas GetAtlas()
	{
		return null;
	}
	protected override void SetScale()
	{
		scaleX = FieldMapCaptain.CaptainXScale;
		scaleY = FieldMapCaptain.CaptainYScale;
	}
	protected override string GetSpriteName(int x, int y)
	{
		// Player and ally names append the raw capID. For example, capID 7 gives
		// "multi_chipshadow_7". Enemies pad it to three digits, giving
		// "multi_chipshadow_enemy_zako_007". Any other type gets null.
		switch (capType)
		{
		case FieldCapData.CaptainType.PLAYER:
		case FieldCapData.CaptainType.ALLY:
			return "multi_chipshadow_" + capID;
		case FieldCapData.CaptainType.ENEMY:
			return "multi_chipshadow_enemy_zako_" + String.Format("{0:D3}", capID);
		}
		return null;
	}
	protected override void CreateFieldMesh()
	{
		Vector3[] vertices;
		Vector2[] uv;
		int[] triangle;

		CreateMeshContents(out vertices, out uv, out triangle);

		// UV作成
		int num = xNum * yNum;

		int current = 0;
		for (int i = 0; i < num; i++)
		{
			uv[current++] = new Vector2(1.0f, 1.0f);
			uv[current++] = new Vector2(1.0f, 0.0f);
			uv[current++] = new Vector2(0.0f, 0.0f);
			uv[current++] = new Vector2(0.0f, 1.0f);
		}

		// メッシュ設定
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangle;
		mesh.normals = null;

		meshFilter.mesh = mesh;

		meshRenderer.material        = ResourceLoader.Load(FieldMapContext.GetShadowMaterialName()) as Material;
		// The captain's own texture is drawn with the shadow material.
		meshRenderer.material.mainTexture = ResourceLoader.Load(FieldMapContext.GetCaptainTextureName(capType, capID)) as Texture2D;

		return;
	}
	IEnumerator DelayLoadCorutine()
	{
		bool load_end1 = false;
		bool load_end2 = false;
		var path = FieldMapContext.GetShadowMaterialName();
		DelayLoadData(path, (ee) => load_end1 = (ee == null));
		path = FieldMapContext.GetCaptainTextureName(capType, capID);
		DelayLoadData(path, (ee) => load_end2 = (ee == null));
        
		while (!load_end1 || !load_end2) {
			// This polls every 0.6 seconds instead of every frame, so the shadow can appear up to
			// that long after its assets are ready.
			yield return new WaitForSeconds(0.6f);
		}
		InitBase(xNum, yNum, depth);
		SetCreateEnd();
	}
}
