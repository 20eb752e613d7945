/// <summary>
/// Accumulates stat bonuses as flat int gains, float additions and fractional percentages. The
/// constructor zeroes every field, and Add sums each field of another instance into this one. To
/// combine several sources, start from a new StartUpParam and call Add once per source.
/// PowerUpMaker.UpParam applies the Per fields as multipliers, where 0.1 means +10%, before adding
/// the flat UpVal fields.
/// </summary>
public class StartUpParam
{
  public int atkUpVal;
  public int defUpVal;
  public int agiUpVal;
  public int hpUpVal;

  public int atkLengthUpVal;

  public float moveSpeedVal;
  public float criticalUpVal;

  public float atkPer;
  public float defPer;
  public float agiPer;
  public float hpPer;

  public float atkDamagePer;
  public float defDamagePer;

  public float expUpPer;
  public float goldUpPer;

  public float atkSpeedPer;

  public StartUpParam ()
  {
    atkUpVal = 0;
    defUpVal = 0;
    agiUpVal = 0;
    hpUpVal = 0;

    atkLengthUpVal = 0;

    criticalUpVal = 0.0f;

    atkPer = 0.0f;
    defPer = 0.0f;
    agiPer = 0.0f;
    hpPer = 0.0f;

    atkDamagePer = 0.0f;
    defDamagePer = 0.0f;

    expUpPer = 0.0f;
    goldUpPer = 0.0f;

    atkSpeedPer = 0.0f;

    moveSpeedVal = 0.0f;
  }

  public void Add (StartUpParam addParam)
  {
    atkUpVal += addParam.atkUpVal;
    defUpVal += addParam.defUpVal;
    agiUpVal += addParam.agiUpVal;
    hpUpVal += addParam.hpUpVal;

    atkLengthUpVal += addParam.atkLengthUpVal;

    criticalUpVal += addParam.criticalUpVal;

    atkPer += addParam.atkPer;
    defPer += addParam.defPer;
    agiPer += addParam.agiPer;
    hpPer += addParam.hpPer;

    atkDamagePer += addParam.atkDamagePer;
    defDamagePer += addParam.defDamagePer;

    expUpPer += addParam.expUpPer;
    goldUpPer += addParam.goldUpPer;

    atkSpeedPer += addParam.atkSpeedPer;

    moveSpeedVal += addParam.moveSpeedVal;
  }
}
