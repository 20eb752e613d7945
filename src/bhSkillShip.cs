/*
 * Adds battleship-specific steps to bhSkill's entry, execute and finish sequence, and calls the
 * base version at the end of each. For ship attackers, CheckEntry allows a start only when the
 * ship data permits an attack and no other active character is in a conflicting action; it then
 * arms the state. On its first call, Execute turns the body for the attack, installs a shared
 * effect delegate that shows only children matching the facing direction, snapshots the skill
 * parameters and hides the meshes. finishTask restores the rotation and position, shows the
 * startup meshes and, for player characters, resets the ship action interface. st moves from NONE
 * to INITIALIZE in CheckEntry, to SKILL_EXECUTE in Execute, and back to NONE in finishTask.
 */
using UnityEngine;
using Heaven.Linq;
using System.Linq;
/// <summary>
/// スキル戦艦時のbhSkill
/// スキル挙動はbhSkillをオーバーライドしてほとんど実装しています。
/// 継承したクラスから順に各関数がコールされます
/// スキル
///     継承したbhSkillのCheckEntryをチェック
/// 　　スキル発動条件OK
/// 　　　★基底bhSkill cs CheckEntryFunc(スキル開始処理)  基底基底->基
/// 　　　　　　　override　bhSkillShip CheckEntryFunc スキル戦艦専用
/// 　　　　　　　override　bhSkillShipAttack CheckEntryFunc(スキル決め打ち)
/// 　　　★基底クラス bhSkill cs Execute(スキル開始処理)
/// 　　　　　　　override bhSkillShip Execute スキル戦艦専用
/// 　　　　　　　override bhSkillShipAttack Execute　スキル決め打ち
/// 　　　★基底クラス bhSkill cs finishTask(スキルの終了処理)
/// 　　　　　　　override bhSkillShip finishTask スキル戦艦専用
/// 　　　　　　　override bhSkillShipAttack finishTask　スキル決め打ち
/// </summary>
public class bhSkillShip : bhSkill
{
    /// <summary>
    /// 味方プレイヤーキャラの登場エフェクト
    /// </summary>
    public const string CharaAppearEffectPrefabPath = "Assets/Design/Prefabs/Effects/GameCommon/eff_unitset.prefab";

    /// <summary>
    /// キャラの帰還（ローカルポジションリセット）用のエフェクト
    /// </summary>
    public const string ReturnAnimPath = "Assets/Design/Prefabs/Effects/GameCommon/eff_unitset_reverse.prefab";

    /// <summary>
    /// 戦艦は見えないように設定してあるので　戦艦用メッシュは常に見えなくする
    /// </summary>
    private const bool showMesh = false;

    /// <summary>
    /// INITIALIZE makes the next Execute run the one-time setup. SKILL_EXECUTE and NONE both pass
    /// straight to the base.
    /// </summary>
    private enum Status
    {
        NONE,           //なし
        INITIALIZE,     //開始時の更新
        SKILL_EXECUTE   //スキル更新
    }
    
    private Status st;

    //戦艦のスキル攻撃時の見た目、角度が変わるので
    //行動開始前の値を保存しておいて、行動終了後にもとに戻す。
    private Quaternion cacheQuaternion = new Quaternion();
    
    //コンストラクタ
    public bhSkillShip(CharaBehavior chr) : base(chr)
    {
    }

    /// <summary>
    /// After the alive check, characters not flagged as ship attackers skip all ship checks and go
    /// straight to the base.
    /// </summary>
    public override bool CheckEntry()
    {
        //スキル戦艦は死んでいたら駄目　スキルの呼び出しを止める
        if (!_chara.IsAlive())
        {
            return false;
        }
        
        if(_chara._charaParamInfo.isBattleShipAttacker)
        {
            if (_chara._battleShipData != null)
            {
                //戦艦の攻撃可能かどうか
                if (_chara._battleShipData.IsAttackActionEnable)
                {
                    bool enable = true;
                    // Scans every active character. A non-ship running an action that blocks ship
                    // actions vetoes entry, and so does a ship running any action. The lambda
                    // parameter is also named _chara, so inside the lambda it means the scanned
                    // character, not this one.
                    Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.Active).ReadonlyForEach(delegate (CharaBehavior _chara)
                    {
                        //ここでは 戦艦以外　かつ　で何かのアクションを起動してたら止める
                        if (_chara._battleParamInfo.moveType != MOVE_TYPE.SHIP &&
                            _chara.IsSkillActionExecForBattleShipAction() == true)
                        {
                            enable = false;
                        }
                        //ここでは戦艦　戦艦のみをチェック　他のスキルと被らないように
                        if (_chara._battleParamInfo.moveType == MOVE_TYPE.SHIP &&
                            _chara.IsAnyActionExec() == true)
                        {
                            enable = false;
                        }
                    });

                    if (!enable)
                    {
                        return false;
                    }

                    // Both values are set before base.CheckEntry runs, so they stay set even if
                    // the base check then returns false.
                    st = bhSkillShip.Status.INITIALIZE;
                    _chara._charaParamInfo.skillRequest = true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        //-->基底クラスの処理を実行
        return base.CheckEntry();
    }

    /// <summary>
    /// Being static, the delegate is created once and shared by all instances. It reads the facing
    /// from the character passed in rather than capturing one.
    /// </summary>
    private static SkillEffectDelegate st_EventPostSkillAttack;

    public override bool Execute()
    {
        switch (st)
        {
            case bhSkillShip.Status.INITIALIZE:
                {
                    //戦艦しかとらない
                    //オプションオンからオフに移行したら元に戻す処理 戦艦専用
                    var comp = _chara.GetComponent<BattleShipBehaviour>();
                    if (comp != null)
                    {
                        // The current rotation is saved before being reset to identity. A ship
                        // facing right is then turned 180 degrees about Y.
                        cacheQuaternion = _chara._bodyTransform.localRotation;
                        _chara._bodyTransform.localRotation = Quaternion.identity;
                        if (!_chara.IsDirectionLeft)
                        {
                            _chara._bodyTransform.localEulerAngles = new Vector3(0, 180, 0);
                        }

                        comp.ChangeEffectPosision(_chara.IsDirectionLeft);
                    }

                    if (st_EventPostSkillAttack == null)
                    {
                        // Handles each direct child of the effect root. A name containing
                        // offset_left is shown only when the parent faces left, and offset_right
                        // only when it faces right. Children with neither tag are always shown,
                        // and a name with both tags is shown if either direction matches.
                        st_EventPostSkillAttack = delegate (ref GameObject effctRoot, CharaBehavior _parent_cb)
                        {
                            string leftTag = "offset_left";
                            string rightTag = "offset_right";

                            //HVコマンドのLeft,Rightで切り分け
                            int childCnt = effctRoot.transform.childCount;
                            for (int i = 0; i < childCnt; ++i)
                            {
                                var obj = effctRoot.transform.GetChild(i);
                                obj.gameObject.SetActive(false);

                                bool left = obj.name.Contains(leftTag);
                                bool right = obj.name.Contains(rightTag);
                                if (left && _parent_cb.IsDirectionLeft == true)
                                {
                                    obj.gameObject.SetActive(true);
                                }

                                if (right && _parent_cb.IsDirectionRight == true)
                                {
                                    obj.gameObject.SetActive(true);
                                }

                                if (!left && !right)
                                {
                                    obj.gameObject.SetActive(true);
                                }
                            }
                        };
                    }

                    SetSkillEffectDelegate(st_EventPostSkillAttack);

                    _chara._battleParamInfo.UpdateSkill(); //stカットイン時に攻撃パラメータを取っておく

                    _chara._meshInfo.HideAllMeshes(); //戦艦のメッシュを見えなくする

                    // The setup runs once; later calls only run base.Execute.
                    st = bhSkillShip.Status.SKILL_EXECUTE;
                    break;
                }
            case Status.SKILL_EXECUTE:
            case Status.NONE:
            default:
                {
                    break;
                }
        }

        //-->基底クラスの処理を実行
        return base.Execute();
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    public override void finishTask()
    {
        //戦艦専用処理
        var comp = _chara.GetComponent<BattleShipBehaviour>();
        // The rotation is restored only under the same condition it was saved. If the Execute
        // setup never ran, cacheQuaternion still holds its value from construction.
        if (comp != null)
        {
            _chara._bodyTransform.localRotation = cacheQuaternion;
            comp.ChangeLocalPosision(_chara.IsDirectionLeft);
        }

        _chara._meshInfo.ShowStartupMeshes(); //登場時に非表示にしてたメッシュ表示をする
        
        st = bhSkillShip.Status.NONE;

        // For player characters, the ship action interface is reset. If the ship data also reports
        // IsMax, the attack button is hidden.
        if (_chara._charaParamInfo.IsPlayerChara)
        {
            BattleShipActionInterface.InitExec();

            //スキルゲージが満タンで完了 -> ゲージ光のリセット
            if (_chara._battleShipData != null &&
                _chara._battleShipData.IsMax)
            {
                _playerManager.ShowBattleShipAttackBtn(false);
            }
        }
        //-->基底クラスの処理を実行
        base.finishTask();
    }

    /// <summary>
    /// Player characters also reset the ship action interface whenever the effect event fires,
    /// before the base class raises it.
    /// </summary>
    protected override void CallExecEffectEvent()
    {
        if(_chara._charaParamInfo.IsPlayerChara == true)
        {
            BattleShipActionInterface.InitExec();
        }

        base.CallExecEffectEvent();
    }
    /// <summary>
    /// 戦艦非表示にしているので表示を触る必要がない
    /// </summary>
    /// <param name="show"></param>
    public static void ShowMesh( bool show )
    {
    }
}
