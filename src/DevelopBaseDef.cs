// 開発基地種類
public class DevelopBaseDef
{
    /// <summary> フォトンラボ </summary>
    public const int PHOTON_LABO = 1;
    /// <summary> 早乙女研究施設 </summary>
    public const int SAOTOME_LABO = 2;
    /// <summary> ネルフ </summary>
    public const int NERV = 3;
}
