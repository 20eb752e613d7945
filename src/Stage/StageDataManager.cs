/*
 * Creates, exposes and destroys the battle grid, the stage background and a special background.
 * LoadGrid maps a grid type to a prefab. LoadBg builds a background path from the stage ID,
 * instantiates it, adjusts it for the camera and safe area, and records static stage values.
 * LoadSpBg attaches the special background under the camera. Each instance owns what it created;
 * the Clear methods and Dispose destroy those objects and null the references. Static helpers
 * build paths and gather background materials.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

namespace Stage
{
	//  背景をすでにロードしている前提のもと
	//  グリッド・BGの削除・生成・アクセスをまとめたるデータマネージャ
	//
	//  マネージャ内で自分自身をシーンに置くことはしないように
	public class StageDataManager : System.IDisposable
	{
		// グリッドファイル名
		private const string gridPrefabPath = "Assets/Resources/Prefabs/Grids";
		/// <summary>
		/// Grid types missing from this map make LoadGrid return without creating anything.
		/// </summary>
		private Dictionary<int,string> gridTypeToFilename = new Dictionary<int, string> ()
		{
			{ 0, "grid_4_1" },
			{ 1, "grid_3_1" },
			{ 2, "grid_4_3_both" },
			{ 3, "grid_4_2" },
			{ 4, "grid_4_3" },
			{ 5, "grid_3_2" },
			{ 6, "grid_3_3" },
			{ 7, "grid_4_1_area2" },
			{ 9, "grid_4_1_area1" },
			{ 8, "grid_pvp" },
		};
		
		// 背景用プレハブパス
		public const string BgPrefabPath = "Assets/Design/Prefabs/Backgrounds";
		
		// 背景用データパス
		public const string BgDataPath = "Assets/Design/Backgrounds";
		
		// 背景SP用プレハブ名(こいつはParser生成とは別)
		public const string SpBgAllPrefabName = "bg_sp_all";
		
		// 背景SP用プレハブパス(こいつはParser生成とは別)
		public const string SpBgAllPrefabFullPath = BgPrefabPath + "/" + SpBgAllPrefabName + ".prefab";

		//宇宙ステージID
		public const int SpStageID = 3500;

		//宇宙BGか
		public static bool IsSpace { get; private set; }
		// フィールドのタイプ
		public static int FieldType { get; private set; }	//Stageの系統IDに依存
		// ステージID
		public static int StageID { get; private set; }

		//!<背景のView情報用のカメラ	
		public static Camera ModelCamera { get; private set; }
		
		// 背景プレハブ取得用プロパティ
		public GameObject BgPrefab { get; private set; }
		
		// グリッドプレハブ取得用プロパティ
		public GameObject GridPrefab { get; private set; }
		
		// 背景オブジェクトSP取得用プロパティ
		public GameObject SpBgPrefab { get; private set; }

		/// <summary>
		/// グリッドのコライダー
		/// </summary>
		public Collider GridColider
		{
			// Scans the children of "body" in order and returns the first match: a BoxCollider for
			// a name starting with grid_, or a MeshCollider for sortie_area. The grid prefab is
			// expected to have a "body" child.
			get
			{
				if (GridPrefab == null)
				{
					return null;
				}

				Transform body = GridPrefab.transform.Find("body");
				for (int i = 0; i < body.childCount; i++)
				{
					Transform child = body.GetChild(i);
					if (child.name.StartsWith("grid_"))
					{
						return child.GetComponent<BoxCollider>();
					}
					else if (child.name == "sortie_area")
					{
						return child.GetComponent<MeshCollider>();
					}
				}

				return null;
			}
		}

		/// <summary>
		/// 背景に含まれるマテリアル
		/// </summary>
		public Material[] BgMaterials
		{
			get
			{
				return GetMaterials(BgPrefab);
			}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			ClearGrid();
			ClearBg();
			ClearSpBg();
		}
		
		//  グリッドロード
		public void LoadGrid(int battleGrid, Transform parent)
		{
			if (!gridTypeToFilename.ContainsKey(battleGrid))
			{
				return;
			}
			// For example, type 3 gives Assets/Resources/Prefabs/Grids/grid_4_2.prefab.
			var path = string.Format("{0}/{1}.prefab", gridPrefabPath, gridTypeToFilename[battleGrid]);
			GridPrefab = Object.Instantiate((UnityEngine.Object)ResourceLoader.Load(path), Vector3.zero, Quaternion.identity) as GameObject;
			// Setting transform.parent keeps the world pose, so the grid stays at the world
			// origin.
			GridPrefab.transform.parent = parent;
		}
		
		//  バトルBGロード
		//
		//  stageIDから背景名を生成しLoadBgを呼び出す
		public void LoadBg(int stageID, Transform parent)
		{
			// With ID 0 the statics and BgPrefab from the previous load are left as they were.
			if (stageID == 0)	//ステージIDなしは読まない
			{
				return;
			}
			
			StageID = stageID;
			// Reset before the lookup so a stage without base data reports 0 rather than the
			// previous stage's type.
			FieldType = 0;
			
			//フィールド系統取得
			var stageBase = DataContext.GetStageBaseData(stageID, false);
			if (stageBase != null)
			{
				FieldType = stageBase.type;
			}
			
			//bg指定のローカルパラメータを読んでいる
			BgPrefab = loadBg(StageID, parent);
			
			// レターボックス用
			if (CameraManager.Get() != null)
			{
				BgPrefab.transform.localScale = CameraManager.Get().GetBGLocalScale();
				BgPrefab.transform.localPosition = CameraManager.Get().GetBGLocalPos(BgPrefab.transform.localPosition);
			}
			
			// 背景がアスペクト比固定ではないため、高さとアスペクト比を可変にします。
			// 非アスペクト機種のみ、調整を入れます。
			if (SafeArea.CheckUseSafeArea())
			{
				// On safe-area devices this overwrites the camera scale with a fixed one and moves
				// the position 0.45 further back on z.
				BgPrefab.transform.localScale = new Vector3(1.1f, 1f, 1.1f);
				BgPrefab.transform.localPosition = BgPrefab.transform.localPosition + new Vector3(0f, 0f, -0.45f);
			}

			var bgmgr = BgPrefab.GetComponentInChildren<BgScrollManager>();
			// A BgScrollManager must exist under the background; the space flag and the field of
			// view come from it.
			IsSpace = bgmgr.IsSpace;

			//カメラに背景カメラの画角を渡す
			if (CameraManager.Get() != null)
			{
				// Reset to -1 first so a background without a model camera doesn't keep the
				// previous stage's field of view.
				CameraManager.Get().m_DefaultFovBg = -1f;
				if (bgmgr.ModelCamera != null)
				{
					CameraManager.Get().m_DefaultFovBg = bgmgr.ModelCamera.fieldOfView;
				}
			}
		}
		
		//  背景SPロード
		public void LoadSpBg()
		{
			if (CameraManager.Get() == null)
			{
				return;
			}
			// Parented to the camera transform so it moves with the camera.
			Transform parent = CameraManager.Get().GetCamera().transform;
			SpBgPrefab = ResourceLoader.Instantiate(SpBgAllPrefabFullPath) as GameObject;
			SpBgPrefab.transform.parent = parent;
			SpBgPrefab.transform.ResetLocalTransform();
			if (CameraManager.Get() != null)
			{
				SpBgPrefab.transform.localScale = CameraManager.Get().GetSPBGLocalScae();
			}
			// ScreenResize is optional on the prefab.
			var resize = SpBgPrefab.GetComponent<ScreenResize>();
			if (resize != null)
			{
				resize.Resize();
			}
		}

		//グリッド削除
		public void ClearGrid()
		{
			if (GridPrefab != null)
			{
				// Unity delays Destroy until the end of the frame, but the reference is cleared at
				// once so a reload can assign a new object.
				GameObject.Destroy(GridPrefab);
				GridPrefab = null;
			}
		}
		
		//BG削除
		public void ClearBg()
		{
			if (BgPrefab != null)
			{
				GameObject.Destroy(BgPrefab);
				BgPrefab = null;
			}
		}

		//SPBG削除
		public void ClearSpBg()
		{
			if (SpBgPrefab != null)
			{
				GameObject.Destroy(SpBgPrefab);
				SpBgPrefab = null;
			}
		}

		//  背景ロード
		//  idはstageIDから引っ張ってくる
		private GameObject loadBg(int id, Transform parent)
		{
			if (id == 0)	//0は読まない
			{
				return null;
			}
			
			// プレハブ読み込み
			var path = GetBackgroundPrefabPath(id);
			GameObject bg_prefab = Object.Instantiate((UnityEngine.Object)ResourceLoader.Load(path), Vector3.zero, Quaternion.identity) as GameObject;
			bg_prefab.SetParent(parent);
			return bg_prefab;
		}
		
		//  stageIDからprefab名を生成する
		public static string GetBgName(int stageID)
		{
			IDTypeUtility.IDCheck(stageID, IDType.Stage, "Error!:StageDataManager:", true);
			// D4 pads to four digits: 35 becomes bg_0035 and 3500 becomes bg_3500.
			return "bg_" + stageID.ToString("D4");
		}

		/// <summary>
		/// 背景プレハブパスを取得
		/// </summary>
		public static string GetBackgroundPrefabPath(int stageID)
		{
			return BgPrefabPath + "/" + GetBgName(stageID) + ".prefab";
		}


		/// <summary>
		/// マテリアル取得
		/// </summary>
		public static Material[] GetMaterials(GameObject prefab, string childName = "bg")
		{
			// Returns an empty array, not null, when the prefab or child is missing. Only direct
			// children with a Renderer contribute. Reading Renderer.materials yields per-renderer
			// instances.
			if (prefab == null)
			{
				return new Material[0];
			}

			Transform bg_root = prefab.transform.Find(childName);
			if (bg_root == null)
			{
				return new Material[0];
			}

			List<Material> materials = new List<Material>();
			for (int i = 0; i < bg_root.childCount; ++i)
			{
				Transform child = bg_root.GetChild(i);
				if (child == null)
				{
					continue;
				}
				if (child.GetComponent<Renderer>() == null)
				{
					continue;
				}
				var childMaterials = child.GetComponent<Renderer>().materials;
				if (childMaterials != null)
				{
					materials.AddRange(childMaterials);
				}
			}
			return materials.ToArray();
		}
	}
}
