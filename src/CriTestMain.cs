/*
 * Test screen that loads one of two movie files onto a UI texture through CriMovieManager. The
 * movie then plays either automatically or from the ready callback, and the texture is hidden
 * whenever no movie is showing.
 */
using UnityEngine;

public class CriTestMain : MonoBehaviour
{
	[System.Serializable]
	private class Reference
	{
		public UITexture	texture;
		
	}
	
	[SerializeField] private Reference m_ref;
	
	[SerializeField] private bool m_playOnStart = true;
		
	/// <summary>
	/// The texture starts hidden; OnPlayReady shows it and OnPlayEnd hides it again.
	/// </summary>
	void Awake()
	{
		m_ref.texture.gameObject.SetActive(false);
	}
	
	void OnGUI()
	{
		// The buttons are not drawn during playback, so no new load or play request can be made
		// mid-movie.
		if (CriMovieManager.IsPlaying)
		{
			return;
		}
		
		if (GUI.Button(new Rect( 15, 60, 200, 40), "LoadMovie1"))
		{
			CriMovieManager.LoadMovieRequest("Movies/Cutin/movie_as0000001.bcm", m_ref.texture, m_playOnStart, false, OnPlayReady, OnPlayEnd);
		}
		if (GUI.Button(new Rect(230, 60, 200, 40), "LoadMovie2"))
		{
			CriMovieManager.LoadMovieRequest("Movies/Cutin/movie_as0000002.bcm", m_ref.texture, m_playOnStart, false, OnPlayReady, OnPlayEnd);
		}
		
		if (GUI.Button(new Rect( 15, 105, 200, 40), "PlayMovie"))
		{
			CriMovieManager.PlayRequest();
		}
		
		m_playOnStart = GUI.Toggle(new Rect( 15, 170, 200, 40), m_playOnStart, "Auto Play");
	}
	
	void OnPlayReady()
	{
		if (!m_playOnStart)
		{
			CriMovieManager.PlayRequest();
		}
		m_ref.texture.gameObject.SetActive(true);
	}
	
	void OnPlayEnd()
	{
		m_ref.texture.gameObject.SetActive(false);
	}

}
