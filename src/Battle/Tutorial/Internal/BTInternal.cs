/*
 * Tutorial helpers for battle. BTCollider builds two flat quad mesh colliders and switches them on
 * and off together with the character and map-chip ground colliders: a mask placed over one grid
 * cell, and a wider ship area between cells (6,1) and (7,2). ManagerCache keeps references to the
 * manager singletons. BTSBase is the abstract step type, and its static Initialize must run before
 * any step reads the shared Manager and panelTutorial fields.
 */
using UnityEngine;
using Battle.Tutorial.UI;

namespace Battle.Tutorial.Internal
{
	public static class BTCollider
	{
		/// <summary>
		/// Must run before GridOn, GridOff or ShipArea, because they use the fields set here; both
		/// colliders start disabled.
		/// </summary>
		public static void Initialize()
		{
			// マスクコライダを生成
			colliderObject = new GameObject( "tutorial_grid" );
			// The mask object carries the "Ground" tag, while the ship-area object is left
			// untagged.
			colliderObject.tag = "Ground";
			BattleManager.Get().PutIntoBattleGlobal( colliderObject );
			collider = colliderObject.AddComponentOnce< MeshCollider >();
			collider.sharedMesh = CreateMesh( 1.503f, 1.4266f );
			collider.enabled = false;
			
			// 偵察機待機場所用コライダを生成
			shipColliderObject = new GameObject( "ship_area_grid" );
			shipColliderObject.tag = "Untagged";
			Vector3 destPos = GroundManager.GetPos( 7, 2, true );
			Vector3 basePos = GroundManager.GetPos( 6, 1, true );
			// Midpoint between cells (6,1) and (7,2), raised 0.05 so that its collider lies above
			// the mask collider.
			Vector3 shipPos = Vector3.Lerp( basePos, destPos, 0.5f );
			shipPos.y += 0.05f; // mask collider より高く
			shipColliderObject.transform.position = shipPos;
			BattleManager.Get().PutIntoBattleGlobal( shipColliderObject );
			shipCollider = shipColliderObject.AddComponentOnce< MeshCollider >();
			// Width 3.006 is twice the mask width of 1.503, and depth is the mask depth scaled by
			// groundDepth and 1.5.
			shipCollider.sharedMesh = CreateMesh( 3.006f, 1.4266f * GroundManager.groundDepth * 1.5f );
			shipCollider.enabled = false;
		}

		/// <summary>
		/// Destroys the mask object and turns the map-chip ground collider back on; after this the
		/// mask fields are null, so GridOn and GridOff need a new Initialize.
		/// </summary>
		public static void Terminate()
		{
			GameObject.Destroy( colliderObject );
			colliderObject = null;
			collider = null;

			Ground( true );
		}
		
		public static void AllChara( bool enable )
		{
			CharaManager.AllChara().ReadonlyForEach( delegate ( CharaBehavior chara )
			{
				chara.SetColliderEnable( enable );
			});
		}
		
		/// <summary>
		/// Matches player characters by _charaParamInfo.index, so every player character with that
		/// index is switched.
		/// </summary>
		public static void Player( int index, bool enable )
		{
			CharaManager.Search( SearchTag.PlayerCharaAll ).ReadonlyForEach( delegate ( CharaBehavior chara )
			{
				if( chara._charaParamInfo.index == index )
				{
					chara.SetColliderEnable( enable );
				}
			});
		}
		
		public static void Ground( bool enable )
		{
			// マップチップのコライダの有効切り替え
			GroundManager.Get().GridColider.enabled = enable;
		}

		/// <summary>
		/// Moves the one shared mask collider, so only one cell is masked at a time and a later
		/// call relocates it.
		/// </summary>
		public static void GridOn( int x, int z )
		{
			Vector3 pos = GroundManager.GetPos( x, z );
			colliderObject.transform.position = pos;
			collider.enabled = true;
		}

		public static void GridOff()
		{
			collider.enabled = false;
		}

		public static void ShipArea( bool enable )
		{
			shipCollider.enabled = enable;
		}

		// マップチップコライダをマスクする用のコライダ
		static GameObject colliderObject = null;
		
		/// <summary>
		/// Builds a two-triangle quad of width by depth, centred on the origin and sheared so that
		/// it leans by the 70 degree bevel.
		/// </summary>
		static Mesh CreateMesh( float width, float depth )
		{
			float x = width * 0.5f;
			float z = depth * 0.5f;
			float bevel = 70.0f; // 水平と地面との角度差
			Mesh mesh = new Mesh();
			mesh.name = "grid_mesh";
			Vector3[] vertices = new Vector3[ ] {
				new Vector3( -x, 0, +z ),
				new Vector3( +x, 0, +z ),
				new Vector3( -x, 0, -z ),
				new Vector3( +x, 0, -z ),
			};
			
			// Example: for depth 1.4266, z is ±0.7133 and tan 70° is about 2.747, so the back edge
			// shifts +0.26 and the front edge −0.26, giving a parallelogram.
			for( int i = 0; i < vertices.Length; ++i )
			{
				// 奥行きに応じて横方向にずらす
				vertices[ i ].x += vertices[ i ].z / Mathf.Tan( bevel * Mathf.PI / 180.0f );
			}
			
			// The orders 0-1-2 and 2-1-3 wind both triangles the same way and cover the whole
			// quad.
			int[ ] triangles = new int[ ] {
				0, 1, 2,
				2, 1, 3
			};
			
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			
			return mesh;
		}
		
		// マスクコライダ
		static MeshCollider collider = null;
		// 偵察機待機場所用コライダ
		static GameObject shipColliderObject = null;
		static MeshCollider shipCollider = null;
	}

	/// <summary>
	/// Fetches each manager once at construction; the readonly references are not refreshed if a
	/// manager is replaced later.
	/// </summary>
	public class ManagerCache
	{
		public readonly EnemyManager enemy;
		public readonly BattleManager battle;
		public readonly PlayerManager player;
		public readonly InterfaceManager ui;
		public readonly CameraManager camera;

		public ManagerCache()
		{
			enemy = EnemyManager.Get();
			battle = BattleManager.Get();
			player = PlayerManager.Get();
			ui = InterfaceManager.Get();
			camera = CameraManager.Get();
		}
	}

	/// <summary>
	/// Subclasses implement Prepare and Update. Manager and panelTutorial are static, so Initialize
	/// and Terminate set and clear them for every step at once.
	/// </summary>
	public abstract class BTSBase
	{
		public abstract void Prepare();
		public abstract bool Update();

		protected BTSBase() {}

		protected static float DeltaTime { get { return Time.deltaTime; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public static void Initialize( PanelBattleTutorial panelBattleTutorial )
		{
			Manager = new ManagerCache();
			panelTutorial = panelBattleTutorial;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public static void Terminate()
		{
			Manager = null;
			panelTutorial = null;
		}

		/// <summary>
		/// isPlayable starts true and only subclasses can change it.
		/// </summary>
		public bool IsPlayable { get { return isPlayable; } }
		public virtual void Exit() {}

		protected static ManagerCache Manager = null;
		protected static PanelBattleTutorial panelTutorial;
		
		/// <summary>
		/// 再生可能かどうか
		/// </summary>
		protected bool isPlayable = true;
	}
}
