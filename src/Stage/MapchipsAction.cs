/*
 * Applies map tile effects to characters: wall blocking, slowing, damage, recovery, and a point
 * hit test against wall tiles. MapchipsManager passes the tile list in through SetGridInfo, which
 * also builds a depth-by-width wall grid that IsHit reads. getPushDirZ scans the live list
 * instead. Each update, CheckCharaStatus drops characters that have left and resyncs their HP
 * before Damage and Recover change HP. Those changes go through a float copy in ChipsCharaStatus,
 * so small per-frame amounts are not lost to integer rounding. The movement methods edit the
 * proposed vector and position by reference.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Text;

namespace Stage {
	// 登録したキャラクターのステータスを管理しておく（　そのフィールドとの相性ダメージの計算に必要な処理を含むため ）
	public class ChipsCharaStatus {

		/// <summary>
		/// The character this entry tracks. Entries are matched to characters by reference
		/// equality.
		/// </summary>
		public CharaBehavior Chara;

		/// <summary>
		/// changeCharaHP accumulates fractional amounts here and writes the truncated value back,
		/// so 99.6 becomes 99 on the character.
		/// </summary>
		public float CharaHP;// floatで管理したほうが小収集なダメージになる場合は管理しておくためのフラグ（ CharaBehavior.Param.hp とは別途なので注意 ）

		/// <summary>
		/// Set when HP falls below zero. MaxFlag is set when HP is clamped at max. Clear resets
		/// both every update, so they describe only the current frame.
		/// </summary>
		public bool DeadFlag;
		public bool MaxFlag;

		// ----------------------------

		public ChipsCharaStatus( CharaBehavior chara ) {

			this.Chara = chara;
			// Seeded from the current integer HP, so the first change starts from a whole number.
			this.CharaHP = chara._battleParamInfo.hp;
		}

		public void Clear() {
			this.DeadFlag = false;
			this.MaxFlag = false;
		}

		public override string ToString() {
			
			if( this.DeadFlag ) {
				return "Dead";			
			}

			// Percentage of max HP, truncated: 350 of 1000 shows 35.
			var ratio = (int)( this.CharaHP / this.Chara._battleParamInfo.hpMax * 100.0f );

			var other = string.Empty;
			if( this.MaxFlag ) {
				other += "MAX";
			}


			return string.Format( "[{0}] hp:{1}% {2}", this.Chara.name, ratio, other );
		}
	}

	// チップ独自の固有動作
	public class MapchipsAction {

		/// <summary>
		/// Subtracted from a tile's X to index the columns of noThroughFlags.
		/// </summary>
		readonly int gridStartX;
		readonly int gridWidth;
		readonly int gridDepth;

		readonly float noThroughRange = 0.2f;// めり込み判定の当たり判定サイズ（ 縦横幅 ）
		readonly float slowRange = 0.2f;// 足止め判定の当たり判定サイズ
		readonly float damageRange = 0.1f;// ダメージ判定の当たり判定サイズ
		readonly float recoverRange = 0.5f;// 回復判定の当たり判定サイズ（ 100%タイルになるように少し壁を大きめに設定 ）
		readonly float wallPushVecZ = 0.03f;// 壁にめり込んだ時にキャラクターが↑↓にずれる値
		/// <summary>
		/// Largest X distance, in grid units, between a point and a wall cell's hit center for
		/// IsHit to report a hit.
		/// </summary>
		readonly float hitRange = 0.25f;

		/// <summary>
		/// Created lazily by getChipsCharaStatus on first damage or recovery, and pruned by
		/// CheckCharaStatus.
		/// </summary>
		List<ChipsCharaStatus> charaStatusList = new List<ChipsCharaStatus>();

		List<MapchipsGridInfo> gridInfoRef;

		/// <summary>
		/// Indexed [z, x - gridStartX], true where a NoThrough tile sits. Stays null until
		/// SetGridInfo runs.
		/// </summary>
		bool[,] noThroughFlags;

		int fieldType;

		/// <summary>
		/// Maps a character's compatibility level for the current field to a base speed ratio.
		/// Levels missing from the table fall back to 1.0 in GetFieldSlowRatio.
		/// </summary>
		Dictionary<int, float> slowRatioBaseTable = new Dictionary<int, float>()
		{
			{ 0, 0.3f },
			{ 1, 0.3f },
			{ 2, 0.5f },
			{ 3, 0.8f },
			{ 4, 1.0f },
			{ 5, 1.3f },
		};

		// ----------------------

		public MapchipsAction( int startX, int width, int depth ) {
			this.gridStartX = startX;
			this.gridWidth = width;
			this.gridDepth = depth;
		}

		// -----------------------------------------------

		public string DebugMessage { get; private set; }

		// --------------------------------------------------

		// 更新可能に
		public void SetGridInfo( List<MapchipsGridInfo> gridInfo, int fieldType ) {

			// The list is held by reference, so getPushDirZ sees later changes. noThroughFlags is
			// a snapshot and needs another call to refresh.
			this.gridInfoRef = gridInfo;
			this.noThroughFlags = makeNoThroughFlag( gridInfo, this.gridStartX, this.gridWidth, this.gridDepth );
			this.fieldType = fieldType;
		}

		// ステータスクリア
		public void ClearStatus() {
			this.charaStatusList.Clear();
		}

		// キャラの参加判定を行い、削除・参加してきた分も反映する
		public void CheckCharaStatus( List<CharaBehavior> allChara ) {

			// 離脱したキャラを削除
			this.charaStatusList.RemoveAll( status => {
				
				foreach( var chara in allChara ) {

					if( chara == status.Chara ) {
						return false;
					}
				}

				return true;
			});

			// 登録キャラのステータス更新
			foreach( var chara in this.charaStatusList ) {

				// キャラ側の変更を見てアルバム用のHPを上昇させる
				if( chara.Chara._battleParamInfo.hp != (int)chara.CharaHP ) {
					chara.CharaHP = chara.Chara._battleParamInfo.hp;// 下がって見えるが、効果上は回復していることになる
				}

				// 判定クリア
				chara.Clear();
			}
		}

		// デバッグ表示用文字列作成
		public void MakeDebugMessage() {

			var message = new StringBuilder();

			foreach( var chara in this.charaStatusList ) {

				message.AppendLine( chara.ToString() );// ParamよりChipsCharaStatus.ToString()にした方が見やすいと思うので
			}

			this.DebugMessage = message.ToString();
		}

		// --------------------------------------------------------

		// めり込み判定
		public bool NoThrough( MapchipsGridInfo info, CharaBehavior chara, ref Vector3 vec, ref Vector3 pos ) {

			var chipsPos = GroundManager.GetPos( info.GridX, info.GridZ );
			float bodyRadius = chara._battleParamInfo.bodyRadius;

			// めり込み判定
			if( isInGridRange( chipsPos, pos, bodyRadius, this.noThroughRange ) ) {

				// xが重なり始めた時（単純な範囲重複判定だけだとz移動だけの時もx動作を止めるため）
				if( ( ( chipsPos.x - pos.x > 0.0f ) && ( vec.x > 0.0f ) ) || ( ( chipsPos.x - pos.x < 0.0f ) && ( vec.x < 0.0f ) ) ) {

					// chipsより下にいる場合はzも変更
					if( Mathf.Abs( chipsPos.z - chara.transform.position.z ) <= this.noThroughRange + bodyRadius ) {

						// "ぎりぎりまでxへの移動は許容する"で判定するため移動しない
						pos.x = chara.transform.position.x;
						vec.x = 0.0f;

						// チップの重なり状況を判定する（移動判定に座標を伝えていないので、固有のスクリプトでベクトルを操作して調整する移動の仕方を許容する）
						int pushDirZ = getPushDirZ( info );

						// 移動量を設定する
						vec.z = gettPushVectorZ( vec.z, pushDirZ );// 壁をギリギリで登るとき加速しそうなので最小移動量を設定
						// Rebuilt from the current position so the steered z step replaces the
						// proposed one. It is then clamped to the inbound rect's z span.
						pos.z = chara.transform.position.z + vec.z;

						// カメラのスクリーン範囲を取得
						var rect = GroundManager.GetInboundRect();
						pos.z = Mathf.Clamp( pos.z, rect.y, rect.y + rect.height );//プレイヤーの移動範囲に合わせる
					}
				}

				// zが重なり始めた時（単純な範囲重複判定だけだとx移動だけの時もz動作を止めるため）
				if( ( ( chipsPos.z - pos.z > 0.0f ) && ( vec.z > 0.0f ) ) || ( ( chipsPos.z - pos.z < 0.0f ) && ( vec.z < 0.0f ) ) ) {

					// chipsより下にいる場合はzも変更
					if( Mathf.Abs( chipsPos.x - chara.transform.position.x ) <= this.noThroughRange + bodyRadius ) {

						// 移動しない
						pos.z = chara.transform.position.z;
						vec.z = 0.0f;
					}
				}

				// 継続的な移動判定と、非固定床で止まっていても落ちないように接触フラグをしたに常時変更しておく
				chara._charaStatus._wallContact = true;

				return true;
			}

			return false;
		}

		// 壁が開いている方向を判定する
		int getPushDirZ( MapchipsGridInfo info ) {

			// Marks the z cells of wall tiles in info's column, then keeps the open cell nearest
			// by squared distance. Example: depth 4, walls at z 1 and 2, info at z 1: z 0 gives
			// div -1, z 3 gives 2, so the result is -1. On equal distance the lower z is found
			// first and kept, because the comparison is strict. Returns 0 if every cell is a wall
			// or info's own cell is open.
			if( this.gridInfoRef == null ) {
				return 0;
			}

			var searchZ = new bool[ this.gridDepth ];

			foreach( var grid in this.gridInfoRef ) {

				if( info.GridX == grid.GridX ) {
					
					if( grid.Data.CheckAttribute( ChipsAttribute.NoThrough ) ) {

						// Tiles outside 0 to gridDepth-1 are skipped rather than indexed.
						if( ( grid.GridZ >= 0 ) && ( grid.GridZ < searchZ.Length ) ) {
							searchZ[ grid.GridZ ] = true;
						}
					}
				}
			}

			// 本当はぶつかってる壁への距離で求めたいが、この方法で使う機会がほとんど無いと思うのでgriddepth以上の距離を基準値にしている
			int nearest = this.gridDepth;

			for( int i = 0; i < this.gridDepth; i++ ) {

				int div = i - info.GridZ;
				
				if( ( !searchZ[ i ] ) && ( ( div * div ) < ( nearest * nearest ) ) ) {
					nearest = div;
				}
			}

			// 上下に壁がある
			if( nearest == this.gridDepth ) {
				return 0;
			}

			// 近い方に押し出す（ 同じ距離の場合は上に押し出す、上下に行けない場合はめり込んだまま動けない ）
			if( nearest > 0 ) {
				return 1;
			}

			if( nearest < 0 ) {
				return -1;
			}

			return 0;
		}

		// めり込んだ状態の時にキャラクターの移動方向を統一する（そのままだと壁への当たり判定が増え、壁の上を歩きにくい）
		float gettPushVectorZ( float orgVecZ, int pushDir ) {

			if( pushDir == 0 ) {
				return orgVecZ;
			}

			// pushDirと同じ符号に変更
			float vecZ = orgVecZ;
			// Example with wallPushVecZ 0.03 and pushDir 1: -0.01 is flipped to 0.01, then raised
			// to 0.03. A value of 0.05 passes unchanged.
			if( ( vecZ * pushDir < 0.0f ) ) {
				vecZ *= -1.0f;
			}

			// 移動し続けるように最低値を設定
			if( vecZ * vecZ < this.wallPushVecZ * this.wallPushVecZ ) {

				vecZ = this.wallPushVecZ * pushDir;
			}

			return vecZ;
		}

		// フィールド属性による補正値を取得（ 一番ありえる組み見のみSetしてる   pushDir,playerVec）
		public float GetFieldSlowRatio( CharaBehavior chara ) {

			// Each missing link (no character, no compatibility table, no entry for fieldType,
			// unknown level) yields 1.0, meaning no change. Level 2 gives 0.5.
			if( chara == null ) {
				return 1.0f;
			}

			if( chara._battleParamInfo.fieldCompatibility == null ) {
				return 1.0f;
			}

			if( !chara._battleParamInfo.fieldCompatibility.ContainsKey( this.fieldType ) ) {
				return 1.0f;
			}

			var key = chara._battleParamInfo.fieldCompatibility[ this.fieldType ];

			if( !this.slowRatioBaseTable.ContainsKey( key ) ) {
				return 1.0f;
			}

			return this.slowRatioBaseTable[ key ];
		}

		// チップの影響範囲に入っているか判定
		public bool IsInSlowChip( MapchipsGridInfo info, CharaBehavior chara, Vector3 pos ) {

			if( !info.Data.CheckAttribute( ChipsAttribute.Slow ) ) {
				return false;
			}

			var chipsPos = GroundManager.GetPos( info.GridX, info.GridZ );
			float bodyRadius = chara._battleParamInfo.bodyRadius;

			// Tests the proposed position, so the slow applies where the character is about to
			// step.
			if( isInGridRange( chipsPos, pos, bodyRadius, this.slowRange ) ) {

				return true;
			}

			return false;
		}

		// 動作判定
		public void Slow( float speedRatio, CharaBehavior chara, ref Vector3 vec, ref Vector3 pos ) {

			// Example: 0.05 is raised to 0.1, so the scaled vector never collapses to zero.
			if( speedRatio < 0.1f ) {
				speedRatio = 0.1f;// 移動できなくなってしまうので最低値を設定しておく
			}

			// 減速値分だけ移動可能距離を変更
			vec = vec * speedRatio;// 補正数値ベースで作るメソッドのため、Positionベースで作るメソッドとは別にしておきたい＋移動時は入力するのでMoveが終わる前にVecは使われない思われるので使って良いと思う
			// Rebuilt from the current transform, so any earlier edit to pos is replaced by the
			// scaled vec.
			pos = chara.transform.position + vec; // Speedにも同じ代入はしてあるので、Posを直接しなくても良いはずだが互換性のために代入しておく

			// カメラのスクリーン範囲を取得
			var rect = GroundManager.GetInboundRect();
			pos.z = Mathf.Clamp( pos.z, rect.y, rect.y + rect.height );//プレイヤーの移動範囲に合わせる
		}

		// ダメージ判定とめり込み判定
		public bool Damage( MapchipsGridInfo info, CharaBehavior chara, float delta ) {

			var chipsPos = GroundManager.GetPos( info.GridX, info.GridZ );
			var charaPos = chara.transform.position;
			float bodyRadius = chara._battleParamInfo.bodyRadius;

			// Uses the transform position, so damage follows where the character stands, not where
			// it is moving.
			if( isInGridRange( chipsPos, charaPos, bodyRadius, this.damageRange ) ) {

				ChipsCharaStatus charaStatus = this.getChipsCharaStatus( chara );
				if( charaStatus != null ) {
					// DamageRatio is negated so one HP routine handles both damage and recovery.
					this.changeCharaHP( charaStatus, -info.Data.DamageRatio );
					return true;
				}
			}

			return false;
		}

		// 回復判定
		public bool Recover( MapchipsGridInfo info, CharaBehavior chara, float delta ) {

			var chipsPos = GroundManager.GetPos( info.GridX, info.GridZ );
			var charaPos = chara.transform.position;
			float bodyRadius = chara._battleParamInfo.bodyRadius;

			// Only player characters are healed. Other characters on a recover tile return false.
			if( isInGridRange( chipsPos, charaPos, bodyRadius, this.recoverRange ) && chara._charaParamInfo.IsPlayerChara ) {

				ChipsCharaStatus charaStatus = this.getChipsCharaStatus( chara );
				if( charaStatus != null ) {
					this.changeCharaHP( charaStatus, info.Data.RecoverRatio );
					return true;
				}
			}

			return false;
		}

		// 雪吹雪判定
		public bool IsHit( Vector3 pos ) {

			// The point hits only if its cell is a wall and its fractional X lies within hitRange
			// of the cell's fixed hit center. noThroughFlags must already be built by SetGridInfo.
			int x = GroundManager.GetGroundX( pos.x, pos.z );
			int z = GroundManager.GetGroundZ( pos.z );
			float floatX = GroundManager.GetGroundFloatX( pos.x, pos.z );

			int checkX = 0;
			int checkZ = 0;
			if( this.checkThroughFlagRange( this.noThroughFlags, x , z, out checkX, out checkZ ) ) {
				if( this.noThroughFlags[ checkZ, checkX ] == true ) {

					float hitCenter = (float)x + 0.7133f;
					float between = hitCenter - floatX;
					if( between * between <= this.hitRange * this.hitRange ) {
						return true;
					}
				}
			}

			return false;
		}

		// --------------------------------------------------------

		// 指定したキャラクターとの範囲チェック
		bool isInGridRange( Vector3 chipsPos, Vector3 charaPos, float bodyRadius, float range ) {

			// 中心濃度を求めて判定
			Vector3 calcDeltaP = chipsPos - charaPos;

			// 判定サイズ内にいるか判定
			float rangeSize = range + bodyRadius;
			// The squared offset is compared with the squared size, so the effective half-width
			// is range + bodyRadius. Example: 0.2 + 0.3 gives 0.5.
			if( ( ( calcDeltaP.x * calcDeltaP.x ) <= rangeSize * rangeSize ) && ( ( calcDeltaP.z * calcDeltaP.z ) <= rangeSize * rangeSize ) ) {

				// Each axis is tested separately, so the region is a square rather than a circle.
				// y is ignored.
				return true;
			}

			return false;
		}

		// HPを整数演算で減らしたり増やしたりすると、相性が等倍だった場合にダメージ0とかになり得るので、直前のHPが整数である最初の1回目のフレーム以外はfloatで勝手管理することにした
		void changeCharaHP( ChipsCharaStatus charaStatus, float ratio ) {

			// 死亡済みは対象外
			if( charaStatus.Chara._battleParamInfo.hp <= 0 ) {
				// Characters at or below zero integer HP are skipped, so a recover tile never
				// revives them.
				return;
			}

			// 割合HPを持っていき判定（割合値はBattleParamにあるので、間違ってCharaBehaviorを操作しない。charaStatus.Param.hpは間違って操作するかも知れないので気を付ける）
			float value = charaStatus.Chara._battleParamInfo.hpMax * ratio * Time.deltaTime;

			// Example: hpMax 1000, ratio -0.05 and a frame time of 0.02 give -1 HP this frame.
			charaStatus.CharaHP += value;

			// 最小判定
			if( charaStatus.CharaHP < 0.0f ) {

				// Clamping comes before the write-back, so the integer HP stays within 0 to hpMax.
				charaStatus.CharaHP = 0.0f;
				charaStatus.DeadFlag = true;// 死亡
			}

			// 最大判定
			if( charaStatus.CharaHP >= charaStatus.Chara._battleParamInfo.hpMax ) {

				charaStatus.CharaHP = charaStatus.Chara._battleParamInfo.hpMax;
				charaStatus.MaxFlag = true;// 全回復
			}
		
			// CharaBehaviorに反映
			charaStatus.Chara._battleParamInfo.hp = (int)charaStatus.CharaHP;
		}

		// キャラに対応するステータスを返す（　存在しない場合は登録する　）
		ChipsCharaStatus getChipsCharaStatus( CharaBehavior chara ) {

			// Because an untracked character is registered here on first contact, callers never
			// receive null.
			foreach( var status in this.charaStatusList ) {

				if( status.Chara == chara ) {
					return status;
				}
			}

			// 設定されていない場合は登録
			var newStatus = new ChipsCharaStatus( chara );
			this.charaStatusList.Add( newStatus );

			return newStatus;
		}

		// 特定フィールドだけ値が入っている配列を作成する
		bool[,] makeNoThroughFlag( List<MapchipsGridInfo> gridList, int startX, int width, int depth ) {

			var flags = new bool[ depth, width ];

			// 初期化
			for( int z = 0; z < depth; z++ ) {
				for( int x = 0; x < width; x++ ) {
					flags[ z, x ] = false;
				}
			}

			// Gridを参照して該当する範囲に値を設定
			foreach( var grid in gridList ) {

				if( grid.Data.CheckAttribute(  ChipsAttribute.NoThrough ) ) {// NoThroughに対して設定しておきたいので

					int arrayX = 0;
					int arrayZ = 0;

					// Tiles outside the covered columns or depth are dropped.
					if( checkThroughFlagRange( flags, grid.GridX, grid.GridZ, out arrayX, out arrayZ ) ) {//何場合は無視

						flags[ arrayZ, arrayX ] = true;
					}
				}
			}

			return flags;
		}

		// 設定用配列内に収まっているか
		bool checkThroughFlagRange( bool[,] flags, int gridX, int gridZ, out int arrayX, out int arrayZ ) {

			// Only X is offset. Z is used as is, so tile rows must start at 0.
			arrayX = gridX - this.gridStartX;// 前提としてNoThroughは横1マスなのでzを持つ必要はない
			arrayZ = gridZ;

			if( ( arrayX < 0 )|| ( arrayX >= flags.GetLength( 1 ) ) ) {
				return false;
			}
			if( ( arrayZ < 0 ) || ( arrayZ >= flags.GetLength( 0 ) ) ) {
				return false;
			}

			return true;
		}
	}// class MapchipsAction
}// namespace Stage
