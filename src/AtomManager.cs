using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// ATOM流入シリアルコードマネージャ.
/// </summary>
public abstract class AtomManager : SingletonBase<AtomManager> {

	/// <summary>
	/// ATOM報酬チェック.
	/// </summary>
	/// <param name="urlScheme">URL scheme.</param>
	/// <param name="resultCallback">Result callback. <c>true</c> when the transaction is complete.</param>
	/// <returns>
	/// <c>true</c>, if atom reward was requestd, <c>false</c> otherwise.
	/// Caluculation may not be proc because of other request process busy.
	/// </returns>
	public abstract bool AtomReward(string urlScheme, Action<bool> resultCallback);

	/// <summary>
	/// Determines whether this instance is request busy.
	/// </summary>
	/// <returns><c>true</c> if this instance is request busy; otherwise, <c>false</c>.</returns>
	public abstract bool IsRequestBusy();

	/// <summary>
	/// Determines whether this instance is postback data ready.
	/// </summary>
	/// <returns><c>true</c> if this instance is reward process ready; otherwise, <c>false</c>.</returns>
	public abstract bool IsRewardProcessReady();


	/// <summary>
	/// Gets a value indicating whether this <see cref="AtomManager"/> is managing URL scheme.
	/// </summary>
	/// <value><c>true</c> if managing URL scheme; otherwise, <c>false</c>.</value>
	public bool ManagingUrlScheme { get; private set; }

	/// <summary>
	/// Gets the custom scheme.
	/// </summary>
	/// <value>The custom scheme.</value>
	public virtual string CustomScheme { get { return "sample.atom"; } }

	/// <summary>
	/// Gets the prefs key custom scheme.
	/// </summary>
	/// <value>The prefs key custom scheme.</value>
	public virtual string PrefsKeyCustomScheme { get { return "AtomScheme"; } }

	/// <summary>
	/// Gets the custom scheme delimiter.
	/// </summary>
	/// <value>The custom scheme delimiter.</value>
	public virtual string CustomSchemeDelimiter { get { return ";"; } }


	/// <summary>
	/// Start this instance.
	/// </summary>
	protected virtual void Start() {
		// Starts the state machine on the first frame; each Update runs whichever step m_Proc.Func
		// currently holds, and a null Func runs nothing.
		m_Proc.Func = Init;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update() {
		m_Proc.Execute();
	}

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	protected virtual void OnApplicationPause(bool pauseStatus) {
		if(!pauseStatus) {
			// back from pause
			if(!IsRequestBusy()) {
				// Returning from background restarts the pipeline so links received while
				// suspended get analysed, but not while a reward request is still in flight, which
				// would send the same link twice.
				m_Proc.Func = Init;
			}
		} else {
			// suspend
		}
	}


	/// <summary>
	/// Gets the URL scheme.
	/// </summary>
	/// <returns>The URL scheme.</returns>
	public string GetURLScheme() {

		string url_scheme = null;

		// The queue is oldest first, because AddURLScheme appends at the end; this returns null
		// when nothing is stored.
		var url_scheme_list = getURLSchemeList();
		if(url_scheme_list != null && url_scheme_list.Length > 0) {
			url_scheme = url_scheme_list[0];
		} else {
			// empty
		}

		return url_scheme;

	}

	/// <summary>
	/// Erases the URL scheme.
	/// </summary>
	/// <param name="url_scheme">URL scheme.</param>
	public void EraseURLScheme(string url_scheme) {

		var url_scheme_list = getURLSchemeList();
		if(url_scheme_list != null && url_scheme_list.Length > 0) {
			// Removes every copy of the value, so duplicate links that were queued are all cleared
			// by one successful claim.
			var list = Array.FindAll<string>(url_scheme_list, s => s != url_scheme);
			setURLSchemeList(list);
		} else {
			// empty
		}

	}

	/// <summary>
	/// Is the initialization process ready.
	/// </summary>
	/// <returns><c>true</c> if ready, <c>false</c> otherwise.</returns>
	public bool IsReady() {
		return AtomHandler.IsReady();
	}

	/// <summary>
	/// Gets the URL scheme number.
	/// </summary>
	/// <returns>The URL scheme number.</returns>
	public int GetURLSchemeNum() {
		var url_scheme_list = getURLSchemeList();
		return url_scheme_list != null ? url_scheme_list.Length : 0;
	}

	/// <summary>
	/// Clears the stored URL scheme.
	/// </summary>
	public void ClearStoredURLScheme() {
		setURLSchemeList(null);
	}

	/// <summary>
	/// Adds the URL scheme.
	/// </summary>
	/// <param name="url_scheme">URL scheme.</param>
	public void AddURLScheme(string url_scheme) {
		
		var url_scheme_list = getURLSchemeList();

		// Appends without checking for duplicates. For example, stored "a;b" plus "c" becomes
		// "a;b;c".
		int index = 0;
		if (url_scheme_list != null && url_scheme_list.Length > 0) {
			index = url_scheme_list.Length;
			Array.Resize<string>(ref url_scheme_list, url_scheme_list.Length + 1);
		} else {
			index = 0;
			url_scheme_list = new string[1];
		}
		url_scheme_list.SetValue(url_scheme, index);
		setURLSchemeList(url_scheme_list);
		
	}

	/// <summary>
	/// Gets the URL scheme list.
	/// </summary>
	/// <returns>The URL scheme list.</returns>
	string[] getURLSchemeList() {
		var url_schemes = AtomHandler.GetURLSchemeList( PrefsKeyCustomScheme );
		if(!string.IsNullOrEmpty(url_schemes)) {
			// Empty entries are dropped, so a stored ";;a;" reads back as just ["a"]. A link that
			// itself contains the delimiter would be split into two entries.
			return url_schemes.Split(new string[]{ CustomSchemeDelimiter }, StringSplitOptions.RemoveEmptyEntries);
		} else {
			return null;
		}
	}

	/// <summary>
	/// Sets the URL scheme list.
	/// </summary>
	/// <param name="urlStrings">URL strings.</param>
	void setURLSchemeList(string[] urlStrings) {
		// An empty or null list is written as an empty string, which getURLSchemeList reads back
		// as null.
		string url_schemes = string.Empty;
		if(urlStrings != null && urlStrings.Length > 0) {
			url_schemes = string.Join(CustomSchemeDelimiter, urlStrings);
		}
		AtomHandler.SetURLSchemeList( PrefsKeyCustomScheme, url_schemes );
	}


	/// <summary>
	/// Init this instance.
	/// </summary>
	void Init() {

		// Set before the native analysis starts so callers can tell that this manager owns the
		// stored links until the queue drains or a claim fails.
		ManagingUrlScheme = true;

		// The scheme, prefs key and delimiter must be handed to the native side before
		// AnalyzeCustomScheme, which uses them to parse the launch link and store it.
		AppPreference.AtomDefinition_setCustomScheme( CustomScheme );
		AppPreference.AtomDefinition_setPrefsKeyCustomScheme( PrefsKeyCustomScheme );
		AppPreference.AtomDefinition_setCustomSchemeDelimiter( CustomSchemeDelimiter );

		// If analysis does not start, Func stays Init and the whole step is retried next frame.
		if(AtomHandler.AnalyzeCustomScheme()) {
			m_Proc.Func = WaitAnalyze;
		}

	}

	/// <summary>
	/// Waits the analyze.
	/// </summary>
	void WaitAnalyze() {
		if(AtomHandler.IsReady()) {
			m_Proc.Func = SendURLScheme;
		}
	}

	/// <summary>
	/// Sends the URL scheme.
	/// </summary>
	void SendURLScheme() {

		// Waits, frame after frame, until the subclass says a reward request can be made.
		if(!IsRewardProcessReady()) {
			return;
		}

		var url_scheme = GetURLScheme();
		if(url_scheme != null) {

			// Claims one link at a time. On completion the link is erased and the next one is
			// tried. On failure the link is kept and ownership is released so that other code can
			// handle it.
			bool result = AtomReward(url_scheme, transactionComplete => {
                if (transactionComplete) {
					// delete one
					EraseURLScheme(url_scheme);
					m_Proc.Func = SendURLScheme;
				} else {
					// ManageURLScheme by AtomManager
					ManagingUrlScheme = false;
				}
			});

			// A request that was accepted parks the state machine until the callback re-arms it; a
			// rejected one leaves Func set, so the same link is retried next frame.
			if(result) {
				m_Proc.Func = null;
			} else {
				// managed by AtomManager
			}

		} else {

			// task end
			m_Proc.Func = null;

			// The queue is empty, so this manager no longer claims the stored links.
			ManagingUrlScheme = false;
		}

	}


	/// <summary>
	/// Raises the singleton awake event.
	/// </summary>
	protected override void OnSingletonAwake() {
	}

	/// <summary>
	/// Raises the singleton destroy event.
	/// </summary>
	protected override void OnSingletonDestroy() {
	}

	Procedure m_Proc = new Procedure(null);

}
