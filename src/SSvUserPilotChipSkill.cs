/*
 * Holds one skill on a user's pilot chip; DataUtil looks up its bonus rows by id and rank.
 */
using Newtonsoft.Json;

public class SSvUserPilotChipSkill
{
	//********************************
	// 変数宣言部 
	//********************************
	public int id;
	public byte rank;
	public byte release_flg;
}
