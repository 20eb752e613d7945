/*
 * Each frame while the movie is playing or has ended, copies the movie material's shader and
 * properties onto the widget's draw-call material so the widget draws with them.
 */
using CriMana;

//! 動画UIの制御
public class MovieUIWidgetHelper :UnityEngine.MonoBehaviour {

	public CriManaMovieController criMovieController;
	public UIWidget uiWidget;
	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () {
		if(criMovieController == null|| uiWidget == null) return;
		switch(criMovieController.player.status)
		{
		case Player.Status.Playing:
		case Player.Status.PlayEnd:

			// Both materials must exist; until the draw call is built, nothing is copied and the
			// check runs again next frame.
			if(criMovieController.isMaterialAvailable
			   &&uiWidget.drawCall != null
			   && uiWidget.drawCall.dynamicMaterial != null)
			{
				uiWidget.drawCall.dynamicMaterial.shader = criMovieController.material.shader;
				criMovieController.material.renderQueue =uiWidget.drawCall.renderQueue;
				uiWidget.drawCall.dynamicMaterial.CopyPropertiesFromMaterial(criMovieController.material);
			}
			break;
		}
	}
}
