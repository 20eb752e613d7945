/*
 * Shows enemy warning markers on the battle ground: eight arrow signs, four rows on each side,
 * plus one circle marker for each ground cell, all parented under one holder GameObject. Load must
 * run after construction to instantiate every marker, and each marker starts hidden. SetWarn and
 * SetCircleWarn look up a marker by row or by cell and switch it on with its animation, stop it,
 * or hide it. Dispose destroys the markers and the holder and drops the camera reference.
 */
using System;
using UnityEngine;

public class EnemySign : IDisposable
{
	/// <summary>
	/// Record for one marker: the instantiated object, its world z and x at spawn, the side it
	/// faces, its local position under the holder, and the x of the ground edge on its row.
	/// </summary>
	public class SignInfo
	{
		public GameObject Prefab;
		public float GridZ;
		public float GridOffsetX;
		public eDirectionType Direction;
		public Vector3 LocalPos;
		public float LimitX;

		public EnemySign.SignMode Mode;
		
		public SignInfo(GameObject prefab, float gridZ, float offsetX, eDirectionType dir, Vector3 local, float limitX)
		{
			this.Prefab = prefab;
			this.GridZ = gridZ;
			this.GridOffsetX = offsetX;
			this.Direction = dir;
			this.LocalPos = local;
			this.LimitX = limitX;
			this.Mode = SignMode.Off;
		}
	}
	
	public enum SignMode
	{
		Off,
		Start,
		Stop,
	}

	private const int singMax = 8;
	private const string prefabPath = "Assets/Design/Prefabs/Battle/enemy_sign.prefab";
	private const string circlePrefabPath = "Assets/Design/Prefabs/Battle/enemy_circle.prefab";
	
	private int groundStartX;
	private int groundEndX;
	private int groundWidth;
	private int groundDepth;
	
	private bool bothDirection;
	/// <summary>
	/// Added to each arrow's world position in Load, which lifts it 0.5 up and moves it 0.5 back
	/// along z.
	/// </summary>
	private Vector3 offset = new Vector3(0f, 0.5f, -0.5f);
	
	private Camera mainCamera;
	private GameObject enemySignInfo;
	
	private SignInfo[] warnInfo;
	private SignInfo[] warnCircleInfo;
	
	public EnemySign(int startX, int width, int depth, bool bothDirection)
	{
		// Both edges sit one cell left of the given start. For example, startX 1 and width 6 give
		// groundStartX 0 and groundEndX 5.
		this.groundStartX = startX - 1;
		this.groundEndX = startX + width - 2;
		this.groundWidth = width;
		this.groundDepth = depth;
		
		this.bothDirection = bothDirection;

		if (CameraManager.Get() != null)
		{
			this.mainCamera = CameraManager.Get().GetCamera();
		}

		this.enemySignInfo = new GameObject();
		this.enemySignInfo.name = "enemySignInfo";
		
		this.warnInfo = new SignInfo[8];
		// The circle array is sized from GroundManager's static grid size, not from the width and
		// depth passed in. Load and Dispose loop over the same product.
		this.warnCircleInfo = new SignInfo[GroundManager.groundDepth * GroundManager.groundWidth];
	}
	
	public void Dispose()
	{
		for (int i = 0; i < 8; i++)
		{
			GameObject.Destroy(this.warnInfo[i].Prefab);
		}
		for (int i = 0; i < GroundManager.groundDepth * GroundManager.groundWidth; i++)
		{
			GameObject.Destroy(this.warnCircleInfo[i].Prefab);
		}
		
		GameObject.Destroy(this.enemySignInfo);
		this.mainCamera = null;
	}
	
	public void Load()
	{
		for (int i = 0; i < 8; i++)
		{
			int offsetY = 0;
			int posZ = i;
			float rotateY = 0f;
			eDirectionType dir = eDirectionType.LEFT;

			int posX = this.groundStartX;
			// Indices 0 to 3 are left arrows at x 0 on rows 0 to 3. Indices 4 to 7 become right
			// arrows on the same rows, placed at x 6, turned 180 degrees, with their limit taken
			// from the far ground edge. For example, i 5 gives row 1, RIGHT.
			if(  i >= 4 )
			{
				dir     = eDirectionType.RIGHT;
				offsetY = 6;
				posZ -= 4;
				rotateY = 180f;
				posX = this.groundEndX;
			}

			Vector3 pos = GroundManager.GetPos(offsetY, posZ, false);
			Vector3 poslimit = GroundManager.GetPos(posX, posZ, false);
			pos += this.offset;

			var prefab = GameObject.Instantiate(ResourceLoader.Load(EnemySign.prefabPath), pos, Quaternion.identity) as GameObject;
			prefab.transform.eulerAngles = new Vector3(0f, rotateY, 0f);
			prefab.SetActive(true);
			// Parenting after Instantiate keeps the world position, so the localPosition read next
			// is relative to the holder.
			prefab.transform.parent = this.enemySignInfo.transform;
			this.warnInfo[i] = new SignInfo(prefab, pos.z, pos.x, dir, prefab.transform.localPosition, poslimit.x);
			// Markers are created active and then hidden, so none shows until a SetWarn or
			// SetCircleWarn call.
			setModeOff(warnInfo[i]);
		}

		//circle
		for (int i = 0; i < GroundManager.groundDepth * GroundManager.groundWidth; i++)
		{

			// Cells are laid out row by row. With width 6, i 13 gives x 1 on row 2.
			int offsetX = i % GroundManager.groundWidth;
			int posZ = i / GroundManager.groundWidth;

			Vector3 pos = GroundManager.GetPos(offsetX, posZ, false);
			var prefab = GameObject.Instantiate(ResourceLoader.Load(EnemySign.circlePrefabPath), pos, Quaternion.identity) as GameObject;
			prefab.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			prefab.SetActive(true);
			prefab.transform.parent = this.enemySignInfo.transform;
			this.warnCircleInfo[i] = new SignInfo(prefab, pos.z, pos.x, eDirectionType.LEFT, prefab.transform.localPosition, 0f);
			setModeOff(warnCircleInfo[i]);
		}
	}

	public void Update()
	{
	}

	public void SetWarn(int gridZ, SignMode mode)
	{
		eDirectionType dir = eDirectionType.LEFT;
		// For values of 4 or more, 4 is subtracted and the arrow points right, so 4 to 7
		// reach the right arrows as rows 0 to 3.
		if( gridZ >= 4 )
		{
			gridZ -= 4;
			dir = eDirectionType.RIGHT;
		}
		
		this.SetWarn(gridZ, dir, mode);
	}

	public void SetWarn(int gridZ, eDirectionType dir, SignMode mode)
	{
		SignInfo info = this.getSignInfo(gridZ, dir);
		switch (mode)
		{
		case SignMode.Off: setModeOff(info); break;
		case SignMode.Start: setModeStart(info); break;
		case SignMode.Stop: setModeStop(info); break;
		}
	}
	
	private SignInfo getSignInfo(int gridZ, eDirectionType dir)
	{
		// RIGHT maps to the upper half of warnInfo, so row 2 RIGHT is index 6. On either side,
		// gridZ must be 0 to 3.
		int index = gridZ;
		if (dir == eDirectionType.RIGHT)
		{
			index += 4;
		}
		return this.warnInfo[index];
	}

	public void SetCircleWarn(int gridX, int gridZ, SignMode mode)
	{
		// Under the PvPDefault rule, circle warnings are ignored entirely.
		if ( BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault )
		{
			return;
		}

		int pos = GroundManager.EnemyGroundSignPos(gridX,gridZ);
		SignInfo info = this.getCircleSignInfo(gridX,gridZ);
		switch (mode)
		{
		case SignMode.Off: setModeOff(info); break;
		case SignMode.Start: setModeStart(info); break;
		case SignMode.Stop: setModeStop(info); break;
		}
	}
	
	private SignInfo getCircleSignInfo(int gridX, int gridZ)
	{
		// The index comes from GroundManager.EnemyGroundSignPos. It must fall inside the
		// groundDepth × groundWidth range filled in Load.
		int index = GroundManager.EnemyGroundSignPos(gridX,gridZ);
		return this.warnCircleInfo[index];
	}
	
	private void setModeOff(SignInfo info)
	{
		info.Prefab.SetActive(false);
	}
		
	private void setModeStart(SignInfo info)
	{
		// The object is activated before its animation plays. The default clip plays only when the
		// prefab has an Animation component.
		info.Prefab.SetActive(true);

		if( info.Prefab.GetComponent<Animation>() != null )
		{
			info.Prefab.GetComponent<Animation>().Play();
		}
	}
	
	private void setModeStop(SignInfo info)
	{
		// The animation is stopped first and the marker hidden afterwards. Off, by contrast, only
		// hides the marker.
		if( info.Prefab.GetComponent<Animation>() != null )
		{
			info.Prefab.GetComponent<Animation>().Stop();
		}

		info.Prefab.SetActive(false);
	}
}
