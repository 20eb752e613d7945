/// <summary>
/// Event raid.
/// ボス演出
/// </summary>
using UnityEngine;

public class EventRaidBossAppear : SingletonBase<EventRaidBossAppear>
{

	/// <summary>
	/// Executed every Update; Func moves from the empty Init to MovieSkip or null.
	/// </summary>
	private Procedure m_proc = new Procedure();

	public delegate void DelegateEndScene();
	private DelegateEndScene OnEndScene = null;

	const string m_groupName = "EventRaidBossAppear";

	private EventRaidBossAppearView			view			= null;
	private CardDetailModelController		model			= null;
	private EventRaidBossAppearMovieView	moviePlayer		= null;

	private int unitID = 0;
	private int level = 0;
	private bool isRare = false;
	private string movie = string.Empty;
	private bool useMovie = false;
	private bool loadedMovie = false;
	private bool enableBack = false;
	private bool viewOpen = false;

	private BGMType backupBGM;

	/// <summary>
	/// Loads the scene additively, takes its component, and stores the boss data and the end
	/// callback; Start reads these fields, so they must be set before it runs.
	/// </summary>
	public static EventRaidBossAppear CreateAdditiveScene(int unitID, int level, bool isRare, string movie, DelegateEndScene dlgtEnd)
	{
		EventRaidBossAppear scene = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.EventRaidAppear).GetComponent<EventRaidBossAppear>();

		scene.SetBossInfo(unitID, level, isRare, movie);
		scene.OnEndScene = dlgtEnd;

		return scene;
	}

	private void SetBossInfo(int unitID, int level, bool isRare, string movie)
	{
		this.unitID = unitID;
		this.level = level;
		this.isRare = isRare;
		this.movie = movie;
		this.useMovie = !string.IsNullOrEmpty(this.movie);

		// The current BGM is saved and stopped for the movie; DelayViewOpen restarts it unless it
		// is NONE.
		if (this.useMovie)
		{
			this.backupBGM = BgmManager.CurrentBGM;
			BgmManager.EndCurrentBGM();
		}
	}

	void Update()
	{
		m_proc.Execute();
	}

	void Start()
	{
		this.ModelInit();

		if (this.useMovie)
			this.MovieInit();

		// With a movie, the first tap opens the view only after the movie has loaded, and a later
		// tap exits only once enableBack is set. Without a movie, any tap exits at once, even
		// before the view opens.
		this.view.TapEvent.onClick = go => {
			if(this.useMovie)
			{
				if (!this.viewOpen)
				{
					if (this.loadedMovie)
						this.ViewOpen();
				}
				else
				{
					if(this.enableBack)
						this.Exit();
				}
			}
			else
			{
				this.Exit();
			}
		};
	}

	private void ModelInit()
	{
		this.model = CardDetailModelController.Create3DBase();

		this.model.Init( DataContext.GetUnitBaseData( this.unitID ), () => { 
			SeManager.PlaySE( SECommonDef.CARD_OBTAIN_R , false );

			Transform tr = this.model.transform.Find("camera");
			if (tr)
			{
				tr.SetLocalPositionY(0.35f);
				tr.SetLocalPositionZ(-2f);
			}

			// ダイナミックに画像を生成
			this.view.SetBossInfo( this.unitID, this.level, this.isRare, () => { 
				// Renders the model into a texture sized to the TexModel widget, then opens the
				// view.
				this.view.TexModel.mainTexture = this.model.GetRenderTexture( this.view.TexModel.width, this.view.TexModel.height );
				this.ViewOpen();
			});
		} );
	}

	private void ViewOpen()
	{
		// Guards against a second open, since both the model callback and a tap can call this.
		if (this.viewOpen)
			return;

		this.viewOpen = true;

		if (this.useMovie)
		{
			// Invoke takes the method name as a string, so renaming DelayPlayMovie breaks this
			// call.
			Invoke("DelayPlayMovie", 2.0f);
		}
		else
		{
			this.view.Open(() => {
				this.enableBack = true;
			});
		}
	}

	private void MovieInit()
	{
		// The third callback marks the movie as loaded; the last two both set MovieSkip, which
		// then runs on the next Update.
		this.moviePlayer = EventRaidBossAppearMovieView.Create(this.movie, () => { }, () => { this.loadedMovie = true; }, 
			() => { this.m_proc.Func = this.MovieSkip; }, () => { this.m_proc.Func = this.MovieSkip; });
	}

	private void SendMessageBack()
	{
		if (this.enableBack)
			this.Exit();
	}

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();

		m_proc.Func = Init;

		StaticManager.Push(gameObject);

		UIManager.BeginGroup(m_groupName);

		view = UIManager.Instantiate(PanelType.Main,ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_raid_direction.prefab")).GetComponent<EventRaidBossAppearView>();
		
		UIManager.EndGroup();
	}

	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();

		// Undoes what was created on the way in: the movie player, the UI group, the 3D model and
		// finally the StaticManager entry pushed in OnSingletonAwake.
		if(moviePlayer != null) {
			Destroy(moviePlayer.gameObject);
		}
		moviePlayer = null;

		UIManager.ClearGroup( m_groupName );


		if (CardDetailModelController.Inst != null)
		{
			CardDetailModelController.Inst.DestoryModelOnly();
			CardDetailModelController.Inst.Destory3DBase();
		}

		StaticManager.Pop(gameObject);
	}

	private void Init()
	{
	}

	private void Exit()
	{
		// Clearing Func first stops further procedure calls before the callback runs and before
		// the scene is removed by this object's name.
		m_proc.Func = null;
		
		if (OnEndScene != null)
		{
			OnEndScene();
		}

		SceneManager.RemoveScene(this.name);
	}

	private void MovieSkip()
	{
		// Cleared so MovieSkip runs only once.
		m_proc.Func = null;

		if (this.moviePlayer != null)
		{
			Destroy(this.moviePlayer.gameObject);
			this.moviePlayer = null;
		}

		this.DelayViewOpen();
	}
	private void DelayPlayMovie()
	{
		this.moviePlayer.PlayMovie();
	}
	private void DelayViewOpen()
	{
		view.Open(()=>
		{
			enableBack = true;

			if (this.backupBGM != BGMType.NONE)
				BgmManager.StartByType( this.backupBGM );

		});
	}
}
