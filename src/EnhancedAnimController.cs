/*
 * Plays the staged animation that follows a unit enhancement. First the material balls and lights
 * play, then a result burst, then an exp bar that fills across any level-ups, and finally a touch
 * prompt that closes the panel and calls onFinished. CreateAnimPanel makes or reuses the singleton
 * panel and passes the data to SetParam. SetParam builds one ball per material and starts the
 * sequence only once the model's render texture is ready. Each stage hands over by assigning the
 * next stage to proc.Func, and Update calls proc.Execute every frame; WaitStart puts an animWait
 * pause between stages. Cross-omega runs skip the exp bar, and runs with no exp gain skip both the
 * result and the exp stages.
 */
using Heaven;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnhancedAnimController : SingletonBase<EnhancedAnimController>
{
    /// <summary>
    /// Pause in seconds that WaitStart uses between stages, measured by summing Time.deltaTime; at
    /// 0.5 and 60 fps that is about 30 frames.
    /// </summary>
    public float animWait = 0.5f;
    public Action onFinished;
    private const string EnhancedAnimPanelPath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynAnimation/Prefab/panel_cardcomposi.prefab";
    private const string Group = "enhanced_anim";
    private const string MaterialGroup = "enhanced_material_group";
    /// <summary>
    /// Share of the bar added each frame during the exp stage; at 0.03, filling from 0 to 1 takes
    /// 34 frames.
    /// </summary>
    private const float AnimSpeed = 0.03f;
    [SerializeField]
    private GameObject materialBallPrefab;
    [SerializeField]
    private Transform materialBallParent;
    [SerializeField]
    private UITexture robotTex;
    [SerializeField]
    private Animation[] lightAnimList;
    [SerializeField]
    private Animation[] resultAnimList;
    [SerializeField]
    private Animation touchAnim;
    [SerializeField]
    private Animation rankUpAnim;
    [SerializeField]
    private UIProgressBar expBar;
    [SerializeField]
    private UIEventListener touchEnd;
    public UIEventListener skipBtn;
    private AnimationController secondAnim;
    private int unitBaseId;
    private int result;
    /// <summary>
    /// Total exp before and after enhancing; GetLv turns each total into a level, and their
    /// difference decides whether the result and exp stages run.
    /// </summary>
    private EnhancedAnimController.GrowthValue exp;
    private float animWaitCounter;
    private bool crossomegaAnim;
    /// <summary>
    /// Maps a material rarity to its ball sprite; a rarity missing from this map leaves the
    /// prefab's own sprite in place.
    /// </summary>
    private Dictionary<int, string> ballSpriteDir = new Dictionary<int, string>()
    {
      {
        1,
        "tex_cardcomposi_light_ball_c"
      },
      {
        2,
        "tex_cardcomposi_light_ball_uc"
      },
      {
        3,
        "tex_cardcomposi_light_ball_r"
      },
      {
        4,
        "tex_cardcomposi_light_ball_sr"
      },
      {
        5,
        "tex_cardcomposi_light_ball_ssr"
      },
      {
        6,
        "tex_cardcomposi_light_ball_ssr"
      },
      {
        7,
        "tex_cardcomposi_light_ball_r"
      },
      {
        8,
        "tex_cardcomposi_light_ball_r"
      },
      {
        9,
        "tex_cardcomposi_light_ball_sr"
      },
      {
        10,
        "tex_cardcomposi_light_ball_sr"
      }
    };
    /// <summary>
    /// Maps the result code to a ResultType whose int value also indexes resultAnimList, so that
    /// array must hold the success, big-success and super-success animations at 0, 1 and 2; an
    /// unmapped code plays no result animation.
    /// </summary>
    public Dictionary<int, EnhancedAnimController.ResultType> ResultTypeDir = new Dictionary<int, EnhancedAnimController.ResultType>()
    {
      {
        0,
        EnhancedAnimController.ResultType.SUCCESS
      },
      {
        1,
        EnhancedAnimController.ResultType.BIG_SUCCESS
      },
      {
        2,
        EnhancedAnimController.ResultType.SUP_SUCCESS
      }
    };
    private List<AnimationController> firstAnimList = new List<AnimationController>();
    /// <summary>
    /// Holds the current stage in Func; every stage method moves on by assigning its successor
    /// here, and setting null ends the sequence.
    /// </summary>
    private Procedure proc = new Procedure();

    protected override void OnSingletonAwake()
    {
      // Kept hidden until the model base callback in SetParam gives it a render texture.
      this.robotTex.gameObject.SetActive(false);
    }

    protected override void OnSingletonDestroy()
    {
      // Removes the material balls made in SetParam, and the model base, along with the panel.
      UIManager.ClearGroup("enhanced_material_group");
      if (SingletonBase<EnhancedModelController>.Instance != null)
        SingletonBase<EnhancedModelController>.Instance.DestoryModelBase();
    }

    private void Update()
    {
      if (this.proc == null)
        return;
      this.proc.Execute();
    }

    public static EnhancedAnimController CreateAnimPanel(int unitBaseID, int[] matRarityList, int result, EnhancedAnimController.GrowthValue exp, bool crossomega, Action onFinished)
    {
      // The GetComponent result is thrown away; the next line reads Instance, so it must already
      // be set once InstantiatePanel returns.
      if (SingletonBase<EnhancedAnimController>.Instance == null)
        UIManager.InstantiatePanel(EnhancedAnimController.EnhancedAnimPanelPath, "enhanced_anim").GetComponent<EnhancedAnimController>();
      SingletonBase<EnhancedAnimController>.Instance.SetParam(unitBaseID, matRarityList, result, exp, crossomega, onFinished);
      return SingletonBase<EnhancedAnimController>.Instance;
    }

    private void SetParam(int unit_bid, int[] materialRarityList, int result, EnhancedAnimController.GrowthValue exp, bool crossomega, Action onFinished)
    {
      this.unitBaseId = unit_bid;
      this.result = result;
      this.exp = exp;
      this.onFinished = onFinished;
      this.crossomegaAnim = crossomega;
      // The first stage waits on everything in this list: one controller per ball, then the light
      // animations added below.
      this.firstAnimList.Clear();
      for (int index = 0; index < materialRarityList.Length; ++index)
      {
        GameObject animPanel = UIManager.InstantiateObj(this.materialBallPrefab, this.materialBallParent, "enhanced_material_group", PanelType.Main);
        if (animPanel != null)
        {
          // The clone suffix is stripped and a two-digit index appended, giving names such as
          // "ball_00" and "ball_01" for a prefab named "ball".
          string objName = animPanel.name.Replace("(Clone)", string.Empty) + string.Format("_{0:D2}", index);
          animPanel.name = objName;
          // Spreads the balls evenly around the parent using integer degrees: 4 materials give 0,
          // 90, 180 and 270, while 7 give steps of 51, reaching 306. An empty array skips the
          // loop, so there is no division by zero.
          animPanel.transform.localEulerAngles = Vector3.forward * (float) (360 / materialRarityList.Length * index);
          UISprite componentInChildren = animPanel.GetComponentInChildren<UISprite>();
          if (componentInChildren != null)
          {
            string ballSprite;
            if (this.ballSpriteDir.TryGetValue(materialRarityList[index], out ballSprite))
              componentInChildren.spriteName = ballSprite;
          }
          AnimationController component = animPanel.AddComponent<AnimationController>();
          if (component != null)
            this.firstAnimList.Add(component);
        }
      }
      // Skipping closes at once: it stops the sound, destroys the panel and calls the onFinished
      // passed to this method.
      this.skipBtn.onClick = (self =>
      {
        SeManager.StopSE(SECommonDef.COMPOSITION_DIRECTION);
        UnityEngine.Object.Destroy(this.gameObject);
        if (onFinished == null)
          return;
        onFinished();
      });
      foreach (Animation lightAnim in this.lightAnimList)
        this.firstAnimList.Add(GameObjectExtensions.AddComponentOnce<AnimationController>(lightAnim.gameObject));
      // The sequence starts only inside this callback, after robotTex has a render texture sized
      // to its own width and height.
      EnhancedModelController.CreateModelBase(unit_bid, () =>
      {
        this.robotTex.mainTexture = SingletonBase<EnhancedModelController>.Instance.GetRenderTexture(this.robotTex.width, this.robotTex.height);
        this.robotTex.gameObject.SetActive(true);
        this.StartAnim();
      });
      ToolLog.SetLogAction(LogActionDef.SYNTHESIZATION_EFFECT_START);
    }

    private void StartAnim()
    {
      this.proc.Func = new Action(this.FirstAnimStart);
    }

    private void FirstAnimStart()
    {
      // Starts every first-stage animation and the sound once, then switches to waiting, so this
      // runs for a single frame.
      foreach (AnimationController firstAnim in this.firstAnimList)
        firstAnim.PlayAnim(0, -1f, null, null, true, 1f);
      SeManager.PlaySE(SECommonDef.COMPOSITION_DIRECTION);
      this.proc.Func = new Action(this.WaitFirstAnim);
    }

    private void WaitFirstAnim()
    {
      // Returns every frame while any first-stage animation is still playing. Once all have
      // stopped, cross-omega goes straight to the result. Otherwise a gain of zero or less goes,
      // after a pause, to the touch prompt; for example before 100 and after 100 gives Max(0, 0) =
      // 0.
      foreach (AnimationController firstAnim in this.firstAnimList)
      {
        if (firstAnim.IsPlaying)
          return;
      }
      if (this.crossomegaAnim)
        this.proc.Func = new Action(this.SecondAnimStart);
      else if (Mathf.Max(0, this.exp.after - this.exp.before) == 0)
        this.WaitStart(new Action(this.EndAnimStart));
      else
        this.proc.Func = new Action(this.SecondAnimStart);
    }

    private void SecondAnimStart()
    {
      // If the result code is not mapped, key stays NONE, nothing is shown, and secondAnim keeps
      // any earlier value.
      EnhancedAnimController.ResultType key = EnhancedAnimController.ResultType.NONE;
      if (this.ResultTypeDir.TryGetValue(this.result, out key))
      {
        // The ResultType's int value picks the animation, for example BIG_SUCCESS uses
        // resultAnimList[1].
        GameObject gameObject = this.resultAnimList[(int) key].gameObject;
        gameObject.SetActive(true);
        switch (key)
        {
          case EnhancedAnimController.ResultType.SUCCESS:
            SeManager.PlaySE(SECommonDef.COMPOSITION_SUCCESS);
            break;
          case EnhancedAnimController.ResultType.BIG_SUCCESS:
            SeManager.PlaySE(SECommonDef.COMPOSITION_SUCCESS_GREATER);
            break;
          case EnhancedAnimController.ResultType.SUP_SUCCESS:
            SeManager.PlaySE(SECommonDef.COMPOSITION_SUCCESS_GREATEST);
            break;
        }
        this.secondAnim = GameObjectExtensions.AddComponentOnce<AnimationController>(gameObject);
        this.secondAnim.PlayAnim(0, 0.0f, null, null, true, 1f);
      }
      this.proc.Func = new Action(this.WaifSecoundAnim);
    }

    /// <summary>
    /// Returns every frame while the result animation plays; cross-omega then ends without the exp
    /// bar.
    /// </summary>
    private void WaifSecoundAnim()
    {
      if (this.secondAnim.IsPlaying)
        return;
      if (this.crossomegaAnim)
        this.proc.Func = new Action(this.EndAnimStart);
      else
        this.proc.Func = new Action(this.ThirdAnimStart);
    }

    private void ThirdAnimStart()
    {
      this.expBar.gameObject.SetActive(true);
      // exp_type picks which exp table the level lookups use.
      int exp_type = DataContext.GetUnitBaseData(this.unitBaseId, false).exp_type;
      int beforeLv = this.GetLv(this.exp.before);
      int beforeNeedExp = this.GetNeedExp(exp_type, beforeLv, beforeLv + 1);
      int beforeLvExp = this.GetExp(this.exp.before, beforeLv, exp_type);
      // Integer arithmetic truncates the fraction to steps of 0.001; for example 250 exp into a
      // 400 exp level gives 250 * 1000 / 400 = 625, then 0.625.
      float before_bar = beforeLvExp * 1000 / beforeNeedExp * 0.001f;
      this.expBar.value = before_bar;
      int afterLv = this.GetLv(this.exp.after);
      int afterNeedExp = this.GetNeedExp(exp_type, afterLv, afterLv + 1);
      int afterLvExp = this.GetExp(this.exp.after, afterLv, exp_type);
      // The last row has no next level (need 0), so the bar ends empty there, as the view shows max level.
      float after_bar = afterNeedExp > 0 ? afterLvExp * 1000 / afterNeedExp * 0.001f : 0f;
      // Number of level-ups the bar must show; it drops by one each time the bar fills.
      int diff_lv = afterLv - beforeLv;
      AnimationController rankUpAnimCtrl = GameObjectExtensions.AddComponentOnce<AnimationController>(this.rankUpAnim.gameObject);
      // After the pause this lambda becomes Func and runs every frame, raising the captured
      // before_bar until no level-ups remain and it reaches after_bar, then snapping to after_bar.
      // For example, from 0.5 to 0.2 with one level-up, the bar passes 1 after 17 frames, resets
      // to 0 with the rank-up effect, climbs to 0.21, and ends at 0.2.
      this.WaitStart(() =>
      {
        // Also ends right away when there is no level-up and the bar would otherwise move
        // backwards.
        if (diff_lv == 0 && before_bar >= after_bar)
        {
          this.expBar.value = before_bar = after_bar;
          this.WaitStart(new Action(this.EndAnimStart));
          return;
        }
        if (before_bar >= 1f)
        {
          SeManager.PlaySE(SECommonDef.UNIT_LEVEL_UP);
          this.rankUpAnim.gameObject.SetActive(true);
          // The lambda passed here hides the rank-up effect again, so it can show once per level.
          rankUpAnimCtrl.PlayAnim(0, 0.0f, null, self => this.rankUpAnim.gameObject.SetActive(false), true, 1f);
          before_bar = 0.0f;
          diff_lv = Mathf.Max(0, diff_lv - 1);
        }
        before_bar += EnhancedAnimController.AnimSpeed;
        this.expBar.value = before_bar;
      });
    }

    /// <summary>
    /// Exp needed to go from one level to the next, as the difference of the table's cumulative
    /// exp; for example 400 at level 5 and 600 at level 6 give 200.
    /// </summary>
    private int GetNeedExp(int expType, int before_lv, int after_lv)
    {
      SSvCardExp cardExp1 = DataContext.GetPilotCaptainExpTable(expType, before_lv, false);
      SSvCardExp cardExp2 = DataContext.GetPilotCaptainExpTable(expType, after_lv, false);
      return cardExp2.exp - cardExp1.exp;
    }

    /// <summary>
    /// The unit's exp_type picks the table: 0 uses little, 1 uses normal, any other value uses
    /// many. For example, with rows of level 1 at 0, level 2 at 100 and level 3 at 250, an exp of
    /// 120 first meets level 3 and returns 2.
    /// </summary>
    public int GetLv(int exp)
    {
      int lastLv = 1;
      switch (DataContext.GetUnitBaseData(this.unitBaseId, false).exp_type)
      {
        case 0:
          // Returns the level before the first table row whose exp is above the given exp. If exp
          // reaches every row, it returns the last row's level.
          foreach (SSvCardExp ssvCardExp in DataContext.card_exp.little)
          {
            if (ssvCardExp.exp > exp)
              return ssvCardExp.lv - 1;
            lastLv = ssvCardExp.lv;
          }
          return lastLv;
        case 1:
          foreach (SSvCardExp ssvCardExp in DataContext.card_exp.normal)
          {
            if (ssvCardExp.exp > exp)
              return ssvCardExp.lv - 1;
            lastLv = ssvCardExp.lv;
          }
          return lastLv;
        default:
          foreach (SSvCardExp ssvCardExp in DataContext.card_exp.many)
          {
            if (ssvCardExp.exp > exp)
              return ssvCardExp.lv - 1;
            lastLv = ssvCardExp.lv;
          }
          return lastLv;
      }
    }

    /// <summary>
    /// Exp gained within the current level: the total minus the cumulative exp at that level's
    /// start, for example 120 - 100 = 20.
    /// </summary>
    private int GetExp(int exp, int lv, int expType)
    {
      return exp - DataContext.GetPilotCaptainExpTable(expType, lv, false).exp;
    }

    private void EndAnimStart()
    {
      // Shows the touch prompt and starts its animation; the close handler is attached only after
      // the next pause.
      this.touchAnim.gameObject.SetActive(true);
      GameObjectExtensions.AddComponentOnce<AnimationController>(this.touchAnim.gameObject).PlayAnim(0, 0.0f, null, null, true, 1f);
      this.animWaitCounter = 0.0f;
      this.WaitStart(new Action(this.TouchEventON));
    }

    private void TouchEventON()
    {
      // The handler is attached only here, so a tap on touchEnd during the earlier stages closes
      // nothing.
      this.touchEnd.onClick = (go =>
      {
        UnityEngine.Object.Destroy(this.gameObject);
        if (this.onFinished == null)
          return;
        this.onFinished();
      });
      // A null Func stops the per-frame stages; from here on, only the tap drives the panel.
      this.proc.Func = null;
    }

    private void WaitStart(Action nextAnim)
    {
      // The counter is reset on each call, so every wait lasts a full animWait.
      this.animWaitCounter = 0.0f;
      // Until animWait seconds pass, this lambda only adds up deltaTime; it then installs
      // nextAnim, which first runs on the following frame.
      this.proc.Func = () =>
      {
        if ((this.animWaitCounter += Time.deltaTime) < this.animWait)
          return;
        this.proc.Func = nextAnim;
      };
    }

    public enum ResultType
    {
      /// <summary>
      /// Used only as the starting value when a result code has no mapping; the other values double
      /// as indexes into resultAnimList.
      /// </summary>
      NONE = -1,
      SUCCESS = 0,
      BIG_SUCCESS = 1,
      SUP_SUCCESS = 2,
    }

    /// <summary>
    /// A pair of total exp values, before and after enhancing; they are not levels.
    /// </summary>
    public class GrowthValue
    {
      public int before;
      public int after;

      public GrowthValue(int before, int after)
      {
        this.before = before;
        this.after = after;
      }
    }
}
