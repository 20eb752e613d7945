/*
 * Shows one of four sprites as the progress bar's foreground, chosen by value bands above 0.8, 0.5
 * and 0.2, touching them only when the band changes.
 */
using UnityEngine;

public class DefeatMenuGauge : MonoBehaviour
{
	[SerializeField] UIProgressBar bar;
	[SerializeField] UISprite[] spr;	//0:高　1:中　2:低　3:なし


	//最後に変更した図形
	int last = -1;


	/// <summary>
	/// 更新
	/// </summary>
	public void Update()
	{
		int index =
			bar.value>0.8f ? 0 :
			bar.value>0.5f ? 1 :
			bar.value>0.2f ? 2 :
			3;
		
		if(index==last)
			return;
		
		for(int i=0; i<spr.Length; i++)
			spr[i].gameObject.SetActive(i==index);
		
		bar.foregroundWidget = spr[index];
		last = index;
	}
}
