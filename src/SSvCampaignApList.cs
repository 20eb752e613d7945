/*
 * Reply row holding qid and ap, both ints that default to 0.
 */
using System.Collections.Generic;

public class SSvCampaignApList
{
    // RESPONCE
    public int qid = 0;
    public int ap = 0;
}
