using System.Xml.Serialization;

/// <summary>
/// A data record for one item's treasure, kind, id, value, lock and fever. isCardType is true only
/// for the chara, chara_rf, weapon_rf and weapon_ev kinds.
/// </summary>
public class ItemDetail {
    public TreasureType treasure;
    public TreasureKind type;
    public int id;
    public int val;
    public bool isClosed;//鍵付きならtrue
    public int fever;

    public bool isCardType
    {
        get {
            if (type == TreasureKind.chara || type == TreasureKind.chara_rf || type == TreasureKind.weapon_rf || type == TreasureKind.weapon_ev)
                return true;
            else
                return false;
        }
    }
}
