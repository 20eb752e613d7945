/*
 * Builds and runs the special tiles on a battle map. SetParam or SetChip fills the tile list, and
 * Load spawns an inactive prefab for each tile that has data. Start then activates the prefabs and
 * hands the list to the owned MapchipsAction, which ActionMove, ActionUpdate and IsHit rely on
 * each frame. Tiles with toughness become battle characters registered with BattleManager. Clear
 * unregisters and destroys them and empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stage {
	[Serializable]
	public class MapchipsManager : IDisposable
	{
		// --------------------------------------------------------

		private const string chipsModelPath = "Assets/Design/Prefabs/Mapchips/";

		/// <summary>
		/// The parent given to Load. The debug reload keeps it so it can destroy the children and
		/// respawn under the same parent.
		/// </summary>
		private Transform chipsRoot;

		private MapchipsAction chipsAction;

		[SerializeField]
		private MapchipsAdjust mapchipsAdjust = new MapchipsAdjust
		(
			MapchipsAdjust.ScaleDefault,
			0.01f,
			-0.3f,
			new Vector3( 10.0f, 0.0f, 0.0f )
		);

		[SerializeField]
		private MapchipsData[] mapchipsDataArray = new MapchipsData[]
		{
			MapchipsData.NoThroughChips( chipsModelPath + "chips_city/chips_city_building.prefab", 800210, 0 ),
			MapchipsData.NoThroughChips( chipsModelPath + "chips_city/chips_city_building_small.prefab", 800211, 0),
			MapchipsData.SlowChips( chipsModelPath + "chips_city/chips_city_tree.prefab", 0.8f, 800110, 0),
			MapchipsData.SlowChips( chipsModelPath + "chips_city/chips_city_debris.prefab", 0.8f, 80110, 0),
			MapchipsData.SlowDamageChips( chipsModelPath + "chips_city/chips_city_debris.prefab", 0.5f, 0.05f, 800310, 0),
			MapchipsData.RecoverChips( chipsModelPath + "chips_city/chips_city_building_small.prefab", 0.05f, 800410, 0),
		};

		[SerializeField]
		private List<MapchipsGridInfo> gridInfo = new List<MapchipsGridInfo>();

		[SerializeField]
		private float offsetHight = 0.1f;

		// ---------------------------------------------

		public MapchipsManager( int startX, int width, int depth ) {
			this.chipsAction = new MapchipsAction( startX, width, depth );
		}

		// 解放
		public void Dispose() {

			this.Clear();
		}

		// デバッグ表示
		public void OnGUI() {

			var style = new GUIStyle( GUI.skin.label );
			style.alignment = TextAnchor.MiddleCenter;
			GUILayout.BeginArea( new Rect( 0.0f, 100.0f, 60.0f, 80.0f ), style );
			if( GUILayout.Button( "Reload" ) ) {

				// 既存削除
				if( this.chipsRoot != null ) {

					// Object.Destroy takes effect at frame end, so childCount stays fixed and this
					// loop visits every child.
					for( int i = 0; i < this.chipsRoot.childCount; i++ ) {

						Transform child = this.chipsRoot.GetChild( i );
						GameObject.Destroy( child.gameObject );
					}
				}

				// Reload passes no enemy list and field type 0, so destructible tiles get the
				// default enemy settings from setDestroyBehavior.
				this.Load( this.chipsRoot );
				this.Start( 0 );

				// ステータスクリア
				this.chipsAction.ClearStatus();
			}
			GUILayout.EndArea();

			GUILayout.BeginArea( new Rect( 0.0f, 200.0f, 300.0f, 400.0f ), style );
			GUILayout.Label( chipsAction.DebugMessage );
			GUILayout.EndArea();

		}

		// パラメーター設定（ 4x2のみ対応 ）
		public void SetParam( SSvBattleMapsetBaseData mapset ) {

			int[][] chips;

			if( mapset.line == 4 ) {

				// Rows are reversed so grid z 0 takes the highest-numbered row. With three lines,
				// z 0 gets chips3 and z 2 gets chips1. Each row must hold at least col entries.
				chips = new int[][] { mapset.chips4, mapset.chips3, mapset.chips2, mapset.chips1 };

			} else if( mapset.line == 3 ) {

				chips = new int[][] { mapset.chips3, mapset.chips2, mapset.chips1 };

			} else {

				// Any other line count leaves the tile list unchanged.
				return;
			}

			for( int z = 0; z < mapset.line; z++ ) {

				for( int x = 0; x < mapset.col; x++ ) {

					int id = chips[ z ][ x ];
					var data = DataContext.GetMapchipBaseData( id );
					// Ids with no base data leave that cell without a tile.
					if( data != null ) {

						var chipsData = MapchipsData.ParamChips( data, mapset.atlas_id ); ;
						// Columns are shifted by the ground's start X to match GroundManager grid
						// coordinates.
						int gridX = x + GroundManager.groundStartX;
						var info = new MapchipsGridInfo( ChipsKind.None, gridX, z, chipsData );
						this.gridInfo.Add( info );
					}
				}
			}
		}

		// ギミックタイプを指定する
		public void SetChip( ChipsKind kind, int gridX, int gridZ ) {

			// Tiles added here have null Data, so Load skips them.
			this.gridInfo.Add( new MapchipsGridInfo( kind, gridX, gridZ ) );
		}

		// 移動ブロック
		public bool IsNoThrough( int gridX, int gridZ ) {

			foreach( var grid in this.gridInfo ) {

				if( ( grid.GridX == gridX ) && ( grid.GridZ == gridZ ) ) {

					if( grid.Data.CheckAttribute( ChipsAttribute.NoThrough ) ) {

						return true;
					}
				}
			}

			return false;
		}

		// 移動ブロックの配置フラグ取得
		public bool[,] NoThroughGrids() {

			// Same layout as MapchipsAction's wall flags, but rebuilt from the current list on
			// every call.
			int startX = GroundManager.groundStartX;
			int depth = GroundManager.groundDepth;
			var grids = new bool[ depth, GroundManager.groundWidth ];

			foreach( var grid in this.gridInfo ) {

				int x = grid.GridX - startX;
				int z = grid.GridZ;
				if( x < 0 || x >= grids.GetLength( 1 ) ) {
					continue;
				}
				if( z < 0 || z >= grids.GetLength( 0 ) ) {
					continue;
				}
				if( grid.Data.CheckAttribute( ChipsAttribute.NoThrough ) ) {
					
					grids[ z, x ] = true;
				}
			}

			return grids;
		}

		// NoThroughフラグを文字列にして返す（ デバッグ用 ）
		public string NoThroughGridsToString( bool[,] grids ) {

			if( grids == null ) {
				return "no grids";
			}

			var message = new System.Text.StringBuilder( "Grid NoThrough" );
			message.AppendLine();

			for( int z = 0; z < grids.GetLength( 0 ); z++ ) {

				string str = string.Empty;

				for( int x = 0; x < grids.GetLength( 1 ); x++ ) {

					// Each row becomes one line of 0 and 1 characters, z 0 first.
					str += grids[ z, x ] ? "1" : "0";
				}

				message.AppendLine( str );
			}

			return message.ToString();
		}

		// 初期化
		public void Load( Transform chipsRoot, SSvEnemy[] enemies = null ) {

			// ギミックキャラをリストアップ
			var chipList = new List<SSvEnemy>();

			if( enemies != null ) {

				foreach( var enemy in enemies ) {

					// Only MapchipKind entries are kept. setDestroyBehavior removes each entry
					// when it matches one, so an entry serves at most one tile.
					if( DataStruct.IDTypeUtility.GetIDType( enemy.enemy_id ) == DataStruct.IDType.MapchipKind ) {

						chipList.Add( enemy );
					}
				}
			}

			// 生成
			foreach( var grid in this.gridInfo ) {

				if( grid.Data == null ) {
					continue;// nullは通常のマップチップ扱い
				}

				// グリッドに合わせて生成
				Vector3 pos = GroundManager.GetPos( grid.GridX, grid.GridZ );// 数値直指定で問題あったらAssetBundleできているか
				pos = addOffset( pos, offsetHight );

				if( grid.Data.DataPath != string.Empty ) {

					// Spawned without rotation. Tiles with an empty DataPath get no object.
					var prefab = GameObject.Instantiate( ResourceLoader.Load( grid.Data.DataPath ), pos, Quaternion.identity ) as GameObject;// 回転させるとcellがずれる
					if( chipsRoot != null ) {
						prefab.transform.parent = chipsRoot;
					}

					// 設定値の調整
					this.setAdjustScale( prefab, this.mapchipsAdjust.Scale );
					this.addBaseAndStructureOffset( prefab, this.mapchipsAdjust.BaseOffset, this.mapchipsAdjust.StructureOffset, this.mapchipsAdjust.Rot );// 直接位置を変更している

					// 破壊されて消える設定
					this.setDestroyBehavior( prefab, grid.Data, chipList );

					// 非アクティブ化してStart
					prefab.SetActive( false );

					// 結果を保持したいので保存
					grid.Prefab = prefab;
				}

			}

			this.chipsRoot = chipsRoot;
		}

		// 破棄
		public void Clear() {

			foreach( var grid in this.gridInfo ) {

				// 破棄する場合はBattleManagerから登録を抹消する
				if( grid.Prefab != null ) {

					// Tiles carrying a character are unregistered from BattleManager before their
					// object is destroyed. Afterward the list is emptied, so Load needs fresh
					// SetParam or SetChip data.
					CharaBehavior charaBehavior = grid.Prefab.GetComponent<CharaBehavior>();
					if( charaBehavior != null ) {
						
						BattleManager.Get().deleteCharaBehavior( charaBehavior, false );
					}

					GameObject.Destroy( grid.Prefab );
					grid.Dispose();
				}
			}

			this.gridInfo.Clear();

			this.chipsRoot = null;
		}

		// 更新可能に
		public void Start( int fieldType ) {

			// すべて有効化
			foreach( var grid in this.gridInfo ) {

				if( grid.Prefab != null ) {

					grid.Prefab.SetActive( true );
				}
			}

			// 動作設定
			this.chipsAction.SetGridInfo( this.gridInfo, fieldType );
		}

		// 指定座標のGrid情報を返す
		public MapchipsGridInfo GetGridInfo( int gridX, int gridY ) {

			foreach( var grid in this.gridInfo ) {

				if( ( grid.GridX == gridX ) && ( grid.GridZ == gridY ) ) {

					return grid;// 複数見つかる場合は未定義エラーにはならないようにしている
				}
			}

			return null;
		}

		// 移動動作チェック
		public bool ActionMove( CharaBehavior chara, Vector3 vec, ref Vector3 pos, bool isSkill = false ) {

			if( chipsAction == null ) {
				return false;
			}

			// 移動判定に連動した足止め処理
			var speedRatio = this.chipsAction.GetFieldSlowRatio( chara );// 該当するフィールドによる基本補正値
			// Only the first slow tile the character overlaps adds its SlowRatio to the field
			// base. Field level 2 (0.5) plus a 0.8 tile gives 1.3. With isSkill the slow is
			// skipped, but walls still block.
			int count = 0;

			foreach( var info in gridInfo ) {

				if( this.chipsAction.IsInSlowChip( info, chara, pos ) ) {

					speedRatio += info.Data.SlowRatio;
					count++;
					break;
				}
			}
			if( isSkill == false ) {

				this.chipsAction.Slow( speedRatio, chara, ref vec, ref pos );
			}

			// 移動阻止判定
			int countNoThrough = 0;

			foreach( var info in this.gridInfo ) {

				if( info.Data.CheckAttribute( ChipsAttribute.NoThrough ) ) {

					// Each wall tile edits vec and pos in turn, so later walls see earlier
					// adjustments.
					if( this.chipsAction.NoThrough( info, chara, ref vec, ref pos ) ) {
						countNoThrough++;
					}
				}
			}

			if( ( count > 0 ) || ( countNoThrough > 0 ) ) {
				return true;
			}
			return false;
		}

		// 移動以外の動作チェック
		public bool ActionUpdate( List<CharaBehavior> allChara, float delta ) {

			if( this.chipsAction == null ) {
				return false;
			}

			// ステータスを最新に
			this.chipsAction.CheckCharaStatus( allChara );

			// アクション
			int damage = 0;
			int recover = 0;

			foreach( var chara in allChara ) {

				foreach( var info in this.gridInfo ) {

					if( info.Data.CheckAttribute( ChipsAttribute.Damage ) ) {

						if( this.chipsAction.Damage( info, chara, delta ) ) {
							damage++;
							// Stops at the first tile that affects this character. At most one
							// damage or recover tile acts per character per call, in list order.
							break;
						}
					}
					if( info.Data.CheckAttribute( ChipsAttribute.Recover ) ) {

						if( this.chipsAction.Recover( info, chara, delta ) ) {
							recover++;
							break;
						}
					}
				}
			}

			// デバッグ表示
			this.chipsAction.MakeDebugMessage();

			if( ( damage > 0) || ( recover > 0 ) ) {
				return true;
			}
			return false;
		}

		// 雪けむり判定
		public bool IsHit( Vector3 pos ) {

			if( this.chipsAction == null ) {
				return false;
			}

			return this.chipsAction.IsHit( pos );
		}

		// ---------------------

		private Vector3 addOffset( Vector3 original, float offset ) {

			// カメラ平面に対して垂直に移動
			var cameraTrans = RotPosUtility.GetCameraTransform();
			if( cameraTrans == null ) {
				return original;
			}

			// Without a camera the position is returned unchanged.
			return original + ( cameraTrans.forward * offset );// カメラからマップチップへの直線上のベクトル
		}

		// BaseとStructureオブジェクトの移動量の差を設定する
		private void addBaseAndStructureOffset( GameObject prefab, float baseOffset, float structOffset, Vector3 rot ) {

			// カメラ平面に対して垂直に移動
			var cameraTrans = RotPosUtility.GetCameraTransform();
			if( cameraTrans == null ) {
				return;
			}

			// 子オブジェクト数が想定と違う場合は何もしない
			if( prefab.transform.childCount < 1 ) {
				return;
			}

			// The first child is treated as the root. Its parts named with the "_field" suffix
			// move by baseOffset only. Other parts move by structOffset and have their rotation
			// reset, then turned by rot in local space.
			var root = prefab.transform.GetChild( 0 );

			for( int i = 0; i < root.childCount; i++ ) {
				
				var trans= root.transform.GetChild( i );

				for( int j = 0; j < trans.childCount; j++ ) {
					
					var child = trans.GetChild( j );

					if( child.name.EndsWith( "_field" ) ) {

						// フィールドの方は移動だけ
						child.position += cameraTrans.forward * baseOffset;// カメラからマップチップへの直線上のベクトル

					} else {

						// それ以外の方は回転させる
						child.position += cameraTrans.forward * structOffset;// カメラからマップチップへの直線上のベクトル
						child.rotation = Quaternion.identity;
						child.Rotate( rot, Space.Self );// Worldは子オブジェクトを少しずらすと、pivotが回ってくれない。SelfならGridの位置に対してpivotが回ってくれる
					}
				}
			}
		}

		// チップサイズ調整
		private void setAdjustScale( GameObject prefab, Vector3 adjustScale ) {

			var root = prefab.transform.GetChild( 0 );

			// Scales the same first child that addBaseAndStructureOffset treats as the root.
			root.localScale = adjustScale;
		}

		// KindごとにNoThroughやSlowフラグを強制する
		private MapchipsData setKindData( ChipsKind kind, MapchipsData data ) {

			return data;
		}

		// 一定のダメージで消えるように設定
		private void setDestroyBehavior( GameObject prefab, MapchipsData data, List<SSvEnemy> chipList ) {

			var charaBehavior = prefab.GetComponent<CharaBehavior>();
			var colobj = prefab.GetComponentInChildren<SphereCollider>();

			// ダメージ動作なし
			if( data.Toughness <= 0 ) {
				
				if( charaBehavior != null ) {
					GameObject.Destroy( charaBehavior );
				}
				if( colobj != null ) {
					GameObject.Destroy( colobj );
				}
				return;
			}

			// ダメージ動作あり
			if( charaBehavior == null ) {
				return;
			}
			if( colobj == null ) {
				return;
			}

			// プレイヤーか敵か
			eCharaType charaType = eCharaType.PLAYER;// falseの場合はプレイヤーキャラクタ側にして一定のヒット数で消す扱い
			SSvEnemy enemy = null;

			foreach( var chip in chipList ) {

				// The first enemy entry with the tile's kind id decides the side: seiryoku 2 maps
				// to PLAYER, any other value to ENEMY. The removal is followed at once by break,
				// so enumeration does not continue over the changed list.
				if( chip.enemy_id == data.ChipKindID ) {

					enemy = chip;
					charaType = chip.seiryoku == 2 ? eCharaType.PLAYER : eCharaType.ENEMY;
					chipList.Remove( chip );// 例え重複してもダメージが蓄積しないほうがいいと思うので

					break;
				}
			}
			if( enemy == null ) {

				// 2番の設定をデフォルトにしておく
				enemy = new SSvEnemy() { enemy_id = data.ChipKindID, enemy_type = 3, mana = -1, seiryoku = 2 };
			}

			// キャラを生成し、マップチップの情報をSetする
			var createParam = new BattleData.CreateDefaultBattleParam();

			charaBehavior._battleParamInfo = new BattleParam();
			createParam.SetMapChipParam( charaBehavior._battleParamInfo, data.Toughness );

			charaBehavior._charaParamInfo.startPos = prefab.transform.position;// 座標を登録
			charaBehavior._charaParamInfo.type = charaType;// 陣営は自分側に

			charaBehavior._enemyInfo = new EnemyInfo( enemy, GroundManager.groundStartX, null );// 名前

			charaBehavior.Initialize();
			charaBehavior._animInfo.SetState( eCharaState.Wait );// テクスチャ取得に失敗しているので？回転して見える

			// ダメージ処理のスクリプトをアタッチ
			MapchipsBehavior mapchips = prefab.AddComponent<MapchipsBehavior>();
			mapchips.Param = charaBehavior._battleParamInfo;
			mapchips.MapchipPrefab = prefab;
			mapchips.Data = data;

			// Registered only after parameters, initialization and the damage component are set
			// up.
			BattleManager.Get().addCharaBehavior( charaBehavior, true );

		}
	}// class MapChipsManager

}// namespase Stage
