/*
 * Lays out a row of cost crystal sprites. Slots with an index below maxCost are shown and the rest
 * are hidden. Shown slots below currentCost use the filled sprites, and the others use the blank
 * ones, alternating by even or odd index. The last addAnimNum filled slots blink.
 */
using UnityEngine;

public class CardSelectPartsCommon : MonoBehaviour
{
	protected const string COST_SLOT_ON_UP = "card_detail_cristal_b";
	protected const string COST_SLOT_ON_DOWN = "card_detail_cristal_a";
	protected const string COST_SLOT_OFF_UP = "card_detail_cristal_brank_b";
	protected const string COST_SLOT_OFF_DOWN = "card_detail_cristal_brank";

	protected void SetCost(UISprite[] costSpriteList, int currentCost, int maxCost, int addAnimNum = 0)
	{
		// Example: currentCost 5 and addAnimNum 2 give 3, so slots 3 and 4 get a ping-pong alpha
		// tween between 1.0 and 0.5. With addAnimNum 0 the test needs i >= currentCost, which a
		// filled slot never meets, so nothing blinks.
		int animStartIdx = currentCost - addAnimNum;

		for (int i = 0; i < costSpriteList.Length; i++)
		{
			//コストの上限数
			if (i < maxCost)
			{
				costSpriteList[i].gameObject.SetActive(true);

				// 強化で増えた分は点滅
				if (i < currentCost)
				{
					costSpriteList[i].spriteName = (i % 2 == 0) ? COST_SLOT_ON_DOWN : COST_SLOT_ON_UP;


					if (i > animStartIdx - 1)
					{
						TweenAlpha tweenAlpha = NGUITools.AddMissingComponent<TweenAlpha>(costSpriteList[i].gameObject);
						tweenAlpha.style = UITweener.Style.PingPong;
						tweenAlpha.from = 1.0f;
						tweenAlpha.to = 0.5f;
						tweenAlpha.PlayForward();
					}
				}
				else
				{
					costSpriteList[i].spriteName = (i % 2 == 0) ? COST_SLOT_OFF_DOWN : COST_SLOT_OFF_UP;
				}
			}
			else
			{
				costSpriteList[i].gameObject.SetActive(false);
			}
		}
	}
}
