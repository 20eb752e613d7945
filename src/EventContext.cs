/*
 * Keeps one static list of event IDs for the whole program. SetEventList replaces the list with a
 * copy of the given array, and EventIDList returns that same list instance, so any caller that
 * edits it changes the shared state.
 */
using System.Collections.Generic;

//=================================================================
// イベントのコンテキスト
//=================================================================
public class EventContext
{
	//********************************
	// 変数宣言部 
	//********************************
	public static List<int> EventIDList
	{
		get{ 
			return eventIdList;
		}
		
	}

	//********************************
	// EventIDリストを設定
	//********************************
	public static void SetEventList(int[] idList)
	{
		// A null or empty array leaves the previous list in place, so this method cannot clear the
		// list.
		if (idList == null || idList.Length == 0){
			return;
		}

		eventIdList = new List<int>(idList);
	}

	//********************************
	// IDリスト
	//********************************
	private static List<int> eventIdList = new List<int>();
}
