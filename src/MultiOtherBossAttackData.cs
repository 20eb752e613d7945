/*
 * Holds what is needed to mirror another player's boss attack. SetData copies the damage, boss
 * unique id and display time from a behavior record and looks up the attacking ally's current
 * field position.
 */
using FieldCapData;
using UnityEngine;

/// <summary>
/// 他プレイヤーのボスへのミラー演出処理
/// </summary>
public class MultiOtherBossAttackData
{
    public Vector3  posPlayer;
    public int      damagePoint;
    public long     bossUniqId;
    public bool     isBigBoss;
    public float    dispTime = 2.0f;

    /// <summary>
    /// 表示着作成 実行データ
    /// </summary>
    public bool SetData(SSvMultiBehaviorRecord _record, MultiDatamodel _datamodel, float _dispTime = 2.0f )
    {
        bool ret = false;

        // Without ally data it returns false and leaves every field unchanged.
        if (_datamodel.AllyCaptainData == null) { return ret; }

        // 表示位置 対象のプレイヤーの位置　
        foreach (var captainData in _datamodel.AllyCaptainData)
        {
            if (captainData.userID == _record.user_id)
            {
                FieldMapCaptain player = FieldMapCharaManager.Inst.FindChara(CaptainType.ALLY, captainData.uniqId);
                if (null != player)
                {
                    posPlayer = player.CurrentPos;
                    ret = true;
                    break;
                }
            }
        }        
        // These are set even when no matching captain is found, so a false result means only that
        // posPlayer was not updated.
        dispTime    = _dispTime;
        bossUniqId  = _record.uniq_id;
        damagePoint = _record.damage;
        isBigBoss   = (_record.enemy_type == (int)DefineEnemyType.MULTI_MIDDLE_BOSS);

        return ret;
    }
}
