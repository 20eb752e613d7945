/*
 * Changes the mascot's expression on each press of the view's change button. It picks a random
 * face different from the current one and asks GuildMascotView to show it, ignoring presses while
 * a change is still loading.
 */
using UnityEngine;


// ギルドマスコット.
public class GuildMascotController : MonoBehaviour
{
	public bool BackLock { get; private set; }
	private GuildMascotView mascotView = null;
	private bool is_closing = false;
	private bool is_loading = false;
	private int mascotID = 0;
	private GuildMascotMain.FaceType faceType = GuildMascotMain.FaceType.Default;

	public void Setup( int _mascotID, GuildMascotMain.FaceType _faceType, GuildMascotView _mascotView )
	{
		this.mascotID = _mascotID;
		this.faceType = _faceType;
		this.mascotView = _mascotView;

		this.mascotView.changeActionBtn.onClick = OnChangeBtn;
	}
	
	private void OnChangeBtn( GameObject go )
	{
		if( this.is_closing ){
			return;
		}
		// ロード中なら抜ける
		if( this.is_loading ){
			return;
		}

		// Range(0, 7) yields 0 to 6. Rerolling until the value differs from the current face
		// ensures every press shows a different face.
		var d = UnityEngine.Random.Range( 0, 7 );
		while( this.faceType == (GuildMascotMain.FaceType)d ){
			d = UnityEngine.Random.Range( 0, 7 );
		}
		this.faceType = (GuildMascotMain.FaceType)d;

		this.is_loading = true;

		this.mascotView.ChangeFace(this.faceType, () =>
		{
			is_loading = false;
		});
	}
}
