/*
 * Fills one ability row from a string array: the icon comes from index 0 with a _base suffix, and
 * indexes 1 to 5 give the two numbers, title, detail and level.
 */
using UnityEngine;

public class DefeatAbilityItem : MonoBehaviour
{
	[SerializeField] private UITexture icon;
	[SerializeField] private UILabel num1;
	[SerializeField] private UILabel num2;
	[SerializeField] private UILabel level;
	[SerializeField] private UILabel title;
	[SerializeField] private UILabel detail;
	[SerializeField] private GameObject mask;
	
	[SerializeField] private UISprite[] bg;

	public void SetData(string[] data)
	{
		TextureLoader.SetBasename(icon, TextureUtil.Path.ABILITY_ICON, string.Format("{0}_base", data[0]));
		num1.text = data[1];
		num2.text = data[2];
		title.text = data[3];
		detail.text = data[4];
		level.text = data[5];
		// A null level turns the mask on.
		mask.SetActive( data[5] == null );
	}
}
