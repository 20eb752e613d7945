/*
 * Pairs a detail's main data with the player's own data for it; both stay null until filled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiEventDetail
{
    public SSvGekitaiEventDetailBase detail_base = null;	// Main data
    public SSvGekitaiEventDetailUser detail_user = null;	// User data
}
