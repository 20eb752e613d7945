/*
 * Renders a banner into a temporary RenderTexture exposed through BannerTexture. It cycles through
 * one 2D direction and then each 3D model direction in turn. Init must run first to create the
 * texture and initialize every direction. Play starts the cycle, and Update advances the phase
 * each frame. After the last 3D direction the cycle returns to Prepare2D, and OnDestroy releases
 * the texture.
 */
using UnityEngine;

public class GashaBannerView : MonoBehaviour
{
	private enum Phase
	{
		None,
		Wait,
		Prepare2D,
		Animation2D,
		Prepare3D,
		Animation3D
	}

	[SerializeField]
	private Camera renderCamera;

	[SerializeField]
	private GashaBannerDirectionBase direction2D;

	[SerializeField]
	private GashaBannerDirectionModel[] direction3D;

	private GashaBannerView.Phase currentPhase;

	private int direction3DIndex;

	public RenderTexture BannerTexture
	{
		get
		{
			// Null when no camera is assigned. Otherwise it is the target Init set, or null after
			// OnDestroy.
			return (!(null != this.renderCamera)) ? null : this.renderCamera.targetTexture;
		}
	}

	public void Init()
	{
		// The texture is 650 by 260 with a 24-bit depth buffer, taken from Unity's temporary pool
		// and returned in OnDestroy.
		this.renderCamera.targetTexture = RenderTexture.GetTemporary(650, 260, 24);
		this.direction2D.Initialize();
		GashaBannerDirectionModel[] array = this.direction3D;
		for (int i = 0; i < array.Length; i++)
		{
			GashaBannerDirectionModel gashaBannerDirectionModel = array[i];
			gashaBannerDirectionModel.Initialize();
		}
		this.currentPhase = GashaBannerView.Phase.Wait;
	}

	public void Play()
	{
		this.currentPhase = GashaBannerView.Phase.Prepare2D;
	}

	private void OnDestroy()
	{
		if (null != this.renderCamera.targetTexture)
		{
			RenderTexture.ReleaseTemporary(this.renderCamera.targetTexture);
			this.renderCamera.targetTexture = null;
		}
	}

	private void Update()
	{
		switch (this.currentPhase)
		{
		case GashaBannerView.Phase.Prepare2D:
		{
			GashaBannerDirectionModel[] array = this.direction3D;
			for (int i = 0; i < array.Length; i++)
			{
				GashaBannerDirectionModel gashaBannerDirectionModel = array[i];
				// All 3D models are stopped before the 2D direction restarts. Stop puts models
				// with a loaded character back to Ready.
				gashaBannerDirectionModel.Stop();
			}
			this.direction2D.Play(null);
			this.currentPhase = GashaBannerView.Phase.Animation2D;
			break;
		}
		case GashaBannerView.Phase.Animation2D:
			// With no 3D directions, the view stays in Animation2D after the 2D play ends instead
			// of looping.
			if (this.direction2D.IsPlayEnd && this.direction3D != null && this.direction3D.Length > 0)
			{
				this.direction3DIndex = 0;
				this.currentPhase = GashaBannerView.Phase.Prepare3D;
			}
			break;
		case GashaBannerView.Phase.Prepare3D:
			if (this.direction3D[this.direction3DIndex].IsReady)
			{
				// The previous direction is stopped only once the next one is ready, so it stays
				// on screen until its successor can start. Index 0 follows the 2D direction, and
				// index n follows model n-1.
				if (this.direction3DIndex == 0)
				{
					this.direction2D.Stop();
				}
				else
				{
					this.direction3D[this.direction3DIndex - 1].Stop();
				}
				GashaBannerDirectionModel gashaBannerDirectionModel2 = this.direction3D[this.direction3DIndex];
				gashaBannerDirectionModel2.Play(null);
				this.currentPhase = GashaBannerView.Phase.Animation3D;
			}
			break;
		case GashaBannerView.Phase.Animation3D:
		{
			GashaBannerDirectionModel gashaBannerDirectionModel3 = this.direction3D[this.direction3DIndex];
			if (gashaBannerDirectionModel3.IsPlayEnd)
			{
				// With three models, the index goes 0, 1, 2 and then 3, which equals Length, so
				// the cycle restarts at Prepare2D.
				this.direction3DIndex++;
				if (this.direction3DIndex < this.direction3D.Length)
				{
					this.currentPhase = GashaBannerView.Phase.Prepare3D;
				}
				else
				{
					this.currentPhase = GashaBannerView.Phase.Prepare2D;
				}
			}
			break;
		}
		}
	}

	public void ComponentInitializeOnUnityEditor(Camera camera, GashaBannerDirectionBase direction2D, GashaBannerDirectionModel[] direction3D)
	{
		this.renderCamera = camera;
		this.direction2D = direction2D;
		this.direction3D = direction3D;
	}
}
