/*
 * Fills the skill cut-in's pilot image, pilot name, skill name and skill text, tints the skill
 * name by JOB_TYPE, and starts playback through the inherited PlayInternal. InitLive2D can first
 * instantiate a Live2D view and store it in the inherited live2dCutin field. When that view
 * exposes a texture, Play shows it instead of the pilot texture, and the base class destroys the
 * view when playback ends. ChangeColorSprite separately swaps background and cover sprites for a
 * job type using the CutinColorSprDir table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle.UI
{
    /// <summary>
	/// スキルのカットイン演出パネル.
	/// </summary>
    public class PanelCutinSkill : PanelCtuinBase
    {
        #region UnityObject

        /// <summary>試作兵カットインのテクスチャー.</summary>
        [SerializeField]
        private UITexture pilotTexture;

        /// <summary>試作兵の名前ラベル.</summary>
        [SerializeField]
        private UILabel pilotNameLabel;

        /// <summary>スキルの名前ラベル.</summary>
        [SerializeField]
        private UILabel skillNameLabel;

        /// <summary>スキルの説明ラベル.</summary>
        [SerializeField]
        private UILabel skillTextLabel;

        /// <summary>
        /// ChangeColorSprite fills these in order from a CutinColorSprDir row, so the array needs
        /// at least four entries.
        /// </summary>
        [SerializeField]
        private UISprite[] cutinColorSprites;

        /// <summary>
        /// Each row holds four sprite names in cutinColorSprites order: the first two are the same
        /// background name and the last two the same cover name. ALL_FIGHTER and ALL_SHOOTER share
        /// identical rows.
        /// </summary>
        private readonly Dictionary<JOB_TYPE, string[]> CutinColorSprDir = 
            new Dictionary<JOB_TYPE, string[]>
        {
            { JOB_TYPE.FIGHTER, new [] 
                { "panel_cutin_mind_background_r","panel_cutin_mind_background_r" , "panel_cutin_mind_cover01_r", "panel_cutin_mind_cover01_r" } },
            { JOB_TYPE.SHOOTER, new [] 
                { "panel_cutin_mind_background_y","panel_cutin_mind_background_y" , "panel_cutin_mind_cover01_y", "panel_cutin_mind_cover01_y" } },
            { JOB_TYPE.TANK, new [] 
                { "panel_cutin_mind_background_b","panel_cutin_mind_background_b" , "panel_cutin_mind_cover01_b", "panel_cutin_mind_cover01_b" } },
            { JOB_TYPE.BRAVE, new [] 
                { "panel_cutin_mind_background_p","panel_cutin_mind_background_p" , "panel_cutin_mind_cover01_p", "panel_cutin_mind_cover01_p" } },
            { JOB_TYPE.CANNON, new [] 
                { "panel_cutin_mind_background_w","panel_cutin_mind_background_w" , "panel_cutin_mind_cover01_w", "panel_cutin_mind_cover01_w" } },
            { JOB_TYPE.ALL_FIGHTER, new [] 
                { "panel_cutin_mind_background_bk","panel_cutin_mind_background_bk" , "panel_cutin_mind_cover01_bk", "panel_cutin_mind_cover01_bk" } },
            { JOB_TYPE.ALL_SHOOTER, new [] 
                { "panel_cutin_mind_background_bk","panel_cutin_mind_background_bk" , "panel_cutin_mind_cover01_bk", "panel_cutin_mind_cover01_bk" } }
        };

        #endregion

        /// <summary>
		/// カットインを再生する.
		/// </summary>
        /// <param name="pilotTexture">パイロットテクスチャー.</param>
        /// <param name="pilotName">名前ラベル.</param>
        /// <param name="skillName">スキル名ラベル.</param>
        /// <param name="onPlayEnd">再生し終わった時のデリゲート.</param>
        public void Play(Texture2D pilotTexture, string pilotName, string skillName, string skillText, JOB_TYPE jobType, PlayEndCallback onPlayEnd = null)
        {
            if (this.pilotTexture != null)
            {
                this.pilotTexture.mainTexture = pilotTexture;
                // A Live2D view set up by InitLive2D before this call overrides the pilot texture.
                // The base class destroys that view at the end of playback, so InitLive2D must run
                // again before each Play that should use it.
                if(live2dCutin != null && live2dCutin.Live2DTexture != null)
                {
                    this.pilotTexture.mainTexture = live2dCutin.Live2DTexture;
                }
                this.pilotTexture.MakePixelPerfect();
            }
            if(pilotNameLabel != null)
            {
                pilotNameLabel.text = pilotName;
            }
            if(skillNameLabel != null)
            {
                // Job types without a case leave the label color as an earlier playback set it.
                switch(jobType)
                {
                    case JOB_TYPE.FIGHTER:      skillNameLabel.color = Color.red;   break;
                    case JOB_TYPE.SHOOTER:      skillNameLabel.color = Color.yellow;break;
                    case JOB_TYPE.TANK:         skillNameLabel.color = Color.blue;  break;
                    case JOB_TYPE.CANNON:       skillNameLabel.color = Color.white; break;
                    // RGBA (1, 0, 1, 1), full red and blue with no green.
                    case JOB_TYPE.BRAVE:        skillNameLabel.color = new Color(1.0f, 0.0f, 1.0f, 1.0f); break;
                    case JOB_TYPE.ALL_FIGHTER:  skillNameLabel.color = Color.black; break;
                    case JOB_TYPE.ALL_SHOOTER:  skillNameLabel.color = Color.black; break;
                } 
                skillNameLabel.text = skillName;
            }
            if(skillTextLabel != null)
            {
                skillTextLabel.text = skillText;
            }

            PlayInternal(onPlayEnd);
        }

        public void ChangeColorSprite(JOB_TYPE jobType)
        {
            if(cutinColorSprites == null) return;
            int i= 0;
            // jobType must be a key of CutinColorSprDir, or the indexer throws
            // KeyNotFoundException. Example: TANK writes its four names into cutinColorSprites[0]
            // through [3].
            foreach (var colorSprName in CutinColorSprDir[jobType])
            {
                cutinColorSprites[i].spriteName = colorSprName;
                ++i;
            }
        }

        public void InitLive2D(TextAsset modelFile, Texture2D[] textureFiles, TextAsset motionFile)
        {
            // A fresh instance is created on each call. If the load returns null, live2dCutin is
            // left as it was; if the instance has no CutinLive2DView, live2dCutin becomes null and
            // Play falls back to the pilot texture.
            var result = ResourceLoader.Load("Assets/Design/Live2D/Prefabs/live2d_cutin_skill.prefab");
            if (result != null)
            {
                var o = Instantiate(result) as GameObject;

                live2dCutin = (o != null) ? o.GetComponent<CutinLive2DView>() : null;
                if (live2dCutin != null)
                {
                    // The view is initialized with the model, textures and motion before it is
                    // registered with the base class.
                    live2dCutin.Init(modelFile, textureFiles, motionFile);

                    setLive2DObject(live2dCutin);
                }
            }
        }

        /// <summary>
		/// このコンポーネントが有効になった瞬間に呼び出されます。
		/// </summary>
        protected override void Start()
        {
            base.Start();
        }
    }
}
