/*
 * Holds fixed build identifiers (time, version, revision, branch) as static read-only strings.
 */
using UnityEngine;
 
public class BuildTime{

	public static readonly string BUILD_TIME = "2019/05/24 03:03:44";
	public static readonly string BUILD_VERSION = "4.3.1";

	public static readonly string BUILD_REVISION = "132840";
	public static readonly string BUILD_BRANCH = "trunk";
}
