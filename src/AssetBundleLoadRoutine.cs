using UnityEngine ;
using System.Collections ;
using System.Collections.Generic ;


public class AssetBundleLoadRoutine : MonoBehaviour
{
    bool m_Error = false ;
    List<DownloadData> m_List = new List<DownloadData>() ;

    DownloadData m_CurrentLoadData = null;

    Procedure m_Proc = new Procedure() ;

    void Update()
    {
        m_Proc.Execute() ;
    }

    void OnDestroy()
    {
        Clear();
    }

    void Init()
    {
        m_CurrentLoadData = m_List[0] ;
        this.StartCoroutine( Load( m_CurrentLoadData ) );
        m_Proc.Func = Wait ;
    }

    void Wait()
    {
    }

	void Success()
	{
		m_CurrentLoadData = null;
		m_List.RemoveAt( 0 );
		if( m_List.Count <= 0 ) {
			m_Proc.FuncExec = Finish;
		} else {
			m_Proc.FuncExec = Init;
		}
	}

	void Error()
	{
        m_CurrentLoadData = null;
        // Unlike Success, this step does not remove the failed entry, so Rest still counts it
        // after the run stops.
        m_Error = true ;
		m_Proc.FuncExec = Finish;
	}

	void Finish()
	{
        m_Proc.Func = null ;
	}

    public int Rest
    {
        get
        {
            return m_List.Count ;
        }
    }

    public bool IsLoading
    {
        get
        {
            return !( m_Proc.Func == null);
        }
    }

    public bool IsError
    {
        get
        {
            return m_Error ;
        }
    }

    public void Clear()
    {
        StopAllCoroutines();
        if (m_CurrentLoadData != null)
        {
            m_CurrentLoadData.CheckState();
        }
        m_Error = false;
        m_List.Clear();
        m_Proc.Func = null ;
        m_CurrentLoadData = null;
    }

    /// <summary>
    /// Does nothing if the queue is empty or a run is active. m_Error is cleared only when a new
    /// run actually starts.
    /// </summary>
    public void LoadStart()
    {
        if( m_List.Count <= 0 )
        {
            return;
        }

        if( m_Proc.Func != null )
        {
            return;
        }

        m_Proc.Func = Init;
        m_Error = false;
    }

    public void AddLoad( DownloadData data )
    {
        if (data == null)
        {
            return;
        }
        m_List.Add( data ) ;
    }

    IEnumerator Load( DownloadData data )
    {
        if (data.FileName == "card_detail_parts.png")
        {
            Debug.Log("!");
        }
        // Reads from the local WWW data path. Single entries carry the same .unity3d suffix as the
        // downloaded file.
        string FilePath = ABD.GetWWWDataPath() + data.savePath;

        if( data.type == ABType.Single)
        {
            FilePath = FilePath + ".unity3d";
        }
            
        using( WWW www = new WWW( FilePath ) )
        {
            data.state = DownloadData.STATE.LOADING ;

            yield return www;
            
            if( www != null && www.error == null )
            {
                if( data.type == ABType.Package )
                {
                    data.bytes = www.bytes ;
                    data.state = DownloadData.STATE.LOADED ;
                }
                else
                {
                    data.asset = www.assetBundle ;
                    data.state = DownloadData.STATE.LOADED ;
                }

                // The entry's callback runs once after a successful load and is then cleared, so a
                // later load of the same entry does not call it again.
                if( data.dlgt != null )
                {
                    data.dlgt(data);
                    data.dlgt = null;
                }

                m_Proc.FuncExec = Success;
            }
            else
            {
                data.state = DownloadData.STATE.LOAD_ERROR ;
                m_Proc.FuncExec = Error;
            }
        }
    }
}
