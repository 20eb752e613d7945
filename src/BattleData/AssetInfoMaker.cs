/*
 * Builds a de-duplicated, ordered list of asset entries (single files, directories and tags) that
 * a battle, story, tutorial or menu scene needs. Callers create one instance and call any mix of
 * the public Make methods, each of which resolves IDs through GetBaseData, DataContext or
 * PVPContext and then turns the results into paths. The path helpers are CharaPrefabUtility,
 * AssetPathUtil, TextureUtil and the stage, ship and effect lookups. Every entry passes through
 * addAssetInfo, so repeated requests across calls collapse into the first occurrence. The result
 * is read from AllAssetInfo afterwards; nothing in the class clears it between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleData;

namespace BattleData
{
	/// <summary>
	/// The Make methods only add to shared state and never remove anything, so the order in which
	/// they are called decides the order of entries but not which entries end up in the list.
	/// </summary>
	public class AssetInfoMaker
	{
		//==============================
		// メンバ変数
		//------------------------------
		public List<AssetInfo> AllAssetInfo { get; private set; }

		/// <summary>
		/// Unit IDs fed through MakeUnitInfo and MakeUnitTexInfo by MakeTutorialDataInfo. Some IDs
		/// appear more than once, but addAssetInfo drops the duplicate entries, so the repeats add
		/// no assets.
		/// </summary>
		private int[] tutorialUnitList = new int[] {
			11300015, 11300074, 12300191, 13100101, 19900013,
			20100023, 21300015, 22300023, 23100025, 23500015,
			25500015, 20100221, 20100211, 20100201, 20100202,
			20100201, 20100202, 20100201, 21300252, 21300253,
			22000011, 29990242, 29990244 };


		//==============================
		// 初期化
		public AssetInfoMaker()
		{
			// Created here and only appended to afterwards, so AllAssetInfo is never null once the
			// constructor has run.
			AllAssetInfo = new List<AssetInfo>();
		}

		// オブリエイトアセットリストパス(2018/09/27) 
		private string[] oliveFaceNameList = { // Face フォルダにあったので保険(自動で吸えるはず)
	        "sp01", // 驚き
	        "smile01", // 微笑み
	    };

		//=====================================
		// 各インスタンス生成・消去メソッド
		//-------------------------------------
		public void MakeCommonData()
		{
			// Tags and directories go through the same duplicate check as files, so calling
			// MakeCommonData twice, for example once directly and once via MakeTutorialDataInfo,
			// adds nothing the second time.
			this.addAssetInfo(AssetInfo.Tag("shader"));
			this.addAssetInfo(AssetInfo.Tag("battle_data"));
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/Prefabs/BattleMovie", true));
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/MenuUI/Card", true));
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/MenuUI/MenuFlow/Gasha/GashaDescription", true));
			this.addAssetInfo(AssetInfo.File("Assets/Design/Live2D/Prefabs/live2d_cutin_skill.prefab"));
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/MenuUI/MenuFlow/CpOrder", true));
			// バフ効果(エフェクト)
			foreach (string effectNameWk in CharaStatus.typeEffectName.Values)
			{
				// Each value of the status effect name table becomes one prefab under BuffCommon.
				// Names shared by both tables below are stored only once.
				this.addAssetInfo(AssetInfo.File(String.Format("Assets/Design/Prefabs/Effects/BuffCommon/{0}.prefab", effectNameWk)));
			}
			// 継続バフ効果エフェクト
			foreach (string effectNameWk in CharaStatus.typeKeepEffectName.Values)
			{
				this.addAssetInfo(AssetInfo.File(String.Format("Assets/Design/Prefabs/Effects/BuffCommon/{0}.prefab", effectNameWk)));
			}
			// The restore and abnormal-heal effects are added by fixed name on top of the two
			// table-driven loops.
			this.addAssetInfo(AssetInfo.File("Assets/Design/Prefabs/Effects/BuffCommon/eff_buff_restore.prefab"));
			// 異常状態回復エフェクト
			this.addAssetInfo(AssetInfo.File("Assets/Design/Prefabs/Effects/BuffCommon/eff_buff_heal_abnormal.prefab"));

			//変わった戦闘開始演出関係のプレハブなどを追加 ===========================
			foreach (string commonEffectPrefabPathWk in CharaBehavior.RequiredCommonEffectPrefabs)
			{
				// These are already full paths and are added as they are, without any formatting.
				this.addAssetInfo(AssetInfo.File(commonEffectPrefabPathWk));
			}

			//SEの登録 =========================================
			foreach (string seFile in AssetPathUtil.SE.BattleSEFiles)
			{
				this.addAssetInfo(AssetInfo.File(seFile));
			}

			// Walks the status message keys and looks each one up again to get its texture name,
			// which is then expanded to a full path.
			foreach (Battle.UI.StatusMessage.eStatusType type in Battle.UI.StatusMessage.typeMessagetName.Keys)
			{
				string messageNameWk = Battle.UI.StatusMessage.typeMessagetName[type];
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.BattleStatusTextureNameToFullPath(messageNameWk)));
			}
		}

		/// <summary>
		/// Returns quietly on a null unit. Otherwise it builds base data from the server unit and
		/// shares the detailed work with the ID overload.
		/// </summary>
		public void MakeUnitInfo(SSvUnit unit, bool checkArena = true)
		{
			if (unit == null)
			{
				return;
			}

			GetBaseData baseData = new GetBaseData();
			var info = baseData.MakeInfo(unit, checkArena);
			makeUnitInfo(info, checkArena);
		}
		public void MakeUnitInfo(int unitID, bool checkArena = true)
		{
			// Only zero is rejected here. Negative or unknown IDs go on to MakeInfo, and
			// makeUnitInfo then does nothing if MakeInfo returns null.
			if (unitID == 0)
			{
				return;
			}

			GetBaseData baseData = new GetBaseData();
			// The -1 second argument is passed unchanged to MakeInfo, just as in MakeMiniUnitInfo
			// and MakeUnitTexInfo.
			var info = baseData.MakeInfo(unitID, -1, checkArena);
			makeUnitInfo(info, checkArena);
		}
		public void MakeUnitMovieInfo(string unitMoviePath_)
		{
			// Lets callers pass a movie path that may be missing without checking it first; null
			// or empty adds nothing.
			if (!string.IsNullOrEmpty(unitMoviePath_))
			{
				this.addAssetInfo(AssetInfo.File(unitMoviePath_));
			}
		}
		/// <summary>
		/// Collects every asset a unit needs in battle, in this order: the pickup movie, victory
		/// movies, three prefabs, ability icons, Live2D files and the pilot chip assets. checkArena
		/// decides which set of finish data and which ability table is used.
		/// </summary>
		private void makeUnitInfo(BaseDataInfo baseInfo, bool checkArena)
		{
			if (baseInfo == null)
			{
				return;
			}
			
			// 戦闘開始演出のピックアップムービー
			if (!string.IsNullOrEmpty(baseInfo.unit.movie))
			{
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.unit.movie)));
			}

			// 勝利演出ムービー
			if (checkArena)
			{
				// アリーナ
				// 通常勝利
				if (baseInfo.pvpFinish != null && !string.IsNullOrEmpty(baseInfo.pvpFinish.omega_movie))
				{
					// When ToMovieIndex returns indexes, the movie is split into parts and one
					// continuation path is added per index. For example, [0,1,2] gives three
					// entries. A null or empty result falls back to the single unsplit movie path.
					// The same pattern repeats for every finish kind below.
					int[] indexes = baseInfo.pvpFinish.ToMovieIndex();

					if (indexes != null && 0 < indexes.Length)
					{
						foreach (int index in indexes)
						{
							this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieContinueNameToFullPath(baseInfo.pvpFinish.omega_movie, index)));
						}
					}
					else
					{
						this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.pvpFinish.omega_movie)));
					}
				}
				// オメガフィニッシュ
				if (baseInfo.pvpFinishOmega != null && !string.IsNullOrEmpty(baseInfo.pvpFinishOmega.omega_movie))
				{
					int[] indexes = baseInfo.pvpFinishOmega.ToMovieIndex();

					if (indexes != null && 0 < indexes.Length)
					{
						foreach (int index in indexes)
						{
							this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieContinueNameToFullPath(baseInfo.pvpFinishOmega.omega_movie, index)));
						}
					}
					else
					{
						this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.pvpFinishOmega.omega_movie)));
					}
				}
				// 必殺合体
				if (baseInfo.pvpFinishCombi != null && !string.IsNullOrEmpty(baseInfo.pvpFinishCombi.omega_movie))
				{
					int[] indexes = baseInfo.pvpFinishCombi.ToMovieIndex();

					if (indexes != null && 0 < indexes.Length)
					{
						foreach (int index in indexes)
						{
							this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieContinueNameToFullPath(baseInfo.pvpFinishCombi.omega_movie, index)));
						}
					}
					else
					{
						this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.pvpFinishCombi.omega_movie)));
					}
				}
			}
			else
			{
				// ストーリー等
				// 通常勝利
				if (baseInfo.finish != null && !string.IsNullOrEmpty(baseInfo.finish.omega_movie))
				{
					// Story and other modes use the non-PvP finish fields, with the same
					// split-or-single rule as in the arena branch.
					int[] indexes = baseInfo.finish.ToMovieIndex();

					if (indexes != null && 0 < indexes.Length)
					{
						foreach (int index in indexes)
						{
							this.addAssetInfo(AssetInfo.File( AssetPathUtil.CutinMovieContinueNameToFullPath(baseInfo.finish.omega_movie, index)));
						}
					}
					else
					{
						this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.finish.omega_movie)));
					}
				}
				// オメガフィニッシュ
				if (baseInfo.finishOmega != null && !string.IsNullOrEmpty(baseInfo.finishOmega.omega_movie))
				{
					int[] indexes = baseInfo.finishOmega.ToMovieIndex();

					if (indexes != null && 0 < indexes.Length)
					{
						foreach (int index in indexes)
						{
							this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieContinueNameToFullPath(baseInfo.finishOmega.omega_movie, index)));
						}
					}
					else
					{
						this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.finishOmega.omega_movie)));
					}
				}
				// 必殺合体
				if (baseInfo.finishCombi != null && !string.IsNullOrEmpty(baseInfo.finishCombi.omega_movie))
				{
					int[] indexes = baseInfo.finishCombi.ToMovieIndex();

					if (indexes != null && 0 < indexes.Length)
					{
						foreach (int index in indexes)
						{
							this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieContinueNameToFullPath(baseInfo.finishCombi.omega_movie, index)));
						}
					}
					else
					{
						this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.finishCombi.omega_movie)));
					}
				}
			}

			// All three prefab slots are converted and added without any null or zero check on the
			// prefab IDs.
			this.addAssetInfo(AssetInfo.File(CharaPrefabUtility.PrefabIDToFullPath(baseInfo.unit.pfb_id1)));
			this.addAssetInfo(AssetInfo.File(CharaPrefabUtility.PrefabIDToFullPath(baseInfo.unit.pfb_id2)));
			this.addAssetInfo(AssetInfo.File(CharaPrefabUtility.PrefabIDToFullPath(baseInfo.unit.pfb_id3)));

			// 特性アイコン追加処理 ===============================
			this.makeAbilityInfo(baseInfo.unit.skl_u1, checkArena);
			// Every one of the twelve ability slots is looked up. Empty slots add nothing, because
			// makeAbilityInfo returns when no data or no image is found.
			this.makeAbilityInfo(baseInfo.unit.skl_u2, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_u3, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_u4, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_sp1, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_sp2, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_sp3, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_sp4, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_sp5, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_sp6, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_sp7, checkArena);
			this.makeAbilityInfo(baseInfo.unit.skl_sp8, checkArena);

			// アリーナEX特性 ===============================
			if (checkArena)
			{
				// Arena EX abilities are looked up by the unit's base ID and use the arena skill
				// table, because checkArena is true on this path.
				UnitParamArenaBaseData exBaseData = DataContext.GetArenaUnitParam(baseInfo.unit.id, false);
				if (exBaseData != null)
				{
					this.makeAbilityInfo(exBaseData.ex_ability_1, checkArena);
					this.makeAbilityInfo(exBaseData.ex_ability_2, checkArena);
					this.makeAbilityInfo(exBaseData.ex_ability_3, checkArena);
					this.makeAbilityInfo(exBaseData.ex_ability_4, checkArena);
				}
			}

			// The unit's own Live2D model, texture and motion are always added, even when a pilot
			// chip later adds a different set.
			this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dModelPath(baseInfo.unit.live2d)));
			this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dTexturePath(baseInfo.unit.live2d)));
			this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dMotionPath(baseInfo.unit.live2d)));

			if (baseInfo.pilot_chip == null)
			{
				// Without a pilot chip, the custom chip's Live2D files and image are skipped as
				// well, because the method ends here.
				return;
			}

			string live2dName = baseInfo.pilot_chip.live2d;
			string textureName = baseInfo.pilot_chip.image;

			// A non-empty custom Live2D name replaces the chip's own name whatever disp_type is.
			// The first two branches add the same three paths, and only the last branch uses the
			// chip's default.
			if (baseInfo.pilot_chip_custom != null
				 && !string.IsNullOrEmpty(baseInfo.pilot_chip_custom.live2d)
				 && baseInfo.pilot_chip_custom.disp_type != (int)eTrigger.eType.LIVE2D)
			{
				live2dName = baseInfo.pilot_chip_custom.live2d;

				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dModelPath(live2dName)));
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dTexturePath(live2dName)));
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dMotionPath(live2dName)));
			}
			else if (baseInfo.pilot_chip_custom != null
				&& !string.IsNullOrEmpty(baseInfo.pilot_chip_custom.live2d))
			{
				live2dName = baseInfo.pilot_chip_custom.live2d;

				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dModelPath(live2dName)));
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dTexturePath(live2dName)));
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dMotionPath(live2dName)));
			}
			else if (!string.IsNullOrEmpty(live2dName))
			{
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dModelPath(live2dName)));
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dTexturePath(live2dName)));
				this.addAssetInfo(AssetInfo.File(AssetPathUtil.PilotToLive2dMotionPath(live2dName)));
			}

			// The custom chip image is added only when disp_type is not the LIVE2D trigger type,
			// so a LIVE2D custom chip contributes Live2D files but no cut-in image.
			if (baseInfo.pilot_chip_custom != null
				&& !string.IsNullOrEmpty(baseInfo.pilot_chip_custom.image)
				 && baseInfo.pilot_chip_custom.disp_type != (int)eTrigger.eType.LIVE2D)
			{
				this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.PILOT_CUTIN_L, baseInfo.pilot_chip_custom.image)));
			}
		}

		/// <summary>
		/// isArena picks the arena or the normal skill table for the same ability ID. Missing data
		/// or an empty image name adds nothing, which makes zero or unused slots harmless.
		/// </summary>
		private void makeAbilityInfo(int abilityID, bool isArena = false)
		{
			var data = isArena ?
							DataContext.GetSkillUnitArenaBaseData(abilityID) :
							DataContext.GetSkillUnitBaseData(abilityID);

			if (data == null || string.IsNullOrEmpty(data.image))
			{
				return;
			}

			this.addAssetInfo(AssetInfo.File(AssetPathUtil.AbilityDispNameToFullPath(data.image)));
		}

		/// <summary> マイページのユニット表示用 </summary>
		public void MakeUnitInfoMyPage(SSvUnit unit)
		{
			if (unit == null)
			{
				return;
			}

			// The My Page view only needs the mini prefabs, so the unit's base ID goes straight to
			// MakeMiniUnitInfo instead of the full battle collection.
			MakeMiniUnitInfo(unit.bid);
		}

		public void MakeMiniUnitInfo(int unitID)
		{
			GetBaseData baseData = new GetBaseData();
			// There is no zero check here; an unknown ID simply makes MakeInfo return null and the
			// method adds nothing.
			var info = baseData.MakeInfo(unitID, -1, false);
			if (info == null)
			{
				return;
			}

			// The Mini variant of the path helper is used for all three prefab slots, so these
			// entries differ from the battle prefabs added by makeUnitInfo.
			this.addAssetInfo(AssetInfo.File(CharaPrefabUtility.PrefabIDToFullPathMini(info.unit.pfb_id1)));
			this.addAssetInfo(AssetInfo.File(CharaPrefabUtility.PrefabIDToFullPathMini(info.unit.pfb_id2)));
			this.addAssetInfo(AssetInfo.File(CharaPrefabUtility.PrefabIDToFullPathMini(info.unit.pfb_id3)));
		}

		//=====================================
		// 艦長データ
		//-------------------------------------
		public void MakeCaptainInfo(int capID, bool isArena)
		{
			// Zero and negative captain IDs are rejected before any lookup.
			if (capID <= 0)
			{
				return;
			}

			GetBaseData baseData = new GetBaseData();
			var info = baseData.MakeCapInfo(capID);
			makeShipInfo(info, isArena);
		}
		/// <summary>
		/// Adds the ship prefab and then only the normal victory action movie for the selected
		/// mode. The omega and combination finishes used for units are not read for captains.
		/// </summary>
		private void makeShipInfo(CapBaseDataInfo baseInfo, bool isArena)
		{
			if (baseInfo == null)
			{
				return;
			}

			this.addAssetInfo(AssetInfo.File(CharacterFactory.GetShipPrefabFullPath(baseInfo.cap.id)));

			// 勝利演出ムービー
			if (isArena)
			{
				// アリーナ
				// 通常勝利
				if (baseInfo.pvpFinish != null && !string.IsNullOrEmpty(baseInfo.pvpFinish.action_movie))
				{
					// Uses the same split-or-single rule as the unit movies, but reads
					// action_movie instead of omega_movie.
					int[] indexes = baseInfo.pvpFinish.ToMovieIndex();

					if (indexes != null && 0 < indexes.Length)
					{
						foreach (var index in indexes)
						{
							this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieContinueNameToFullPath(baseInfo.pvpFinish.action_movie, index)));
						}
					}
					else
					{
						this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.pvpFinish.action_movie)));
					}
				}
			}
			else
			{
				// ストーリー等
				// 通常勝利
				if (baseInfo.finish != null && !string.IsNullOrEmpty(baseInfo.finish.action_movie))
				{
					int[] indexes = baseInfo.finish.ToMovieIndex();

					if (indexes != null && 0 < indexes.Length)
					{
						foreach (int index in indexes)
						{
							this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieContinueNameToFullPath(baseInfo.finish.action_movie, index)));
						}
					}
					else
					{
						this.addAssetInfo(AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(baseInfo.finish.action_movie)));
					}
				}
			}
		}
		//=====================================

		//=====================================
		// 背景
		//-------------------------------------
		public void MakeStageInfo(int[] bgList, int[] mapsetIDList = null)
		{
			if (bgList != null)
			{
				foreach (int bgID in bgList)
				{
					// Every background ID in the list is expanded to its prefab path, and repeated
					// IDs collapse in addAssetInfo.
					this.addAssetInfo(AssetInfo.File(Stage.StageDataManager.GetBackgroundPrefabPath(bgID)));
				}
			}

			// Added even when bgList is null, so a call with no backgrounds still registers this
			// prefab.
			this.addAssetInfo(AssetInfo.File("Assets/Design/Prefabs/Backgrounds/bg_sp_all.prefab")); // 全特殊背景

			// mapsetIDは現時点では未使用
		}

		//=====================================
		// ストーリー
		//-------------------------------------
		public void MakeStoryInfo(int questID, SSvEnemyWave[] enemyWaves)
		{
			// The story system directory is registered before the null check, so a null wave list,
			// as passed by MakeTutorialDataInfo, still adds this directory and nothing else.
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/MenuUI/MenuFlow/StorySystem", true));

			if (enemyWaves != null)
			{
				List<int> waveIDList = new List<int>();
				// The three deploy-type IDs are listed first, so the shared pre-sortie dramas are
				// looked up before any wave-specific ones.
				waveIDList.AddSafely((int)eDeployType.ALLY);    // 味方出撃前
				waveIDList.AddSafely((int)eDeployType.ENEMY);   // 敵出撃前
				waveIDList.AddSafely((int)eDeployType.ALL);     // 共通
				foreach (var enemyWave in enemyWaves)
				{
					// A wave_id of zero is skipped and never used in a drama lookup.
					if (enemyWave.wave_id == 0)
					{
						continue;
					}
					waveIDList.AddSafely(enemyWave.wave_id);
				}

				// One parser collects the assets from every drama script in turn, and its
				// AssetList is read only after all scripts have been parsed.
				var assetInfo = new EpisodeAssetInfo();

				foreach(int waveIdWk in waveIDList)
				{
					SSvDramaBaseData dramaBaseDataWk = DataContext.GetDramaBaseData(questID, waveIdWk);
					if(dramaBaseDataWk != null)
					{
						assetInfo.IncrimentalParse(dramaBaseDataWk.story);
					}
				}

				foreach (var file in assetInfo.AssetList)
				{
					this.addAssetInfo(AssetInfo.File(file));
				}
			}
		}
		/// <summary>
		/// A positive questId loads every drama registered for that quest. Any other value falls
		/// back to PVPContext dramas looked up by the three deploy types.
		/// </summary>
		public void MakePVPStoryInfo(int questId)
		{
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/MenuUI/MenuFlow/StorySystem", true));

			var assetInfo = new EpisodeAssetInfo();

			if (questId > 0)
			{
				var dramaData = DataContext.GetDramaBaseData(questId);
				// This loop has no null check on the returned collection, unlike the per-wave
				// lookups in MakeStoryInfo.
				foreach (var drama in dramaData)
				{
					assetInfo.IncrimentalParse(drama.story);
				}
			}
			else
			{
				List<int> waveIDList = new List<int>();
				waveIDList.AddSafely((int)eDeployType.ALLY);    // 味方出撃前
				waveIDList.AddSafely((int)eDeployType.ENEMY);   // 敵出撃前
				waveIDList.AddSafely((int)eDeployType.ALL);     // 共通

				foreach (var waveId in waveIDList)
				{
					var dramaData = PVPContext.GetDramaData(waveId);
					if (dramaData != null)
					{
						assetInfo.IncrimentalParse(dramaData.story);
					}
				}
			}

			// Assets from either branch are added once at the end, after the parser has seen every
			// script.
			foreach (var file in assetInfo.AssetList)
			{
				this.addAssetInfo(AssetInfo.File(file));
			}
		}
		public void MakeStoryTutorial()
		{
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/MenuUI/MenuFlow/StorySystem", true));
			// Adds the base story character texture for this index, then one variant per face name
			// in oliveFaceNameList.
			this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_CHARA, 13))); // 出撃前ドラマに来るオリーブさんアセットリスト実装(2018/09/26) 
			foreach(var oliveFaceNameWk in this.oliveFaceNameList) // オブリエイトアセットリストパス(2018/09/27) 
			{
				this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_CHARA, 13, oliveFaceNameWk)));
			}
			// Adds the story background texture with index 0.
			this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_BG, 0)));
		}

		public void Make1stTutorial()
		{
			// Both entries are directories with false as the second argument, whereas most other
			// directory entries in this class pass true.
			this.addAssetInfo(AssetInfo.Dir(TextureUtil.GetPath(TextureUtil.Path.STORY_ITEM), false));
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/Textures/TutorialEpilogue/", false));
		}
		
		//=====================================
		// その他メニュー追加
		//-------------------------------------
		public void MakeAdditionalMenuInfo()
		{
			// Menu assets for card obtain and clear-rank rewards, which the battle result flow
			// depends on.
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/MenuUI/MenuFlow/CardObtain", true));
			this.addAssetInfo(AssetInfo.File("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_claerrank_itemget.prefab"));

			this.addAssetInfo(AssetInfo.File("Assets/Design/MenuUI/MenuFlow/Map/PremiumPresent/Prefab/panel_clearrank_present.prefab"));
		}

		//=====================================
		// コインチャージ追加
		//-------------------------------------
		public void MakeCoinChargeInfo()
		{
			// The coin charge shop directory is added as a single directory entry.
			this.addAssetInfo(AssetInfo.Dir("Assets/Design/MenuUI/MenuFlow/Shop/CoinCharge", true));
		}

		//=====================================
		// RAIDBOSS
		//-------------------------------------
		public void MakeRaidBossInfo()
		{
			// Only the two event help window prefabs are added here.
			this.addAssetInfo(AssetInfo.File("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_help_window.prefab"));
			this.addAssetInfo(AssetInfo.File("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_help_friend_window.prefab"));

		}
		//=====================================

		//=====================================
		// ユニットデータ
		//-------------------------------------
		public void MakeUnitTexInfo(SSvUnit unit, bool checkArena)
		{
			// The SSvUnit overload adds both the unit textures and the pilot chip cut-in. The int
			// overload below adds only the unit textures.
			if (unit == null)
			{
				return;
			}

			GetBaseData baseData = new GetBaseData();
			var info = baseData.MakeInfo(unit, checkArena);
			if (info == null)
			{
				return;
			}

			this.makeUnitTexInfo(info.unit);
			this.makeUnitTexInfo(info.pilot_chip);
		}
		public void MakeUnitTexInfo(int unitID, bool checkArena)
		{
			GetBaseData baseData = new GetBaseData();
			var info = baseData.MakeInfo(unitID, -1, checkArena);
			if (info == null)
			{
				return;
			}

			this.makeUnitTexInfo(info.unit);
		}

		/// <summary>
		/// Adds two textures taken from the unit base: the icon keyed by the unit ID and the large
		/// pilot cut-in keyed by img_p.
		/// </summary>
		private void makeUnitTexInfo(SSvUnitBaseData unitBase)
		{
			if (unitBase == null)
			{
				return;
			}

			this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.UNIT_ICON, unitBase.id)));
			this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.PILOT_CUTIN_L, unitBase.img_p)));
		}
		/// <summary>
		/// Selected by overload resolution on the pilot chip type, and adds only that chip's large
		/// cut-in image.
		/// </summary>
		private void makeUnitTexInfo(SSvPilotChipBaseData pilotChipBase)
		{
			if (pilotChipBase == null)
			{
				return;
			}
			
			this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.PILOT_CUTIN_L, pilotChipBase.image)));
		}
		//=====================================

		//=====================================
		// 艦長データ
		//-------------------------------------
		public void MakeCaptainTexInfo(int capID)
		{
			// Unlike MakeCaptainInfo there is no guard for capID <= 0. A bad ID only avoids an
			// exception if MakeCapInfo returns null for it.
			GetBaseData baseData = new GetBaseData();
			var info = baseData.MakeCapInfo(capID);
			if (info == null)
			{
				return;
			}

			var cap = info.cap;
			// The icon is keyed by the captain ID and the cut-in by img_c, so the two textures can
			// come from different numbers.
			this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.CAPTAIN_ICON, cap.id)));
			this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.CAPTAIN_CUTIN_CAPTAIN, cap.img_c)));
		}
		//=====================================

		//=====================================
		// サポートデータ
		//-------------------------------------
		public void MakeSupportTexInfo(SSvSupport support)
		{
			// support is dereferenced directly, so a null argument throws here instead of
			// returning.
			SSvSupportBaseData supportBase = DataContext.GetSupportBaseData(support.bid);
			if (supportBase == null)
			{
				return;
			}

			this.addAssetInfo(AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.SUPPORT_ICON, supportBase.id)));
		}
		//=====================================

		public void MakeTutorialDataInfo()
		{
			// Common data goes first, so the shared battle assets lead the list and any later
			// duplicates are dropped.
			this.MakeCommonData();

			foreach (int unitID in this.tutorialUnitList)
			{
				// checkArena is false for both calls, so only story finish movies and normal skill
				// tables are used for tutorial units.
				this.MakeUnitInfo(unitID, false);
				this.MakeUnitTexInfo(unitID, false);
			}

			this.MakeCaptainInfo(41300012, false); // 黒塗りエンディゴ
			this.MakeCaptainTexInfo(41300012);

			this.MakeStageInfo(new int[] { 3000, 3001, 3002, 3010 });

			// With a null wave list, this call adds only the story system directory.
			this.MakeStoryInfo(-1, null);

			this.MakeAdditionalMenuInfo();
		}

		//=====================================

		public override string ToString()
		{
			// Keeps ToString from throwing; the constructor always sets the list, so this case
			// does not occur.
			if (this.AllAssetInfo == null)
			{
				return string.Empty;
			}

			// The output is the header line followed by one line per entry, in the order the
			// entries were added.
			StringBuilder sb = new StringBuilder("[AssetInfoMaker]");
			sb.AppendLine();

			foreach (var info in this.AllAssetInfo)
			{
				sb.AppendLine(info.ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Every add scans the whole list, so cost grows with list size. An entry counts as a
		/// duplicate only when AssetType, DataName and StartMatch all match, so the same name with
		/// a different StartMatch is kept as a separate entry.
		/// </summary>
		private void addAssetInfo(AssetInfo assetInfo)
		{
			foreach (AssetInfo info in this.AllAssetInfo)
			{
				if (info.AssetType == assetInfo.AssetType
					&& info.DataName == assetInfo.DataName
					&& info.StartMatch == assetInfo.StartMatch)
				{
					return;
				}
			}

			// New entries go to the end, so the list keeps first-request order.
			this.AllAssetInfo.Add(assetInfo);
		}
	}
}
