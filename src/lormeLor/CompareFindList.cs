using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;

namespace lormeLor {
	public class CompareFindList : IComparer<Pair<CharaBehavior, float>> {

		/// <summary>
		/// Sorts pairs by ascending Length and returns 0 for equal values, so List.Sort keeps no
		/// particular order among ties.
		/// </summary>
		public int Compare(Pair<CharaBehavior, float> x, Pair<CharaBehavior, float> y) {

			Pair<CharaBehavior, float> a = x;
			Pair<CharaBehavior, float> b = y;	
			
			//    x に a を、 y に b を代入→ なら 0 を返す（等しい場合）
		    //   x に a を、 y に b を代入→ なら 1 を返す(a が大きい場合)
		    //   x に a を、 y に b を代入→ なら -1 を返す(b が大きい場合)
		
			if(a.Length == b.Length )
				return 0;   // 大小関係が同じなら 0 を返す
			else if (a.Length > b.Length )
				return 1;	// aが大きい場合、  1 を返す
			
			// else
			return -1;		// bが大きい場合、  -1を返す
			
		}
	}
}
