/*
 * Reply row of three int values, topic1 to topic3, each defaulting to 0.
 */
using System.Collections.Generic;

public class SSvEnemyRank
{
    // RESPONCE
    public int topic1 = 0;
    public int topic2 = 0;
    public int topic3 = 0;
}
