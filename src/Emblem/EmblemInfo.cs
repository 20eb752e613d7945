/*
 * Plain record of one emblem's fields with no behavior; nothing here checks or fills the values.
 */
using UnityEngine;


namespace Emblem
{
	//--------------------------------
	//	エンブレム情報
	//--------------------------------
	public class EmblemInfo
	{
		public int uniqueNo;
		public int id;
		public string texName;
		public string text;
		public bool isNew;
		public int rare;
		public int category;
		public int priority;
		public long update_ts;
	}
}
