/*
 * Carries four resources, st, bp, ep and mp, each as current, max, time and time_max ints starting
 * at 0; SSvUserStatus declares the same sixteen fields.
 */
using System.Collections.Generic;

public class SSvUserStamina
{
    // RESPONCE
    public int st = 0;
    public int st_max = 0;
    public int st_time = 0;
    public int st_time_max = 0;
    public int bp = 0;
    public int bp_max = 0;
    public int bp_time = 0;
    public int bp_time_max = 0;
    public int ep = 0;
    public int ep_max = 0;
    public int ep_time = 0;
    public int ep_time_max = 0;
    public int mp = 0;
    public int mp_max = 0;
    public int mp_time = 0;
    public int mp_time_max = 0;
}
