/*
 * Plays CRI Mana movies through one singleton. It adds a CriManaMovieController and a
 * MovieUIWidgetHelper to its own object and renders into a UITexture supplied by callers. The
 * static request methods forward to the instance and do nothing when there is none. The work runs
 * as a state machine: Update calls m_proc.Execute each frame and each private state method
 * reassigns m_proc.Func. After BindCpkRequest the states go WaitRequest, WaitBind; after a load
 * request they go Ready, Play, WaitPlay, Playing, StopWait and back to WaitRequest. A movie loaded
 * by name is read through m_binder, so its CPK bind should finish first.
 */
using System.Collections;
using UnityEngine;

public class CriMovieManager : SingletonBase<CriMovieManager>
{
    public delegate void VoidDelegate();

    private CriFsBinder m_binder;
    /// <summary>
    /// ID of the currently bound CPK; 0 means nothing is bound, whether not yet bound, unbound, or
    /// after a failed bind.
    /// </summary>
    private uint m_bindID;
    private Material m_outputMaterial;

    private CriManaMovieController criMovieController;
    private MovieUIWidgetHelper m_widgetHelper;

    /// <summary>
    /// Holds the current state method, which each state replaces to move the machine on.
    /// </summary>
    private Procedure m_proc;
    private VoidDelegate m_onBindEnd;
    private VoidDelegate m_onPlayReady;
    private VoidDelegate m_onPlayEnd;

	/// <summary>
	/// True only for the Playing status; Ready, PlayEnd or a load still being prepared all read
	/// false.
	/// </summary>
	public static bool IsPlaying { get { return SingletonBase<CriMovieManager>.Instance != null && SingletonBase<CriMovieManager>.Instance.criMovieController.player.status == CriMana.Player.Status.Playing; } }
    public static void BindCpkRequest(string cpkPath, UITexture targetTexture, VoidDelegate onBindEnd) {
        if (SingletonBase<CriMovieManager>.Instance != null) {
            SingletonBase<CriMovieManager>.Instance.BindStart(cpkPath, targetTexture, onBindEnd);
        }
    }

    public static void LoadMovieRequest(string movieName, bool playOnStart, bool isLoop, VoidDelegate onPlayReady, VoidDelegate onPlayEnd) {
       if (SingletonBase<CriMovieManager>.Instance != null) {
            SingletonBase<CriMovieManager>.Instance.LoadStart(movieName, playOnStart, isLoop, onPlayReady, onPlayEnd);
        }
    }

    /// <summary>
    /// Routes the movie to targetTexture and loads it from the asset download path, without the
    /// bound CPK.
    /// </summary>
    public static void LoadMovieRequest(string bcmPath, UITexture targetTexture, bool playOnStart, bool isLoop, VoidDelegate onPlayReady, VoidDelegate onPlayEnd) {
        if (SingletonBase<CriMovieManager>.Instance != null) {
            // テクスチャ登録
            SingletonBase<CriMovieManager>.Instance.LoadStart(bcmPath,  targetTexture, playOnStart, isLoop, onPlayReady, onPlayEnd);
        }
    }

    /// <summary>
    /// Play acts only when the player is stopped or ready, so a request during playback has no
    /// effect.
    /// </summary>
    public static void PlayRequest() {
        if (SingletonBase<CriMovieManager>.Instance != null) {
            SingletonBase<CriMovieManager>.Instance.Play();
        }
    }

    /// <summary>
    /// Stop only schedules StopWait, so the player stops and onPlayEnd runs on the next Update
    /// rather than inside this call.
    /// </summary>
    public static void StopRequest() {
        if (SingletonBase<CriMovieManager>.Instance != null) {
            SingletonBase<CriMovieManager>.Instance.Stop();
        }
    }

	public static void SetVolume(float vol)
	{
		if (SingletonBase<CriMovieManager>.Instance != null) {
			SingletonBase<CriMovieManager>.Instance.criMovieController.player.SetVolume (vol);
		}
	}

    private void Initialize() {
        m_binder = new CriFsBinder();
        // With useOriginalMaterial set, the controller renders with this material instead of its
        // own.
        m_outputMaterial = new Material(Shader.Find("CriMana/Yuv2Rgb"));
        criMovieController = gameObject.AddComponent<CriManaMovieController>();
		criMovieController.useOriginalMaterial = true;
        criMovieController.material = m_outputMaterial;

        m_widgetHelper = gameObject.AddComponent<MovieUIWidgetHelper>();
        m_widgetHelper.criMovieController = criMovieController; 

        // Starting in WaitRequest, which does nothing, leaves the machine idle until a request
        // arrives.
        m_proc = new Procedure(WaitRequest);
    }
    private void Termination() {
        m_binder.Dispose();
        m_binder = null;
    }
    protected override void OnSingletonAwake() {
        Initialize();
    }

    protected override void OnSingletonDestroy() {
        Termination();
    }

    void Update() {
        if (m_proc != null) {
            m_proc.Execute();
        }
    }

    private void WaitRequest() {

    }
    private void WaitBind() {
        // Polled every frame. A failed bind leaves m_bindID at 0, so the machine stays in this
        // state and onBindEnd is not called.
        if (m_bindID > 0) {
            if (m_onBindEnd != null) {
                m_onBindEnd();
            }
            m_proc.Func = WaitRequest;
        }
    }
    private void Ready() {
        // A player still playing, or at its end, is stopped first, so a new load issued during
        // playback still proceeds; Error routes to Stop so onPlayEnd still fires.
        if (criMovieController.player.status == CriMana.Player.Status.Stop || criMovieController.player.status == CriMana.Player.Status.Ready) {
            // With playOnStart false, the loaded movie waits in WaitRequest until PlayRequest
            // calls Play.
            if (criMovieController.playOnStart == true) {
                Play();
            } else {
                m_proc.Func = WaitRequest;
            }
        } else if (criMovieController.player.status == CriMana.Player.Status.Playing || criMovieController.player.status == CriMana.Player.Status.PlayEnd) {
            criMovieController.player.Stop();
        } else if (criMovieController.player.status == CriMana.Player.Status.Error) {
            // Statuses not named here, such as those reached while the movie is still being
            // prepared, take no branch, so Ready runs again on the next Update.
            Stop();
        }
    }
    private void Play() {
        if (criMovieController.player.status == CriMana.Player.Status.Stop || criMovieController.player.status == CriMana.Player.Status.Ready) {
            // Seeking to 0 makes every start, replays included, begin at the first frame.
            criMovieController.player.SetSeekPosition(0);
            criMovieController.player.Start();

            // onPlayReady fires as soon as Start is requested, before the status reaches Playing;
            // WaitPlay then waits for that status.
            if (m_onPlayReady != null) {
                m_onPlayReady();
            }
            m_proc.Func = WaitPlay;
        } else if (criMovieController.player.status == CriMana.Player.Status.Error) {
            Stop();
        }
    }
    private void WaitPlay() {
        if (criMovieController.player.status == CriMana.Player.Status.Playing) {
            m_proc.Func = Playing;
        } else if (criMovieController.player.status == CriMana.Player.Status.Error) {
            Stop();
        }
    }
    private void Playing() {
        // Any status other than Playing ends the run; for a movie that does not loop, this is
        // PlayEnd after the last frame.
        if (criMovieController.player.status != CriMana.Player.Status.Playing) {
            Stop();
        }
    }
    private void Stop() {
        m_proc.Func = StopWait;
    }
    private void StopWait() {
        // Every exit funnels through here: stop requests, Error in Ready, Play or WaitPlay, and
        // playback leaving Playing. Each of them fires onPlayEnd once.
        criMovieController.player.Stop();

        if (m_onPlayEnd != null) {
            m_onPlayEnd();
        }

        m_proc.Func = WaitRequest;
    }
    private void BindStart(string cpkPath, UITexture targetTexture, VoidDelegate onBindEndDelegete) {
        // cpkPath is taken relative to CriWare.streamingAssetsPath.
        string path = System.IO.Path.Combine(CriWare.streamingAssetsPath, cpkPath);

        m_widgetHelper.uiWidget = targetTexture;
        m_onBindEnd = onBindEndDelegete;

        // StartCoroutine runs BindCpk up to its first yield at once, so UnbindCpk has already
        // zeroed the old ID before WaitBind is installed; WaitBind therefore cannot fire on the
        // previous binding.
        StartCoroutine(BindCpk(path));
        m_proc.Func = WaitBind;
    }

    private void LoadStart(string movieName, bool playOnStart, bool isLoop, VoidDelegate onPlayReady, VoidDelegate onPlayEnd) {
        criMovieController.playOnStart = playOnStart;
        criMovieController.player.Loop(isLoop);
        // The name is resolved inside the CPK bound to m_binder.
        criMovieController.player.SetFile(m_binder, movieName);

        m_onPlayReady = onPlayReady;
        m_onPlayEnd = onPlayEnd;
        m_proc.Func = Ready;
    }

    private void LoadStart(string bcmPath, UITexture targetTexture, bool playOnStart, bool isLoop, VoidDelegate onPlayReady, VoidDelegate onPlayEnd) {
        m_widgetHelper.uiWidget = targetTexture;
        criMovieController.playOnStart = playOnStart;
        criMovieController.player.Loop(isLoop);
        var data = ABD.GetDataFullPath(bcmPath);
        // When ABD.GetDataFullPath returns data, its savePath is appended to the download path;
        // otherwise bcmPath itself is appended. No binder is passed, so the result names a file
        // directly.
        criMovieController.player.SetFile(null, ABD.GetAssetDownloadPath() + (data != null ? data.savePath : bcmPath));

        m_onPlayReady = onPlayReady;
        m_onPlayEnd = onPlayEnd;
        m_proc.Func = Ready;
    }

    private IEnumerator BindCpk(string path) {
        // Any earlier binding is released first, which also resets m_bindID to 0.
        UnbindCpk();

        CriFsBindRequest request = CriFsUtility.BindCpk(m_binder, path);
        // The bind is awaited across frames, and m_bindID is written only once it is done.
        yield return request.WaitForDone(this);
        if (request.error == null) {
            this.m_bindID = request.bindId;
        } else {
            this.m_bindID = 0;//fail
        }
    }

    private void UnbindCpk() {
        // Skipped when nothing is bound, so calling this twice is harmless.
        if (this.m_bindID > 0) {
            CriFsBinder.Unbind(this.m_bindID);
            this.m_bindID = 0;
        }
    }
}
