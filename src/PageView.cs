/*
 * Shows a sequence of pages through a ring of three slot containers under one root container, so
 * only three page objects ever exist. The current slot sits at the origin and its neighbours sit
 * one page offset to either side. Setup must run first to pick the root and compute the offset;
 * Restart then waits for any slide to end and fills the current slot and its neighbours.
 * MovePrevPage and MoveNextPage turn nowId around the ring, reload the slot that falls off as the
 * new neighbour, re-lay the slots and slide the root. Page content comes from the callbacks:
 * onUpdatePage is tried first, and onUpdatePageAsync runs as a coroutine otherwise.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ページビュークラス
/// </summary>
public class PageView : MonoBehaviour
{
	#region Delegate Declaraton
	public delegate void SetupPageDelegate( int page ,Transform container );
	/// <summary>
	/// Returning true means the page is fully updated; false passes the update on to
	/// onUpdatePageAsync.
	/// </summary>
	public delegate bool UpdatePageDelegate( int page ,Transform container );
	public delegate IEnumerator UpdatePageAsyncDelegate( int page ,Transform container );
	public delegate void ActivatePageDelegate( int page ,Transform container );
	public delegate void DeactivatePageDelegate( int page ,Transform container );
	#endregion
	
	#region Struct Declaration
	/// 
	/// ページ情報
	/// 
	protected struct PageInfo
	{
		/// 
		/// ページ番号
		/// 
		public int				page;
		/// 
		/// 記事のコンテナ
		/// 
		public Transform		container;
		/// 
		/// コルーチン
		/// 
		public Coroutine		coroutine;
	}
	#endregion

	#region Enumeration
	/// 
	/// 記事増減方向
	/// 
	public enum Orientation : int
	{
		/// 
		/// 横方向
		/// 
		Horizontal		= 0,
		/// 
		/// 縦方向
		/// 
		Vertical		= 1,
	}
	#endregion

	#region Delegate Instance
	/// 
	/// ページセットアップと呼び出すデリゲート
	/// 
	public SetupPageDelegate		onSetupPage;
	/// 
	/// ページ更新時に呼び出すデリゲート
	/// 
	public UpdatePageDelegate		onUpdatePage;
	/// 
	/// ページ更新時に呼び出すデリゲート
	/// 
	public UpdatePageAsyncDelegate	onUpdatePageAsync;
	/// 
	/// ページが活性状態になる時に呼び出すデリゲート
	/// 
	public ActivatePageDelegate		onActivatePage;
	/// 
	/// ページが非活性になる時に呼び出すデリゲート
	/// 
	public DeactivatePageDelegate	onDeactivatePage;
	#endregion

	#region Field
	/// <summary>
	/// Ring size: the current page plus one neighbour on each side.
	/// </summary>
	private static readonly	int				maxPageInfo	= 3;

	/// 
	/// 移動にかかる秒数
	/// 
	[SerializeField]
	protected			float				duration	= 0.5f;
	/// 
	/// 記事の載っているコンテナ
	/// 
	[SerializeField]
	protected			Transform			container;
	/// 
	/// ページのサイズ
	/// 
	[SerializeField]
	protected			Vector2				pageSize;
	/// 
	/// 記事を重ねる方向
	/// 
	[SerializeField]
	protected			Orientation			orientation;
	/// 
	/// 非活性の記事は非表示にするか
	/// 
	[SerializeField]
	protected			bool				hideInInactive	= true;
	/// 
	/// コンテナオブジェクトをループさせるか
	/// 
	[SerializeField]
	protected			bool				isLoopable;
	/// 
	/// ページとページの間隔
	/// 
	protected			Vector3				offset;
	/// 
	/// 記事の最大数
	/// 
	protected			int					maxPage;
	/// 
	/// 今の記事番号
	/// 
	protected			int					nowId;
	/// 
	/// ページ情報
	/// 
	protected			PageInfo[]			pageList	= new PageInfo[maxPageInfo];
	/// 
	/// 初期化済みか
	/// 
	protected			bool				isStarted;
	/// 
	/// 移動中か
	/// 
	protected			bool				isMoving;
	#endregion
	
	#region Property
	/// 
	/// 記事の最大数
	/// 
	public	int				MaxPage		{ get { return maxPage; } }
	
	/// 
	/// 記事No
	/// 
	public	int				NowPage
	{
		get
		{
			int page	= pageList[nowId].page;
			// Before Restart the slot still holds the -1 marker, which is reported as page 0.
			return (page < 0) ? 0 : page;
		}
	}
	
	/// 
	/// ルートコンテナ
	/// 
	public	Transform		RootContainer	{ get { return container; } }
	
	/// 
	/// 表示しているページのコンテナ
	/// 
	public	Transform		NowContainer	{ get { return pageList[nowId].container; } }
	
	/// 
	/// 初期化済みか
	/// 
	public	bool			IsStarted		{ get { return isStarted; } }
	
	/// 
	/// 移動中か
	/// 
	public	bool			IsMoving		{ get { return isMoving; } }
	
	/// 
	/// 記事更新中か
	/// 
	public	bool			IsUpdating		{ get { return pageList[nowId].coroutine != null; } }
	
	/// 
	/// 重ねる方向
	/// 
	public	Orientation		PageOrientation	{ get { return orientation; } }
	#endregion


	#region MonoBehaviour Implementation
	private void Awake()
	{
		for ( int i = 0; i < pageList.Length; i++ )
		{
			// -1 marks a slot with no page assigned; the move methods and ActivatePage test for
			// it.
			pageList[i].page				= -1;
			pageList[i].container			= null;
			pageList[i].coroutine			= null;
		}
	}
	#endregion
	
	#region Method
	/// 
	/// 初期化
	/// 
	/// ページオブジェクトのルートになるコンテナ
	/// 
	/// PageViewの子オブジェクトがページオブジェクトのコンテナになる
	/// containerを指定しなかった場合自動で作る。
	/// 
	public void Setup( Transform container = null )
	{
		if ( container != null ) this.container			= container;
		
		if ( this.container == null )
		{
			GameObject go								= new GameObject();
			go.name										= "_root_container";
			go.layer									= gameObject.layer;
			this.container								= go.transform;
			this.container.parent						= transform;
			this.container.localPosition				= Vector3.zero;
			this.container.localScale					= Vector3.one;
		}
		
		// Next pages go right for Horizontal and down for Vertical; for example, pageSize
		// (800,600) gives (800,0,0) or (0,-600,0).
		offset.x										= ( orientation == Orientation.Horizontal ) ? pageSize.x : 0f;
		offset.y										= ( orientation == Orientation.Vertical ) ? -pageSize.y : 0f;
		offset.z										= 0f;

		// Starts at the middle slot; all slot arithmetic is modulo maxPageInfo, so slots 0 and 2
		// become its neighbours.
		nowId											= 1;
	}
	
	/// 
	/// 開始する
	/// 
	/// ページの数
	/// 開始時のページ番号。デフォルトは0
	public void Restart( int maxPage ,int startPage = 0 )
	{
		// Runs as a coroutine so that a slide in progress finishes first; IsStarted turns true
		// only once it completes.
		StartCoroutine( RestartWaitMoving( maxPage ,startPage ) );
	}
	
	/// 
	/// 前の記事へ
	/// 
	/// 遷移させるかのフラグ
	public void MovePrevPage( bool isTween = true )
	{
		// Ignored while the current page's async update or a slide is running.
		if ( ( pageList[nowId].coroutine != null ) || isMoving ) return;
		
		int page										= pageList[nowId].page;
		
		if ( page == -1 )						return;
		// Without looping, or with a single page, the first page is the end.
		if ( !( ( maxPage > 1 ) && isLoopable ) && ( page - 1 < 0 ) ) return;

		int prevId										= nowId;
		// Steps back around the ring and through the pages; for example, slot 1 becomes 0, and
		// page 0 of 5 becomes 4 when looping.
		nowId											= ( nowId + maxPageInfo - 1 ) % maxPageInfo;
		page											= ( page + maxPage - 1 ) % maxPage;
		
		UpdatePage( nowId ,page );
		ActivatePage( nowId ,true );
		
		// The slot two steps back is the old next slot; it is reused to hold the new previous
		// page.
		if ( ( ( maxPage > 1 ) && isLoopable ) || ( page - 1 >= 0 ) )
		{
			int prevPageId								= ( nowId + maxPageInfo - 1 ) % maxPageInfo;
			page										= ( page + maxPage - 1 ) % maxPage;
			
			UpdatePage( prevPageId ,page );
		}
		
		// Slots are laid out around the page being left, which stays at the origin while the root
		// resets to zero; the slide then carries the new page into view.
		RearrangeContainer( prevId );
		TransitionPage( prevId ,nowId ,isTween );
	}
	
	/// 
	/// 次の記事へ
	/// 
	/// 遷移させるか
	public void MoveNextPage( bool isTween = true )
	{
		if ( ( pageList[nowId].coroutine != null ) || isMoving ) return;

		int page										= pageList[nowId].page;
		
		if ( page == -1 )						return;
		// Without looping, or with a single page, the last page is the end.
		if ( !( ( maxPage > 1 ) && isLoopable ) && ( page + 1 >= maxPage ) ) return;

		int prevId										= nowId;
		nowId											= ( nowId + 1 ) % maxPageInfo;
		page											= ( page + 1 ) % maxPage;

		UpdatePage( nowId ,page );
		ActivatePage( nowId ,true );
		
		// The slot after the new one is the old previous slot, reloaded with the page beyond.
		if ( ( ( maxPage > 1 ) && isLoopable ) || ( page + 1 < maxPage ) )
		{
			int nextPageId								= ( nowId + 1 ) % maxPageInfo;
			page										= ( page + 1 ) % maxPage;
			
			UpdatePage( nextPageId ,page );
		}

		RearrangeContainer( prevId );
		TransitionPage( prevId ,nowId ,isTween );
	}
	#endregion


	#region Method
	/// 
	/// リスタートの待機処理
	/// 
	/// ページ数
	/// 開始ページ
	/// コルーチン
	private IEnumerator RestartWaitMoving( int maxPage ,int startPage )
	{
		while ( isMoving ) yield return null;
		
		// Clamps the start to the last page, so 7 with 5 pages becomes 4; with no pages it gives
		// 0.
		startPage									= (maxPage > 0) ? Mathf.Min( startPage ,maxPage - 1 ) : 0;
		this.maxPage								= maxPage;

		// Clearing the page numbers makes UpdatePage reload every slot even when it holds the same
		// page; the containers are kept and reused.
		for ( int i = 0; i < pageList.Length; i++ )
		{
			pageList[i].page						= -1;
		}
		
		UpdatePage( nowId ,startPage );
		ActivatePage( nowId ,true );
		
		if ( maxPage > 1 )
		{
			if( ( isLoopable || ( startPage - 1 >= 0 ) ) )
			{
				int prevPageId						= ( nowId + maxPageInfo - 1 ) % maxPageInfo;
				int prevPage						= ( startPage + maxPage - 1 ) % maxPage;
				
				UpdatePage( prevPageId ,prevPage );
			}

			if ( isLoopable || ( startPage + 1 < maxPage ) )
			{
				int nextPageId						= ( nowId + 1 ) % maxPageInfo;
				int nextPage						= ( startPage + 1 ) % maxPage;
				
				UpdatePage( nextPageId ,nextPage );
			}
		}
		
		// Puts the current slot at the origin with the root at zero.
		RearrangeContainer( nowId );
		
		isStarted									= true;
	}
	
	/// 
	/// 最初の出力配置に戻す
	/// 
	/// 記事ID
	private void RearrangeContainer( int id )
	{
		container.localPosition						= Vector3.zero;
		
		if ( pageList[id].container != null )
		{
			pageList[id].container.localPosition	= Vector3.zero;
		}
		
		// maxPageInfo >> 1 is 1, so one slot is placed on each side; with three slots, every slot
		// gets a position.
		for ( int i = 1; i <= ( maxPageInfo >> 1 ); i++ )
		{
			int nextId								= ( id + i ) % maxPageInfo;
			if ( pageList[nextId].container != null )
			{
				pageList[nextId].container.localPosition
														= offset * i;
			}

			int prevId								= ( id + maxPageInfo - i ) % maxPageInfo;
			if ( pageList[prevId].container != null )
			{
				pageList[prevId].container.localPosition
														= -offset * i;
			}
		}
	}
	
	/// 
	/// 指定ページへの遷移開始
	/// 
	/// 今見えているページ
	/// 遷移させたいページ
	/// 遷移させるか
	private void TransitionPage( int prevId ,int nextId ,bool isTween )
	{
		if ( isTween )
		{
			// Blocks moves and makes Restart wait until the tween's finish handler clears it.
			isMoving								= true;

			// Sliding the root to the negative of the target slot's local position brings that
			// slot to the zero point of the root's parent; a slot at (800,0,0) leaves the root at
			// (-800,0,0).
			TweenPosition tween						= TweenPosition.Begin
															( container.gameObject ,duration ,-pageList[nextId].container.localPosition );
			tween.method							= UITweener.Method.EaseOut;
			
			// Added as one-shot so the handler runs only for this tween; the page being left is
			// deactivated only after it has slid away.
			EventDelegate.Add( tween.onFinished
					,delegate()
					{
						ActivatePage( prevId ,false );
						isMoving					= false;
					}
					,true );
		} 
		else 
		{
			container.localPosition					= -pageList[nextId].container.localPosition;
			ActivatePage( prevId ,false );
		}
	}

	/// 
	/// ページの活性化フラグ設定
	/// 
	/// ページのID
	/// 設定するフラグ
	private void ActivatePage( int id ,bool tf )
	{
		// Empty or unbuilt slots are skipped, so no callback fires for them.
		if ( ( pageList[id].page == -1 )
			|| ( pageList[id].container == null ) )			return;
		
		// Visibility follows the flag only when hideInInactive is set; the callbacks fire either
		// way.
		if ( hideInInactive ) pageList[id].container.gameObject.SetActive( tf );
		
		if ( tf )
		{
			if ( onActivatePage != null )
				onActivatePage( pageList[id].page ,pageList[id].container );
		}
		else
		{
			if ( onDeactivatePage != null )
				onDeactivatePage( pageList[id].page ,pageList[id].container );
		}
	}

	/// 
	/// ページコンテナの初期化
	/// 
	/// ページID
	/// ページ番号
	private void BuildPage( int id ,int page )
	{
		GameObject go								= new GameObject();
		go.name										= "_page" + id + "_container";
		go.layer									= container.gameObject.layer;
		
		Transform tran								= go.transform;
		tran.parent									= container;
		tran.localPosition							= Vector3.zero;
		tran.localScale								= Vector3.one;
		
		if ( hideInInactive ) go.SetActive( false );
		
		if ( onSetupPage != null )
		{
			// onSetupPage sees only the first page assigned to this slot; later pages arrive only
			// through the update callbacks.
			onSetupPage( page ,tran );
		}
		
		pageList[id].container						= tran;
	}

	/// 
	/// ページの更新
	/// 
	/// ページID
	/// ページ番号
	private void UpdatePage( int id ,int page )
	{
		// Does nothing when the slot already holds this page.
		if ( pageList[id].page != page )
		{
			if ( pageList[id].container == null )
			{
				BuildPage( id ,page );
			}
			
			pageList[id].page						= page;
			
			// The synchronous handler is skipped while an async update on this slot is pending; a
			// false result from it falls through to the coroutine path.
			if ( onUpdatePage != null
				&& ( pageList[id].coroutine == null )
				&& onUpdatePage( page ,pageList[id].container ) ) return;
			
			StartCoroutine( UpdatePageAsync( id ,page ) );
		}
	}
	
	/// 
	/// UpdatePage中に別のUpdatePageが起きたらwaitさせる
	/// 
	private IEnumerator UpdatePageAsync( int id ,int page )
	{
		while ( pageList[id].coroutine != null ) yield return null;
		
		if ( onUpdatePageAsync != null )
		{
			// Storing the coroutine makes IsUpdating true and blocks moves until the async handler
			// ends.
			pageList[id].coroutine					= StartCoroutine
															( onUpdatePageAsync( page ,pageList[id].container ) );
	
			yield return pageList[id].coroutine;
		}
	
		pageList[id].coroutine						= null;
	}
	#endregion
}
