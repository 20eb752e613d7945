/*
 * Shows a guild mascot as a body texture plus at most one face overlay from texFaceTbl. ChangeFace
 * hides every overlay, then LoadTex marks the requested face as loaded and enables the overlay at
 * texFaceTbl[value - 1] for any face value above 0. It then calls the completion callback, which
 * the controller uses to clear its loading flag.
 */
using UnityEngine;


// ギルドマスコット.
public class GuildMascotView : ObjectGroupTransformerBaseView
{
	public System.Action changeAction = null;
	public UIEventListener changeActionBtn;
	[SerializeField]
	private UITexture texBody = null;
	[SerializeField]
	private UITexture[] texFaceTbl = null;

	// マスコットID
	private int mascotID = 0;

	private GuildMascotMain.FaceType faceType = GuildMascotMain.FaceType.Default;
	/// <summary>
	/// One flag per face value 0 to 6, the same range the controller picks from; a larger value
	/// would throw an index error here.
	/// </summary>
	private bool[] isLoadedTexture = new bool[7];

	public void Setup( int _mascotID, GuildMascotMain.FaceType _faceType )
	{
		this.mascotID = _mascotID;

		ChangeFace( _faceType );
	}

	public void ChangeFace( GuildMascotMain.FaceType _faceType, System.Action _dlgt = null )
	{
		foreach( var i in this.texFaceTbl ){
			i.enabled = false;
		}

		LoadTex(_faceType, _dlgt);

		// Set only after LoadTex, so the completion callback runs while faceType still holds the
		// previous face.
		this.faceType = _faceType;
	}

	public bool IsLoadedTexture( GuildMascotMain.FaceType _faceType )
	{
		return this.isLoadedTexture[(int)_faceType];
	}

	private void LoadTex( GuildMascotMain.FaceType _faceType, System.Action _dlgt = null)
	{
		// A face already loaded skips straight to enabling its overlay and invoking the callback.
		if( this.isLoadedTexture[(int)_faceType] )
		{
			if( (int)_faceType > 0 ){
				this.texFaceTbl[(int)_faceType-1].enabled = true;
			}

			if( _dlgt != null ){ _dlgt(); }
			return;
		}

		string _url = null;

		switch(_faceType)
		{
		case GuildMascotMain.FaceType.Default:
			_url = string.Format( "story_chara_{0:d05}", this.mascotID );
			break;
		case GuildMascotMain.FaceType.Anger:
			_url = string.Format( "story_chara_{0:d05}_anger01", this.mascotID );
			break;
		case GuildMascotMain.FaceType.Sadness:
			_url = string.Format( "story_chara_{0:d05}_sadness01", this.mascotID );
			break;
		case GuildMascotMain.FaceType.Shout:
			_url = string.Format( "story_chara_{0:d05}_shout01", this.mascotID );
			break;
		case GuildMascotMain.FaceType.Smile:
			_url = string.Format( "story_chara_{0:d05}_smile01", this.mascotID );
			break;
		case GuildMascotMain.FaceType.Sp:
			_url = string.Format( "story_chara_{0:d05}_sp01", this.mascotID );
			break;
		case GuildMascotMain.FaceType.Surprise:
			_url = string.Format( "story_chara_{0:d05}_surprise01", this.mascotID );
			break;
		}

		// Default shows only the body, so it sets its flag and calls back without touching
		// texFaceTbl. Every other face enables its overlay; for example, value 3 enables
		// texFaceTbl[2].
		if( _faceType == GuildMascotMain.FaceType.Default )
		{
			this.isLoadedTexture[(int)_faceType] = true;
			if( _dlgt != null ){ _dlgt(); }
		}
		else
		{
			this.isLoadedTexture[(int)_faceType] = true;
			this.texFaceTbl[(int)_faceType-1].enabled = true;
			if( _dlgt != null ){ _dlgt(); }
		}
	}
}
