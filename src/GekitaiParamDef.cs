/// <summary>
/// These are ids of event tuning parameters. The values are only keys, and the tuned numbers live
/// wherever these ids are looked up.
/// </summary>
public class GekitaiParamDef {
    ///基礎パラメータ
    public const int BASE_PARAM_SSR_FAST = 1;        //SSR FAST
    public const int BASE_PARAM_SSR_NORMAL = 2;        //SSR NORMAL
    public const int BASE_PARAM_SSR_SLOW = 3;        //SSR SLOW

    public const int BASE_PARAM_SR_FAST = 4;        //SR FAST
    public const int BASE_PARAM_SR_NORMAL = 5;        //SR NORMAL
    public const int BASE_PARAM_SR_SLOW = 6;        //SR SLOW

    public const int BASE_PARAM_R_FAST = 7;        //R FAST
    public const int BASE_PARAM_R_NORMAL = 8;        //R NORMAL
    public const int BASE_PARAM_R_SLOW = 9;        //R SLOW

    public const int BASE_PARAM_UC_FAST = 10;        //UC FAST
    public const int BASE_PARAM_UC_NORMAL = 11;        //UC NORMAL
    public const int BASE_PARAM_UC_SLOW = 12;        //UC SLOW

    public const int BASE_PARAM_C_FAST = 13;        //C FAST
    public const int BASE_PARAM_C_NORMAL = 14;        //C NORMAL
    public const int BASE_PARAM_C_SLOW = 15;        //C SLOW

    public const int BASE_PARAM_MIND_VAL = 16;        //覚醒時の攻撃力
    public const int BASE_PARAM_REMODEL_VAL = 17;   //再錬時の攻撃力
    
    /// <summary>
    /// The base id comes first, then the numbered variants 01–03 take the next consecutive ids (18,
    /// then 19–21).
    /// </summary>
    public const int HELP_USER_BASE_JUDG = 18;        //HELPユーザー
    public const int HELP_USER_NUM_JUDG_01 = 19;      //HELPユーザー
    public const int HELP_USER_NUM_JUDG_02 = 20;      //HELPユーザー
    public const int HELP_USER_NUM_JUDG_03 = 21;      //HELPユーザー

    /// <summary>
    /// The finisher skill block runs 22–31. It holds one base judge, five judge ids (23–27) and
    /// four damage ids (28–31).
    /// </summary>
    public const int FINISH_SKL_BASE_JUDG = 22;       //フィニッシャースキル
    public const int FINISH_SKL_JUDG_01 = 23;        //フィニッシャースキル
    public const int FINISH_SKL_JUDG_02 = 24;        //フィニッシャースキル
    public const int FINISH_SKL_JUDG_03 = 25;        //フィニッシャースキル
    public const int FINISH_SKL_JUDG_04 = 26;        //フィニッシャースキル
    public const int FINISH_SKL_JUDG_05 = 27;        //フィニッシャースキル
    public const int FINISH_SKL_DAMAGE_01 = 28;        //フィニッシャースキル
    public const int FINISH_SKL_DAMAGE_02 = 29;        //フィニッシャースキル
    public const int FINISH_SKL_DAMAGE_03 = 30;        //フィニッシャースキル
    public const int FINISH_SKL_DAMAGE_04 = 31;        //フィニッシャースキル

    /// <summary>
    /// The normal and finisher (FS) critical pairs are kept separate, so a finisher critical reads
    /// 34/35 rather than 32/33.
    /// </summary>
    public const int CRITICAL_BASE_JUDG = 32;        //クリティカル
    public const int CRITICAL_DAMAGE_PER = 33;        //クリティカル
    public const int FS_CRITICAL_BASE_JUDG = 34;        //クリティカル
    public const int FS_CRITICAL_DAMAGE_PER = 35;        //クリティカル

    /// <summary>
    /// These are three first-hit help reduction ids, in the same 01–03 order as the
    /// HELP_USER_NUM_JUDG ids.
    /// </summary>
    public const int HELP_DAMAGE_REDUCTION_01 = 36;        //HELP初回ダメージ軽減
    public const int HELP_DAMAGE_REDUCTION_02 = 37;        //HELP初回ダメージ軽減
    public const int HELP_DAMAGE_REDUCTION_03 = 38;        //HELP初回ダメージ軽減

    public const int ENEMY_TRUN_DAMAGE_PER = 39;        //敵1turn与ダメージ参照
    public const int ENEMY_CRITICAL_BASE_JUDG = 40;        //敵クリティカル
    public const int ENEMY_CRITICAL_DAMAGE_PER = 41;        //敵クリティカル

    public const int WAIT_TIME_REDUCTION_VAL = 43;        //待ち時間短縮(秒)
    public const int WAIT_TIME_REDUCTION_PER = 44;        //待ち時間短縮(%)

    /// <summary>
    /// Ids 45–52 are shared base coefficients. Three of them (46–48) are named as denominators for
    /// level and damage calculations.
    /// </summary>
    public const int BASE_PARAM_HP = 45;        //HP設定の基礎参照ダメージ
    public const int BASE_PARAM_LV_DIV = 46;        //レベル系参照時の計算分母
    public const int BASE_NORMAL_ATK_DIV = 47;        //通常攻撃ダメージ時の計算分母
    public const int BASE_FINISH_SKL_LV_DIV = 48;        //フィニッシャースキル系LV参照時の計算分母
    public const int BASE_FLUCTUATION_VAL = 49;        //攻撃通常とクリティカルの揺らぎパーセンテージ(絶対値)
    public const int BASE_FLUCTUATION_MIN = 50;        //揺らぎの最低制限
    public const int BASE_HELP_NUM_PER = 51;        //HELP使用人数による攻撃参照倍率
    public const int DAMAGE_TO_POINT_DIV = 52;        //PT変換の際に利用されるダメージパラメータ上下限 固定

    /// <summary>
    /// Ids 53–57 are per-battle limits: maximum turns and minimum damage or points.
    /// </summary>
    public const int PARAM_BATTLE_TURN_MAX = 53;        //1バトル最大ターン数
    public const int PARAM_BATTLE_MIN_DAMAGE = 54;        //バトル時の最小ダメージ
    public const int PARAM_BATTLE_MIN_SKILLDAMAGE = 55;        //バトル時のスキルの最小ダメージ
    public const int PARAM_BATTLE_MIN_POINT = 56;        //バトル時の最小ポイント

    public const int ENEMY_ATK_MIN_DAMAGE = 57;        //敵攻撃の最小ダメージ値

    public const int SKILL_ATK_GROUP_A = 58; //スキル発動取得パラメータ(味方が敵を攻撃した時)
    public const int SKILL_ATK_GROUP_B = 59; //スキル発動取得パラメータ(敵が味方を攻撃した時)
    public const int ENEMY_DISP_CHANGE = 60; //敵ターン数によるHPゲージ表示変更

    //ユニット所在確認
    public const int PRIORITY_BONUS_TITLE = 100; //称号報酬
    /// <summary>
    /// Priority ids start at 100, apart from the 1–60 tuning ids. Skill count runs downward: 4
    /// skills is 101 and 1 skill is 104.
    /// </summary>
    public const int PRIORITY_UNIT_SKILL_NUM_04 = 101; //ユニット　スキル保有数4
    public const int PRIORITY_UNIT_SKILL_NUM_03 = 102; //ユニット　スキル保有数3
    public const int PRIORITY_UNIT_SKILL_NUM_02 = 103; //ユニット　スキル保有数2
    public const int PRIORITY_UNIT_SKILL_NUM_01 = 104; //ユニット　スキル保有数1
    public const int PRIORITY_UNIT_LEVEL = 105;        //ユニット　LV数
    public const int PRIORITY_UNIT_REMODEL = 106;      //ユニット　再錬度

    /// <summary>
    /// Ids 107–121 repeat the rarity × speed order of ids 1–15, offset by 106 (SSR FAST 1→107, C
    /// SLOW 15→121).
    /// </summary>
    public const int PRIORITY_SSR_FAST = 107;      //SSR FAST
    public const int PRIORITY_SSR_NORMAL = 108;    //SSR Normal
    public const int PRIORITY_SSR_SLOW = 109;      //SSR SLOW

    public const int PRIORITY_SR_FAST = 110;      //SR FAST
    public const int PRIORITY_SR_NORMAL = 111;    //SR Normal
    public const int PRIORITY_SR_SLOW = 112;      //SR SLOW

    public const int PRIORITY_R_FAST = 113;      //R FAST
    public const int PRIORITY_R_NORMAL = 114;    //R Normal
    public const int PRIORITY_R_SLOW = 115;      //R SLOW

    public const int PRIORITY_UC_FAST = 116;      //UC FAST
    public const int PRIORITY_UC_NORMAL = 117;    //UC Normal
    public const int PRIORITY_UC_SLOW = 118;      //UC SLOW

    public const int PRIORITY_C_FAST = 119;      //C FAST
    public const int PRIORITY_C_NORMAL = 120;    //C Normal
    public const int PRIORITY_C_SLOW = 121;      //C SLOW
}
