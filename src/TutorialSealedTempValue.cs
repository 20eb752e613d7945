/*
 * Keeps a color and a list of game objects on a component, so that temporarily created objects can
 * be tracked and destroyed together later.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エグゾア化出来るキャラが居ないため、エグゾアリストを無理矢理用意するために、一時的に動かしている値を保存しておくためのクラス
/// </summary>
public class TutorialSealedTempValue : MonoBehaviour
{
	public Color color;
	public List<GameObject> gameObjectList = new List<GameObject>();

	public void AddGameObject( GameObject order_ )
	{
		gameObjectList.Add( order_ );
	}
	public void DestroyGameObject()
	{
		foreach ( GameObject obj in this.gameObjectList )
			GameObject.Destroy( obj );
		// The list is replaced with a new empty one after destroying, so the same objects are not
		// destroyed a second time.
		this.gameObjectList = new List<GameObject>();
	}
}
