/// <summary>
/// Forwards enemy, boss and facility situation requests to the connector. The three Get methods are
/// identical: each sends the record's enemy type, unique id and position, then hands the original
/// record back to the caller's delegate together with the situation result.
/// </summary>
public class FieldMapEnemyInfos
{
    private FieldMapConnector connector;
    public FieldMapEnemyInfos(FieldMapConnector connector)
    {
        this.connector = connector;
    }

    public void GetEnemySituation(MultiBattleInfo.MultiBattleData data, System.Action<MultiBattleInfo.MultiBattleData, SSvMultiBattleSituation> dlg )
    {
        // Capturing data in the lambda lets one handler match each reply to the record it asked
        // about.
        connector.GetSituation( data.enemyType, data.uniqId, data.posX, data.posY, (_st) => 
         {
             dlg( data, _st );
         });
    }

    public void GetBossSituation(MultiBattleInfo.MultiBattleData data, System.Action<MultiBattleInfo.MultiBattleData, SSvMultiBattleSituation> dlg )
    {
        connector.GetSituation( data.enemyType, data.uniqId, data.posX, data.posY, (_st) => 
        {
            dlg( data, _st );
        });
    }

    public void GetFacilitySituation(MultiBattleInfo.MultiBattleData data, System.Action<MultiBattleInfo.MultiBattleData, SSvMultiBattleSituation> dlg)
    {
        connector.GetSituation( data.enemyType, data.uniqId, data.posX, data.posY, (_st) => 
        {
            dlg( data, _st );
        });
    }

    public void DeleteUnnecessaryData(System.Collections.Generic.HashSet<long> enemyUniqIds, System.Collections.Generic.HashSet<long> bossUniqIds)
    {
    }
}
