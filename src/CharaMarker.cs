/*
 * Draws and times the ground overlays that show a battle character's selection marker and the
 * areas its skill, mind skill and job attack reach. Three state properties drive most of this:
 * assigning to RangeStage, MindRangeState or JobRangeState destroys or builds one overlay object
 * (skillObj, mindObj or jobRangObj) and then records the new state. Shapes come from two builders:
 * CircleMaker instantiates a circle prefab, while SkillLine and SkillRange feed CreateRange, which
 * adds a CreateSkillRange mesh that either scrolls its UVs or blinks, depending on the material
 * path it is given. Timed effects are stored as delegates (marker blink, job-range timeout,
 * selected-character timeout) that Update runs each frame until they are cleared. Awake must run
 * first, because it fills in the marker, material, base scale and color that later methods read.
 */
using UnityEngine;

public class CharaMarker : CharaMarkerSimple
{
    /// <summary>
    /// States for the skill-range overlay. SkillOn draws the range unparented for non-ship
    /// characters. Warning draws it parented, with the blinking warning material. SelectCharaON
    /// shows it only for jobRangeOffTime seconds.
    /// </summary>
    public enum DispRangeState
    {
        On,
        Off,
        Reset,

        SkillOn,
        SkillOff,
        SelectCharaON,
        Warning,
    }
    public enum DispJobRangeState
    {
        On,
        Off,
    }
    public enum DispMindRangeState
    {
        On,
        Off,
    }

    public enum PVPHitAtkHint
    {
        ON,
        OFF
    }
    /// <summary>
    /// Write-only toggle for the hint object built in Awake. Outside PvP that object is never
    /// created, so both values are ignored.
    /// </summary>
    public PVPHitAtkHint PVPHitAtkHintState {
        set {
            if(_pvpHitAtkHitObj == null) {
                return;
            }
            switch(value) {
                case PVPHitAtkHint.ON:
                    _pvpHitAtkHitObj.SetActive(true);
                    break;
                case PVPHitAtkHint.OFF:
                    _pvpHitAtkHitObj.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Turning On draws the job range and starts a per-frame timer. Once more than jobRangeOffTime
    /// (0.6 s) has accumulated, or the character dies or goes inactive, the timer sets the state
    /// back to Off, which destroys the drawing.
    /// </summary>
    public DispJobRangeState JobRangeState
    {
        set
        {
            switch (value)
            {
                case DispJobRangeState.On:
                    // Captured by the lambda below, so each On assignment gets its own fresh
                    // counter.
                    float timeCounter = 0;
                    DispJobRange();
                    // Assigned after DispJobRange because DispJobRange begins with
                    // NonDispJobRange, which clears jobAnimAction. Assigning first would drop the
                    // timer.
                    jobAnimAction = () =>
                    {
                        if ((timeCounter += Time.deltaTime) > jobRangeOffTime || !_myBehavior.IsAlive() || !_myBehavior._charaParamInfo.isActive)
                        {
                            timeCounter = 0;
                            jobAnimAction = null;
                            // Re-enters this setter: the Off branch destroys jobRangObj and stores
                            // Off.
                            JobRangeState = DispJobRangeState.Off;
                        }
                    };
                    break;

                case DispJobRangeState.Off:
                    NonDispJobRange();
                    break;
            }

            normalRangeState = value;
        }
        get
        {
            return normalRangeState;
        }
    }
    public DispRangeState RangeStage
    {
        set
        {
            // Every branch runs before rangeState is updated at the end, so reads of RangeStage
            // inside the switch see the previous state.
            switch (value)
            {
                case DispRangeState.On:

                    // While a confirmed skill range (SkillOn) is showing, On is ignored and the
                    // state stays SkillOn.
                    if (rangeState == DispRangeState.SkillOn)
                    {
                        return;
                    }

                    // Ends a timed SelectCharaON display early. The timer is dropped, and the
                    // nested SkillOff assignment destroys the mark before the full range is
                    // redrawn below.
                    if (RangeStage == DispRangeState.SelectCharaON)
                    {
                        //後追い進行タイマー停止、消す
                        skillRangeTimerAction = null;
                        RangeStage = DispRangeState.SkillOff;
                    }

                    // Passes a dark grey base and a lighter grey target to GroundManager in
                    // SkillDisp mode, the same pair that MindRangeState.On uses.
                    Color baseColor = new Color(0.1f, 0.1f, 0.1f, 1);
                    Color targetColor = new Color(0.4f, 0.4f, 0.4f, 1);

                    GroundManager.Get().SetColorMode(GroundManager.eBgColorMode.SkillDisp, baseColor, targetColor, 0.0f, Battle.CharaManager.Current);
                    if(DragMarker.Instance != null) {
                        DragMarker.Instance.SkillRangeCheck();
                    }
                    // Parented to the character, so the range follows it while the state is On.
                    DispSkillRange(true);
                    break;

                case DispRangeState.Off:
                    GroundManager.Get().ResetBGColor(false);
                    NonDispRangeMark();
                    break;

                case DispRangeState.Reset:
                    NonDispRangeMark();
                    // Redraws from scratch through the On branch. When the nested call returns,
                    // the assignment after the switch overwrites its value, leaving rangeState as
                    // Reset rather than On.
                    RangeStage = DispRangeState.On;
                    break;

                case DispRangeState.SkillOn:
                    NonDispRangeMark();
                    //後追い進行タイマー停止、消す
                    if (RangeStage == DispRangeState.SelectCharaON)
                    {
                        skillRangeTimerAction = null;
                    }

                    if (DragMarker.Instance != null)
                    {
                        DragMarker.Instance.SkillRangeCheck();
                    }

                    // Ships get a fixed rectangle from DispShipSkillRange, and everything else
                    // uses the skill's own shape. The non-ship drawing is left unparented, so it
                    // stays where the character stood when it was drawn.
                    if (_myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP)
                    {
                        DispShipSkillRange(false);
                    }
                    else
                    {
                        DispSkillRange(false);
                    }

                    break;

                case DispRangeState.SkillOff:
                    NonDispRangeMark();
                    break;

                // Shows the range parented to the character and starts a timer in
                // skillRangeTimerAction. After jobRangeOffTime seconds, or on death or
                // deactivation, the timer falls back to SkillOff, which destroys the mark.
                case DispRangeState.SelectCharaON:

                    DispSkillRange(true);

                    float timeCounter = 0;

                    skillRangeTimerAction = () =>
                    {
                        if ((timeCounter += Time.deltaTime) > jobRangeOffTime || !_myBehavior.IsAlive() || !_myBehavior._charaParamInfo.isActive)
                        {
                            timeCounter = 0;
                            skillRangeTimerAction = null;
                            RangeStage = DispRangeState.SkillOff;
                        }
                    };
                    break;

                // Same as SkillOn, but parented to the character and drawn with the blinking
                // warning material and the warning circle prefab.
                case DispRangeState.Warning:
                    NonDispRangeMark();
                    if (DragMarker.Instance != null)
                    {
                        DragMarker.Instance.SkillRangeCheck();
                    }
                    if (_myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP)
                    {
                        DispShipSkillRange(true, true);
                    }
                    else
                    {
                        DispSkillRange(true, true);
                    }
                    break;
            }

            rangeState = value;
        }

        get
        {
            return rangeState;
        }
    }
    const float _blinkTime = 0.5f;
    /// <summary>
    /// Length of SetBlink's opening scale phase, which runs while its counter falls from 0.7 to
    /// 0.5.
    /// </summary>
    const float _scaleTime = 0.2f;

    public DispMindRangeState MindRangeState
    {
        set
        {
            // On draws the mind-skill area parented to the character, tints the ground like
            // RangeStage.On and asks DragMarker to recheck. Off restores the ground color and
            // destroys mindObj.
            switch (value)
            {
                case DispMindRangeState.On:
                    DispMindRange(true);

                    Color baseColor = new Color(0.1f, 0.1f, 0.1f, 1);
                    Color targetColor = new Color(0.4f, 0.4f, 0.4f, 1);

                    GroundManager.Get().SetColorMode(GroundManager.eBgColorMode.SkillDisp, baseColor, targetColor, 0.0f, Battle.CharaManager.Current);

                    if (DragMarker.Instance != null)
                    {
                        DragMarker.Instance.MindskillRangeCheck();
                    }

                    break;

                case DispMindRangeState.Off:
                    GroundManager.Get().ResetBGColor(false);

                    NonDispMindRange();
                    break;
            }

            mindRangeState = value;
        }

        get
        {
            return mindRangeState;
        }
    }

    /// <summary>
    /// Update runs markerAnimAciton, jobAnimAction and skillRangeTimerAction each frame while they
    /// are non-null. skillRangeAction runs only when DispSkillRange_Update is called.
    /// </summary>
    public System.Action markerAnimAciton;
    public System.Action jobAnimAction;
    public System.Action skillRangeAction;
    public System.Action skillRangeTimerAction;

    public enum SkillType
    {
        Finisher,
        Mind,
        Job,
    }

    /// <summary>
    /// Offsets added to skill ranges after they are placed; fineAllTuning_x replaces fineTuning_x
    /// for skill id 20. size is the width, before the 1.503f factor, of the whole-field rectangles
    /// drawn for mind ids 3 and 5 and skill id 20.
    /// </summary>
    const float fineTuning_x = 0.07f;
    const float fineAllTuning_x = 1.06f;
    const float fineTuning_z = 0.04f;
    const float size = 50;

    /// <summary>
    /// Seconds that the job range and the SelectCharaON range stay visible.
    /// </summary>
    const float jobRangeOffTime = 0.6f;

    const string skillObjName = "skill_range";
    const string jobObjName = "skill_range";
    const string mindObjName = "mind_range";
    /// <summary>
    /// CreateRange compares the material path against these two strings to choose UV scrolling or
    /// blinking. Any other path gets no mesh.
    /// </summary>
    const string rangeMeshName = "Assets/Resources/Effects/Battle/Marker/Materials/grid_diamond-grid_diamond1.mat";
    const string warningRangeMeshName = "Assets/Resources/Effects/Battle/Marker/Materials/stg_boss_scope_r_01.mat";
    const string circleMakerName = "Assets/Resources/Effects/Battle/Marker/Prefabs/grid_circle.prefab";
    const string warningCircleMakerName = "Assets/Resources/Effects/Battle/Marker/Prefabs/boss_grid_circle_r.prefab";

    //敵の場合、プレイヤーからどれだけ離れたところに配置するか
    const int ENEMY_AREA = 3;
    const int PLAYER_AREA = 3;

    //プレイヤーから見た座標
    const int RANGE_FRONT = -1;		//前
    const int RANGE_BACK = 1;		//後ろ
    const int RANGE_TOP = 1;		//上
    const int RANGE_BOTTOM = -1;	//下

    /// <summary>
    /// Backing fields of the three state properties; each setter writes its field last.
    /// </summary>
    private DispRangeState rangeState = DispRangeState.Off;
    private DispJobRangeState normalRangeState = DispJobRangeState.Off;
    private DispMindRangeState mindRangeState = DispMindRangeState.Off;

    /// <summary>
    /// Color and scale captured in Awake and restored by SetBlink(false).
    /// </summary>
    Color _baseColor;
    Vector3 _baseScale;
    /// <summary>
    /// Current overlay objects; the matching NonDisp method destroys each one.
    /// </summary>
    GameObject jobRangObj;
    GameObject skillObj;
    GameObject mindObj;

    /// <summary>
    /// Seconds left in SetBlink's animation, counting down from 0.7.
    /// </summary>
    float _blinkCounter = 0;

    protected override void Awake()
    {
        _myBehavior = GetComponent<CharaBehavior>();

        _markerObject = Maker;
        // Big-boss and PvP characters keep the selection marker hidden.
        if (_myBehavior._battleParamInfo.IsBigBossType || BattleDataManager.battle.rule.isPVP) {
            _markerObject.SetActive(false);
        }

        _markerTransform = _markerObject.transform;
		_markerTransform.parent = _myBehavior._transform;
		_markerTransform.localPosition = Vector3.zero;
		_baseScale = _markerTransform.localScale;

		// Color order: a player character gets PlayerColor first, then any PvP opponent gets
		// EnemyColor, then seiryoku decides (0 is enemy, 1 is third). Any other seiryoku leaves
		// _baseColor at its default value.
		if (_myBehavior._charaParamInfo.IsPlayerChara)
		{
			_baseColor = CharaMarkerSimple.PlayerColor;
		}
        else if(BattleDataManager.battle.rule.isPVP) {
            _baseColor = CharaMarkerSimple.EnemyColor;
        }
        else if (_myBehavior._enemyInfo.seiryoku == 0)
		{
			_baseColor = CharaMarkerSimple.EnemyColor;
		}
		else if (_myBehavior._enemyInfo.seiryoku == 1)
		{
			_baseColor = CharaMarkerSimple.ThirdColor;
		}

		// Renderer.material returns a per-renderer copy, so tinting it affects only this marker.
		_markerMaterial = _markerObject.GetComponent<Renderer>().material;
		_markerMaterial.color = _baseColor;

        // PvP builds a hint rectangle of color index 2 with one UV tile, parented to the character
        // and hidden until PVPHitAtkHintState turns it on. Other modes instead load the
        // current-character marker and keep it hidden.
        if (BattleDataManager.battle.rule.isPVP) {
            _pvpHitAtkHitObj = new GameObject("skill hint");
            float groundSizeX = 1.503f;
            float groundSizeY = 1.4266f;
            CreateRange(ref _pvpHitAtkHitObj, 2, groundSizeX, groundSizeY, Vector2.right, _myBehavior._transform, 70.0f, 1f, 1f, SkillType.Finisher, rangeMeshName);
            _pvpHitAtkHitObj.SetActive(false);
            // Zeroed after parenting, so the hint sits exactly on the character.
            _pvpHitAtkHitObj.transform.localPosition = Vector3.zero;
        }
        else
        {
            _currentObject = Instantiate(ResourceLoader.Load(currentMarkerName)) as GameObject;
            _currentObject.SetActive(false);
            _currentObject.transform.parent = _myBehavior._transform;
            _currentObject.ResetLocalTransform();
        }
    }

    protected override void Start()
    {
        base.Start();
        _blinkCounter = 0;
    }

    private void Update()
    {
        // A timer delegate that reaches its limit sets its own field to null, so from then on
        // Update simply skips it.
        if (markerAnimAciton != null)
        {
            markerAnimAciton();
        }
        if (jobAnimAction != null)
        {
            jobAnimAction();
        }
        if (skillRangeTimerAction != null)
        {
            skillRangeTimerAction();
        }
    }


    //	明滅
    public void SetBlink(bool flag)
    {
        if (flag)
        {
			// Worked through: from 0.7 to 0.5 the scale falls from 4x (v = 1) to 1x (v = 0). From
			// 0.5 to 0 the color follows sin(counter/0.5·π), peaking at full SelectedPlayerColor
			// at 0.25, where the scale is 1.2 × 0.9 = 1.08x.
			_blinkCounter = 0.7f;
			markerAnimAciton = () =>
			{
				if ((_blinkCounter -= Time.deltaTime) > 0)
				{
					if (_blinkCounter > 0.5f)
					{
						float v = (_blinkCounter - 0.5f) / _scaleTime;
						_markerTransform.localScale = _baseScale * (1 + v * 3);
					}
					else
					{
						// v is 0 at both ends of the pulse, so the material color, alpha included,
						// drops to zero there.
						float v = Mathf.Sin(_blinkCounter / 0.5f * Mathf.PI);
						_markerMaterial.color = SelectedPlayerColor * v;
						_markerTransform.localScale = _baseScale * 1.2f * (1 - v * 0.1f);
					}
				}
				else
				{
					// Restarting at 0.5 skips the 0.7–0.5 scale phase, so that phase runs once per
					// SetBlink(true) while the pulse repeats.
					_blinkCounter = 0.5f;
				}
			};
		}
        else
        {
            // Restores the captured color and scale, and stops the animation.
            _blinkCounter = 0;
            _markerMaterial.color = _baseColor;
            _markerTransform.localScale = _baseScale;
            markerAnimAciton = null;
        }
    }

    public void SetVisible(bool flag)
    {
        // Stops blinking first, so a marker shown again comes back at its base color and scale.
        SetBlink(false);
        _markerTransform.gameObject.SetActive(flag);
    }

    public void DispSkillRange_Update()
    {
        // Runs skillRangeAction on demand; DispSkillRange sets it to null every time it draws.
        if (skillRangeAction != null)
        {
            skillRangeAction();
        }
    }

    void DispJobRange()
    {
        // Melee jobs get a circle centered on the character, and ranged jobs get a line of
        // shootRange cells in the facing direction. Other job types draw nothing, so only the
        // destroy from NonDispJobRange takes effect.
        NonDispJobRange();

        switch (_myBehavior._battleParamInfo.jobType)
        {
            case JOB_TYPE.FIGHTER:
            case JOB_TYPE.TANK:
            case JOB_TYPE.BRAVE:
            case JOB_TYPE.ALL_FIGHTER:
                jobRangObj = CircleMaker(0, false);
                jobRangObj.transform.position = _myBehavior._transform.position;
                // Scale and position are set before parenting. Assigning Transform.parent keeps
                // the world transform, so the circle stays centered and then follows the
                // character.
                jobRangObj.transform.localScale = Vector3.one * Constants.NEAR_ATTACK_RATE * 2;
                jobRangObj.transform.parent = _myBehavior._transform;

                break;

            case JOB_TYPE.SHOOTER:
            case JOB_TYPE.CANNON:
            case JOB_TYPE.ALL_SHOOTER:
                jobRangObj = new GameObject(skillObjName);
                float shootRange = _myBehavior._battleParamInfo.shootRange;

                int charaDir = GetCharaDir(_myBehavior._moveInfo.directionType);

                // Example: shootRange 2 facing left gives a length of 3.006 and 2 UV tiles.
                // SkillLine centers the line at x − 2.2545, so it spans x − 3.7575 to x − 0.7515.
                SkillLine(ref jobRangObj, SkillType.Job, 0, _myBehavior._transform.position, 1.503f * shootRange, new Vector2(charaDir, 0), rangeMeshName, _myBehavior._transform);

                break;
        }
    }

    void NonDispJobRange()
    {
        // Also cancels the job timer, so turning the range off by either route stops the
        // countdown.
        if (jobAnimAction != null)
        {
            jobAnimAction = null;
        }

        Destroy(jobRangObj);
    }

    void DispMindRange(bool setInParent = true)
    {
        var battleParamInfo = _myBehavior._battleParamInfo;
        // The shape is chosen by mind id: 1 is a one-cell rectangle facing −x, 2 and 4 are a
        // circle offset along x, and 3 and 5 are a full-field rectangle. Other ids draw nothing,
        // and the full-field rectangle is never parented.
        switch (battleParamInfo.mind.id)
        {
            case 1:
                mindObj = new GameObject(mindObjName);
                SkillRange(ref mindObj, SkillType.Mind, _myBehavior._battleParamInfo.mind.color, transform.position, 1.503f, 1.4266f, new Vector2(RANGE_FRONT, 0), rangeMeshName,0,setInParent ? _myBehavior._transform:null);
                break;

            case 2:
            case 4:
                mindObj = CircleMaker(_myBehavior._battleParamInfo.mind.color, false);
                float length = battleParamInfo.mind.length;
                float radius = battleParamInfo.mind.range;
                // Example: length 2 with id 2 keeps charaDir at RANGE_FRONT (−1), so the circle
                // sits 3.006 left of the character. Id 4 uses the skill's facing instead.
                int charaDir = RANGE_FRONT;
                if (battleParamInfo.mind.id == 4)
                {
                    charaDir = GetCharaSkillDir();
                }
                Vector3 pos = _myBehavior._transform.position;
                pos.x += length * 1.503f * charaDir;
                mindObj.transform.position = pos;
                mindObj.transform.localScale = Vector3.one * radius * 2;
                if (setInParent)
                {
                    mindObj.transform.parent = _myBehavior._transform;
                }
                break;

            case 3:
            case 5:
                mindObj = new GameObject(mindObjName);
                float skillWidth = size;
                float skillHeight = GroundManager.groundDepth;
                float groundWidth = 1.503f * skillWidth;
                float groundHeight = 1.4266f * skillHeight;
                var groundPos = Vector3.zero;
                groundPos.x = 0;
                // x = 0 and z at half the ground depth (times 1.4266f) fix the rectangle's place
                // regardless of where the character stands.
                groundPos.z = 1.4266f * (GroundManager.groundDepth * 0.5f);

                SkillRange(ref mindObj, SkillType.Mind, battleParamInfo.mind.color, groundPos, groundWidth, groundHeight, new Vector2(RANGE_FRONT, 0), rangeMeshName);
                break;
        }
    }

    void NonDispMindRange()
    {
        Destroy(mindObj);
    }

    void DispShipSkillRange(bool setInParent = true, bool isWarning = false)
    {

        skillObj = new GameObject(skillObjName);

        // A fixed 20 by 4 rectangle, with color 3 for player ships and 0 otherwise.
        float width = 20;
        float height = 4;

        int charaDir = _myBehavior._charaParamInfo.IsPlayerChara ? 9 : -7;
        int colorType = _myBehavior._charaParamInfo.IsPlayerChara ? 3 : 0;

        // With dir.x = RANGE_FRONT (−1), SkillRange puts the center at x − length. A player ship
        // (charaDir 9) lands at x − 13.527, and any other ship (−7) at x + 10.521.
        float length = charaDir * 1.503f;
        // Size is 30.06 by 5.7064, which SkillRange turns back into 20 by 4 UV tiles.
        float groundWidth = 1.503f * width;
        float groundHeight = 1.4266f * height;

        if(isWarning) {
            SkillRange(ref skillObj, SkillType.Finisher, colorType, _myBehavior._transform.position, groundWidth, groundHeight, new Vector2(RANGE_FRONT, 0), warningRangeMeshName, length, _myBehavior._transform);
        }
        else {
            SkillRange(ref skillObj, SkillType.Finisher, colorType, _myBehavior._transform.position, groundWidth, groundHeight, new Vector2(RANGE_FRONT, 0), rangeMeshName, length, _myBehavior._transform);
        }

        if (skillObj != null)
        {
            skillObj.transform.position += Vector3.right * fineTuning_x + Vector3.forward * fineTuning_z;
        }
    }

    void DispSkillRange(bool setInParent = true, bool isWarning = false)
    {

        // Clears any pending DispSkillRange_Update work before drawing.
        skillRangeAction = null;
        var battleParamInfo = _myBehavior._battleParamInfo;


        // −1 when the skill's direction type is LEFT, otherwise 1; used as the x sign in every
        // branch below except id 20.
        int charaDir = GetCharaSkillDir();

        switch (battleParamInfo.skill.id)
        {
            case 1: //円形
            case 8: //ホーリーナイト
				if (isWarning)
				{
					skillObj = CircleMaker(_myBehavior._battleParamInfo.skill.color, true);
				}
				else
				{
					skillObj = CircleMaker(_myBehavior._battleParamInfo.skill.color, false);
				}
				// Ids 1 and 8 use skillAttackRadius as the radius; 13 and 18 use skill.atkRange.
				// All four circles are centered on the character.
				float skillRadius = battleParamInfo.skillAttackRadius;

                skillObj.transform.position = _myBehavior._transform.position;
                skillObj.transform.localScale = Vector3.one * skillRadius * 2;

                if (setInParent)
                {
                    skillObj.transform.parent = _myBehavior._transform;
                }
                break;

            case 13://チャージ
            case 18://チャージ
				if (isWarning)
				{
					skillObj = CircleMaker(_myBehavior._battleParamInfo.skill.color, true);
				}
				else
				{
					skillObj = CircleMaker(_myBehavior._battleParamInfo.skill.color, false);
				}
				float skillRange = battleParamInfo.skill.atkRange;
                skillObj.transform.position = _myBehavior._transform.position;
                skillObj.transform.localScale = Vector3.one * skillRange * 2;

                if (setInParent)
                {
                    skillObj.transform.parent = _myBehavior._transform;
                }
                break;

            case 2://円形前方
            case 19://前方円 + バフ
            case 21:
				if (isWarning)
				{
					skillObj = CircleMaker(_myBehavior._battleParamInfo.skill.color, true);
				}
				else
				{
					skillObj = CircleMaker(_myBehavior._battleParamInfo.skill.color, false);
				}
				skillRange = battleParamInfo.skill.atkRange;
                Vector3 skillCirclePos = _myBehavior._transform.position;
                // Forward circle: the center moves GetGroundSkillLength() along x in the skill
                // direction, so a length of 3 facing left puts it 3 to the left.
                skillCirclePos.x = skillCirclePos.x + battleParamInfo.GetGroundSkillLength() * charaDir;

                skillObj.transform.position = skillCirclePos;
                skillObj.transform.localScale = Vector3.one * skillRange * 2;

                if (setInParent)
                {
                    skillObj.transform.parent = _myBehavior._transform;
                }
                break;

            case 3://直線
            case 7://直線貫通
            case 14://AoE
                skillObj = new GameObject(skillObjName);
				if (isWarning)
				{
					// A one-cell rectangle (1 by 1 UV tile) centered on the character, since
					// length is 0.
					SkillRange(ref skillObj, SkillType.Finisher, _myBehavior._battleParamInfo.skill.color, _myBehavior._transform.position, 1.503f, 1.4266f, new Vector2(charaDir, 0), warningRangeMeshName, 0, setInParent ? _myBehavior._transform : null);
				}
				else
				{
					SkillRange(ref skillObj, SkillType.Finisher, _myBehavior._battleParamInfo.skill.color, _myBehavior._transform.position, 1.503f, 1.4266f, new Vector2(charaDir, 0), rangeMeshName, 0, setInParent ? _myBehavior._transform : null);
				}
				break;

            case 6://横攻撃
            case 10://ダンシング（横2マス直線）
            case 11://左右に2マス直線攻撃（横直線2つ分）
            case 12://実質横2マス直線（右左3マス連続）
            case 16://直進後ろに（2マス見える）
            case 17://直進後ろに（1ます見える）
                skillObj = new GameObject(skillObjName);
				if (isWarning)
				{
					// The line length comes straight from GetGroundSkillLength(); SkillLine then
					// places its center (length + 1.503)/2 ahead along charaDir.
					SkillLine(ref skillObj, SkillType.Finisher, _myBehavior._battleParamInfo.skill.color, _myBehavior._transform.position, _myBehavior._battleParamInfo.GetGroundSkillLength(), new Vector2(charaDir, 0), warningRangeMeshName, setInParent ? _myBehavior._transform : null);
				}
				else
				{
					SkillLine(ref skillObj, SkillType.Finisher, _myBehavior._battleParamInfo.skill.color, _myBehavior._transform.position, _myBehavior._battleParamInfo.GetGroundSkillLength(), new Vector2(charaDir, 0), rangeMeshName, setInParent ? _myBehavior._transform : null);
				}
				break;

            case 4:
            case 5:
            case 9:
            case 15:
                skillObj = new GameObject(skillObjName);

                // Box size in cells times the 1.503f and 1.4266f factors; SkillRange then centers
                // the box skillLength ahead along charaDir.
                float groundWidth = 1.503f * battleParamInfo.skill.boxWidth;
                float groundHeight = 1.4266f * battleParamInfo.skill.boxHeight;
				float skillLength = battleParamInfo.GetGroundSkillLength();
				if (isWarning)
				{
					SkillRange(ref skillObj, SkillType.Finisher, _myBehavior._battleParamInfo.skill.color, _myBehavior._transform.position, groundWidth, groundHeight, new Vector2(charaDir, 0), warningRangeMeshName, skillLength, setInParent ? _myBehavior._transform : null);
				}
				else
				{
					SkillRange(ref skillObj, SkillType.Finisher, _myBehavior._battleParamInfo.skill.color, _myBehavior._transform.position, groundWidth, groundHeight, new Vector2(charaDir, 0), rangeMeshName, skillLength, setInParent ? _myBehavior._transform : null);
				}
				// For big bosses, the box moves to half the ground depth on z, and x then shifts
				// by GetPosXFromPosZ of the z difference. A difference of 0.05 or less adds
				// nothing.
				if (_myBehavior._battleParamInfo.IsBigBossType)
                {
                    skillObj.transform.SetPositionZ(1.4266f * (GroundManager.groundDepth * 0.5f));
                    skillObj.transform.SetPositionX(skillObj.transform.position.x + GetPosXFromPosZ(transform.position.z - skillObj.transform.position.z));
                }
                break;
            case 20:
                skillObj = new GameObject(skillObjName);
                float skillWidth = size;
                float skillHeight = GroundManager.groundDepth;
                float fullSkillWidth = 1.503f * skillWidth;
                float fullSkillHeight = 1.4266f * skillHeight;
                var groundPos = Vector3.zero;
                groundPos.x = 0;
                groundPos.z = 1.4266f * (GroundManager.groundDepth * 0.5f);
				if (isWarning)
				{
					SkillRange(ref skillObj, SkillType.Finisher, battleParamInfo.skill.color, groundPos, fullSkillWidth, fullSkillHeight, new Vector2(RANGE_FRONT, 0), warningRangeMeshName);
				}
				else
				{
					SkillRange(ref skillObj, SkillType.Finisher, battleParamInfo.skill.color, groundPos, fullSkillWidth, fullSkillHeight, new Vector2(RANGE_FRONT, 0), rangeMeshName);
				}
				break;
        }

        if (skillObj != null)
        {
            // Final nudge for every built range: 1.06 on x for id 20, 0.07 otherwise, plus 0.04 on
            // z.
            skillObj.transform.position += Vector3.right * (battleParamInfo.skill.id == 20 ? fineAllTuning_x : fineTuning_x) + Vector3.forward * fineTuning_z;
        }
    }

    void NonDispRangeMark()
    {
        // Only destroys skillObj; ground color and timers are handled by the RangeStage setter.
        Destroy(skillObj);
    }

    int GetCharaDir(eDirectionType type)
    {
        // LEFT gives −1 and every other direction gives 1.
        if (type == eDirectionType.LEFT)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    int GetCharaSkillDir()
    {
        return GetCharaDir(bhSkill.GetSkillDirectionType(_myBehavior));
    }

    float GetPosXFromPosZ(float z) {
        // Gives an x offset proportional to −z, with a dead zone of 0.05 around zero.
        if (Mathf.Abs(z) > 0.05f) {
            return Mathf.Cos(1.2217305f) * z*-1f;
        }
        return 0;
    }

    public void SkillLine(ref GameObject obj, SkillType skillType, int colorType, Vector3 charaPos, float length, Vector2 dir, string meshName, Transform parent = null, float depth = 1.4266f,float _angle=70f) {
        // UV tiles are length/1.503f along x and 1 along depth. The center goes (length + 1.503)/2
        // past charaPos.x along dir.x, so the near end always sits 0.7515 from the character.
        CreateRange(ref obj, colorType, length, depth, dir, parent, _angle, length / 1.503f, 1f, skillType, meshName);
        obj.transform.SetPositionX(charaPos.x + (length + 1.503f) * 0.5f * dir.x);
        obj.transform.SetPositionZ(charaPos.z);
    }

    public void SkillRange(ref GameObject obj, SkillType skillType, int colorType, Vector3 charaPos, float width, float depth, Vector2 dir, string meshName, float length = 0, Transform parent = null,float _angle=70f) {
        // UV tiles follow width/1.503f and depth/1.4266f, so a 1.503 by 1.4266 range gets one
        // tile. The center sits length along dir.x from charaPos.x, and z copies charaPos.z.
        CreateRange(ref obj, colorType, width, depth, dir, parent,_angle, width / 1.503f, depth / 1.4266f, skillType, meshName);
        obj.transform.SetPositionX(charaPos.x + length * dir.x);
        obj.transform.SetPositionZ(charaPos.z);
    }

    //UVスクロールするメッシュの作成
    public void CreateRange(ref GameObject obj,int colorType,float width,float depth,Vector2 dir,Transform parent,float _angle,float uvNum_x,float uvNum_y,SkillType skillType, string meshName) {
		// Each call instantiates its own material, so coloring one range leaves the loaded asset
		// and other ranges unchanged.
		Material material = Instantiate(ResourceLoader.Load(meshName)) as Material;
		material.color = Constants.GetSkillColor(colorType);
        // Scrolling grid for normal ranges and blinking for warnings. Any other path returns
        // early, leaving obj empty and unparented.
        if(meshName == rangeMeshName) {
            obj.AddComponent<CreateSkillRange>().CreateMesh(width, depth, _angle, uvNum_x, uvNum_y, material).StartUVScroll(dir);
        }
        else if(meshName == warningRangeMeshName) {
            obj.AddComponent<CreateSkillRange>().CreateMesh(width, depth, _angle, uvNum_x, uvNum_y, material).StartBlink();
        }
        else {
            return;
        }

        if (parent != null)
        {
            obj.transform.parent = parent;
        }
    }

    //円形の形状のメッシュ作成
    GameObject CircleMaker(int colorType, bool isWarning)
	{
		// Created unparented at the prefab's own pose; callers set position, scale and parent.
		GameObject obj = Instantiate(ResourceLoader.Load(isWarning ? warningCircleMakerName : circleMakerName)) as GameObject;

		//色変更
		foreach (var tmp in obj.GetComponentsInChildren<MeshRenderer>())
		{
			// GetComponentsInChildren includes the root, and .material gives each renderer its own
			// copy, so every part takes the skill color.
			tmp.material.color = Constants.GetSkillColor(colorType);
		}
		return obj;
	}
}
