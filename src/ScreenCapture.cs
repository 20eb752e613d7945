/*
 * Captures the full screen into an RGB24 texture through a coroutine that waits for the end of the
 * frame. IsComplete turns true once the pixels are read.
 */
using UnityEngine;
using System.Collections;

// キャプチャクラス
public class ScreenCapture : SingletonBase<ScreenCapture>
{
	//ぷろぱて
	public bool IsComplete{ get{ return this.m_Complete; } }

	// メンバ
	private Texture2D m_Texture;
	private bool m_Complete;


	// キャプチャ開始
	public void Capture()
	{
		// Clear runs first, so IsComplete stays false and the old texture is destroyed before the
		// new capture starts.
		this.Clear();
		StartCoroutine(Execute());
	}
	// クリア
	public void Clear()
	{
		m_Complete = false;
		Destroy(m_Texture);
		m_Texture = null;
	}

	// 実行
	IEnumerator Execute()
	{
		// フレームの最後まで待つ
		yield return new WaitForEndOfFrame();

		// サイズ指定でキャプチャ
		int width = Screen.width;
		// Size is read after the wait, so the capture matches the screen at the time the frame was
		// rendered.
		int height = Screen.height;

		// 書き込むべきテキスチャ
		this.m_Texture = new Texture2D(width, height, TextureFormat.RGB24, false);

		// Read Pixel
		if (m_Texture != null)
		{
			// Reading after WaitForEndOfFrame copies the finished frame, and Apply uploads the
			// pixels into the texture.
			this.m_Texture.ReadPixels(new Rect(0,0,width,height), 0, 0);
			this.m_Texture.Apply();
			this.m_Complete = true;
		}
	}
}
