/*
 * Final tutorial step; it has no setup and finishes on its first update.
 */
using UnityEngine;

namespace Battle.Tutorial.Internal
{
	public class BTSEnd: BTSBase
	{
		public BTSEnd()
		{
			isPlayable = false;
		}
		override public void Prepare()
		{
		}
		
		override public bool Update()
		{
			return true;
		}
	}
}
