/*
 * Entrance timing for a ship character, following exAppear's schedule without any effect, sound,
 * booster or mesh display, so the ship's meshes stay hidden throughout. When it finishes, a player
 * character also gets the PVP battleship attack button shown and enabled, but only if a
 * PVPInterfaceManager instance exists.
 */
using UnityEngine;

using Heaven.Linq;

/// <summary>
/// ShipCharctor登場用
/// </summary>
public class exShipAppear : baseBehavior
{
    /// <summary>
    /// 戦艦は見えないので、メッシュは常に見えなくする
    /// </summary>
    private const bool showMesh = false;

    private float _appearTime;
    private float _appearTimeMax;
    private bool _isDisp;
    private float _waitTime;
    private float _countTime;

    private bool _isEffectStart;
    private bool _forceApper;

    bool _isInsideAppear;

    System.Action<CharaBehavior> appearAction;

    /// <summary>
    /// 戦艦は登場しないのでexShipAppear 名称統一してね
    /// </summary>
    public exShipAppear(CharaBehavior chr, float addCount = 0.0f, bool forceApper = false, System.Action<CharaBehavior> appearAction = null) : base(chr)
    {
        this.appearAction = appearAction;

        //待機状態
        mode = eBehaviorMode.exShipAppear;

        if (_chara._enemyInfo != null)
        {
            _isInsideAppear = _chara._enemyInfo.isInsideAppear;
        }

        // The base delay is 0.4 s plus addCount; outside PVP it is replaced by 0 for enemies or
        // forced appearances, as in exAppear.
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
        _appearTimeMax = _appearTime = 1.3f;

        _chara._animInfo.SetState(eCharaState.Wait);

        _isDisp = false;
        _chara._meshInfo.HideAllMeshes();
    }

    /// <summary>
    /// 見えないから戦艦を表示の時に呼ぶ必要はない
    /// </summary>
    /// <param name="show"></param>
    public static void ShowMesh(bool show)
    {
    }


    public override bool Execute()
    {
        bool ret = false;

        _appearTime -= BattleManagerCommon.GetDeltaTime(true, null);
        _countTime += BattleManagerCommon.GetDeltaTime(true, null);
        // Runs once and only extends the deadline, by 0.65 s for an inside appearance or 0.4 s
        // otherwise.
        if (_countTime >= _waitTime && _isEffectStart == false)
        {
            
            //戦艦のは登場エフェクトなし　作ってないので消す

            _isEffectStart = true;
            _waitTime += _isInsideAppear == true ? 0.65f : 0.4f; //逆算システムで登場させたあと、強烈な動きするなー
        }

        // The callback runs exactly once, when the extended deadline is reached. Enemies and
        // forced appearances finish on that same tick.
        if (_isDisp == false && _countTime >= _waitTime)
        {
            _isDisp = true;
            if (appearAction != null)
                appearAction(_chara);

            //戦艦は見えない

            if (_chara._charaParamInfo.IsEnemyChara == true || _forceApper == true)
            {
                ret = true;
            }
        }

        // Other characters finish 1.3 s after the reveal deadline.
        if (_countTime >= _waitTime + _appearTimeMax)
        {
            ret = true;
        }

        // The button is shown and enabled on every tick that returns true, and only for player
        // characters.
        if (ret == true &&
            PVPInterfaceManager.Inst != null &&
            _chara._charaParamInfo != null &&
            _chara._charaParamInfo.IsPlayerChara == true)
        {
            PVPInterfaceManager.Inst.ShowBattleShipAttackBtn(true);
            PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(true);
        }

        return ret;
    }
}
