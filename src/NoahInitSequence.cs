/*
 * Runs a per-frame procedure that waits for the Noah facade to connect and then asks it once to
 * set the GUID. Start installs Init as the procedure's function, Update calls Execute every frame,
 * and resuming from pause installs Init again. Init clears the function when Noah is unavailable
 * or the GUID is already set. Otherwise it calls SetGUID, subscribes to the completion event and
 * parks on an empty wait step until the result arrives.
 */
using NoahUnity;

public class NoahInitSequence : SingletonBase<NoahInitSequence>
{
	private Procedure m_Proc = new Procedure();

	private void Start()
	{
		m_Proc.Func = Init;
	}

	private void Update()
	{
		m_Proc.Execute();
	}

	public void OnApplicationPause(bool flag)
	{
		if (!flag)
		{
			m_Proc.Func = Init;
		}
	}

	protected override void OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
	}

	protected virtual void OnSetGUIDSuccess(string noahID)
	{
	}

	private void Init()
	{
		if (SysNoahFacade.IsNoahUnavailable == true)
		{
			m_Proc.Func = null;
			return;
		}
		if (SysNoahFacade.Instance.Connected == false)
		{
		    return;
		}
		if (SysNoahFacade.Instance.HasSetGUID == true)
		{
			m_Proc.Func = null;
		}
		else
		{
			// With an empty or null GUID nothing changes, so Init is retried on the next frame.
			if (string.IsNullOrEmpty(SysNoahFacade.Instance.GUID) == false)
			{
				SysNoahFacade.Instance.SetGUID();
				SysNoahFacade.Instance.OnSetGUIDCompleted += OnSetGUIDCompleted;
				m_Proc.Func = WaitSetGUID;
			}
		}
	}

	private void WaitSetGUID()
	{
		// Do nothing.
	}

	private void OnSetGUIDCompleted(Noah.ResultState resultState)
	{
		// Unsubscribing first means a later SetGUID started from Init cannot raise this handler
		// twice.
		SysNoahFacade.Instance.OnSetGUIDCompleted -= OnSetGUIDCompleted;

		switch (resultState)
		{
			case Noah.ResultState.SUCCESS:			// 成功
				// Success hands control back to Init so the facade state is checked again; only
				// COMPLETELY calls OnSetGUIDSuccess.
				m_Proc.Func = Init;
				break;
			case Noah.ResultState.COMPLETELY:		// 既に設定済み
				if (string.IsNullOrEmpty(SysNoahFacade.NoahID) == false)
				{
					OnSetGUIDSuccess(SysNoahFacade.NoahID);
				}
				m_Proc.Func = null;
				break;
			case Noah.ResultState.NGWORD:			// NGワード
				m_Proc.Func = null;
				break;
		}
	}
}
