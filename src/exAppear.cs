/*
 * Entrance behaviour that keeps the character hidden until a timed reveal. After _waitTime it
 * plays the appear sound and effect, then extends the deadline. At the new deadline it shows the
 * meshes and runs the optional callback. For a player outside PVP with addCount 0, the effect
 * comes at 0.4 s, meshes show at 0.8 s (1.05 s for inside appear), and it finishes at 2.1 s. For
 * enemies or forced appearances outside PVP, the effect comes on the first tick and the behaviour
 * finishes when the meshes show at 0.4 s. On finishing, ENEMY-type characters outside PVP start
 * their attack-ship timer.
 */
using UnityEngine;

using Heaven.Linq;

using Battle.Sound;

/// <summary>
/// 登場フレーム
/// </summary>
public class exAppear : baseBehavior
{
    private float _appearTime;
    private float _appearTimeMax;
    private bool _isDisp;
    private float _waitTime;
    private float _countTime;

    private bool _isEffectStart;
    private bool _forceApper;

    bool _isInsideAppear;

    private System.Action<CharaBehavior> appearAction;

    /// <summary>
    /// 登場用のビヘイビア
    /// </summary>
    /// <param name="chr"></param>
    /// <param name="addCount"></param>
    /// <param name="forceApper"></param>
    /// <param name="appearAction"></param>
    public exAppear(CharaBehavior chr, float addCount = 0.0f, bool forceApper = false, System.Action<CharaBehavior> appearAction = null) : base(chr)
    {
        this.appearAction = appearAction;

        //待機状態
        mode = eBehaviorMode.exAppear;

        if (_chara._enemyInfo != null)
        {
            _isInsideAppear = _chara._enemyInfo.isInsideAppear;    
        }

        // The base delay is 0.4 s plus addCount; outside PVP it is replaced by 0 for enemies or
        // forced appearances.
        _waitTime = 0.4f + addCount;
        _countTime = 0.0f;
        _isEffectStart = false;
        _forceApper = forceApper;

        if (BattleDataManager.battle.rule.isPVP == false)
        {
            if (chr._charaParamInfo.IsEnemyChara == true || _forceApper == true)
            {
                _waitTime = 0f; //敵フォースは待機時間は0
            }
        }
        // After the meshes are shown, a character that is not finished at once waits 1.3 s more
        // before finishing.
        _appearTimeMax = _appearTime = 1.3f;

        _chara._animInfo.SetState(eCharaState.Wait);

        _isDisp = false;
        _chara._meshInfo.HideAllMeshes();
    }

    public override bool Execute()
    {
        bool ret = false;

        //登場中はスライドしない。
        _chara._boosterInfo.ActiveBoosterAll(_isDisp);
        
        _appearTime -= BattleManagerCommon.GetDeltaTime(true, null);
        _countTime += BattleManagerCommon.GetDeltaTime(true, null);
        // Runs once, guarded by _isEffectStart. In PVP, guardians get a different sound.
        if (_countTime >= _waitTime && _isEffectStart == false)
        {
            if(BattleDataManager.battle.rule.isPVP == true)
            {
                if (_chara._charaParamInfo.isGuardian == true)
                {
                    SeManager.PlaySE(SECommonDef.REMODELING, false); // 機体(機獣)登場サウンド
                }
                else
                {
                    SeManager.PlaySE(SEBattleDef.UNIT_APPEAR, false); // 機体(機獣)登場サウンド
                }

            }
            else
            {
                SeManager.PlaySE(SEBattleDef.UNIT_APPEAR, false); // 機体(機獣)登場サウンド
            }
            //表人数制限などによって、登場エフェクトを小さくする必要がある
            var effectPath = (_isInsideAppear == true ?
                "Assets/Design/Prefabs/Effects/GameCommon/eff_unitset_inside.prefab" 
                : 
                "Assets/Design/Prefabs/Effects/GameCommon/eff_unitset.prefab");


            EffectParamManager.InstantiateAndExec(effectPath,
                _chara.transform.position);

           
            _isEffectStart = true;
            // Moves the deadline for showing meshes relative to the effect start: 0.65 s for an
            // inside appearance, 0.4 s otherwise.
            _waitTime += _isInsideAppear == true ? 0.65f : 0.4f; //逆算システムで登場させたあと、強烈な動きするなー
        }

        if (_isDisp == false && _countTime >= _waitTime)
        {
            _isDisp = true;

            if (appearAction != null)
                appearAction(_chara);

            _chara._meshInfo.ShowStartupMeshes();

            // Enemies and forced appearances finish on the same tick the meshes are shown; others
            // wait until _waitTime + 1.3.
            if(_chara._charaParamInfo.IsEnemyChara == true || _forceApper == true)
            {
                ret = true;
            }
        }

        if (_countTime >= _waitTime + _appearTimeMax)
        {
            ret = true;
        }

        if (ret == true && _chara._charaParamInfo.type == eCharaType.ENEMY)
        {
            if(BattleDataManager.battle.rule.isPVP == false)
            {
                _chara._attackInfo.SetAttackShipTime();
            }
        }

        return ret;
    }
}
