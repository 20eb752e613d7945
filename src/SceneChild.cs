/*
 * Keeps a list of scenes owned by this object and removes each one through SceneManager when the
 * object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シーンを持たせられるコンポーネント
/// </summary>
public class SceneChild : MonoBehaviour
{
	/// <summary>
	/// 10 is only the starting capacity; the list grows past it.
	/// </summary>
	private List<SceneManager.SceneList> childScenes = new List<SceneManager.SceneList>(10);

	//================================================================================
	// @breif	破棄
	// @param	void
	// @retval	void
	//================================================================================
	private void OnDestroy()
	{
		// 保持しているシーンを動的に削除する
		foreach(SceneManager.SceneList child in this.childScenes)
		{
			// Runs once for each scene still in the list when the component is destroyed.
			SceneManager.RemoveScene(child);
		}
	}

	//================================================================================
	// @brief	シーンの追加
	// @param	追加するシーン
	//================================================================================
	public void AddChildScene(SceneManager.SceneList scene)
	{
		// The Contains check keeps each scene at most once, so teardown removes it only once.
		if(this.childScenes.Contains(scene) == false)
		{
			this.childScenes.Add(scene);
		}
	}

	//================================================================================
	// @brief	シーンの削除
	// @param	削除するシーン
	// @retval	void
	//================================================================================
	public void RemoveChildScene(SceneManager.SceneList scene)
	{
		if(this.childScenes.Contains(scene) == true)
		{
			this.childScenes.Remove(scene);
		}
	}
};
