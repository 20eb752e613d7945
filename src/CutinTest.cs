/*
 * Builds a debug panel for previewing battle cut-ins. Awake disables the serialized CutinManager
 * until its debug asset load calls back, then starts BuildScene, which fills a left column of
 * navigation buttons and two center grids of inputs and buttons. Button handlers only store an
 * action in proc_movie, and Update runs it on the next frame and clears it. Each action either
 * reserves and downloads Live2D assets or calls a CutinManager debug request, then slides the
 * panel out. Each request is given DebugUIDisp, and a false result goes through ErrorDialog, whose
 * OK also brings the panel back.
 */
using UnityEngine;
using System.Collections;
using DebugSimpleUI.View;
using Battle.UI;

public class CutinTest : MonoBehaviour
{
    /// <summary>
    /// Serialized reference that Awake dereferences at once, so an unassigned field throws before
    /// anything else runs.
    /// </summary>
    [SerializeField] private CutinManager cutinManager;

    private DebugSimpleUIView debug_ui_view;

    /// <summary>
    /// Holds at most one pending action, so a second click in the same frame replaces the first
    /// before Update runs it.
    /// </summary>
    private System.Action proc_movie;

    private static System.Action euc;

    /// <summary>
    /// Initial text of the live2d input; each Live2D button overwrites it from the input before
    /// queuing its action.
    /// </summary>
    private string inputPilotName = "amuro_ray_live_0002";
    /// <summary>
    /// Initial text of the unit_id input; it is parsed as an int in GetPilotName and in the movie
    /// buttons.
    /// </summary>
    private string unitBid = "10500035";

    private void Awake()
    {
        // Stays disabled until DebugCutinAssetLoad invokes its callback, which re-enables it;
        // BuildScene reads this flag.
        cutinManager.enabled = false;
        CutinManager.DebugCutinAssetLoad(() =>
        {
            cutinManager.enabled = true;
        });
        // Started straight after the load request, so BuildScene can begin before the load
        // callback has fired.
        StartCoroutine(this.BuildScene());
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (proc_movie != null)
        {
            // Cleared after running so each queued action fires exactly once.
            proc_movie();
            proc_movie = null;
        }
    }

    private void OnDestroy()
    {
        // Stops BuildScene if it is still pending, then asks DebugSimpleUIView to remove its UI
        // object.
        this.StopAllCoroutines();
        DebugSimpleUIView.RemoveUIObject();
    }

    /// <summary>
    /// Parses inputId as an int unit id and returns img_p from that unit's base data. For example,
    /// "10500035" looks up unit 10500035. "abc" instead shows an error dialog whose OK closes it,
    /// and the method returns an empty string, which every caller treats as a signal to stop.
    /// </summary>
    private string GetPilotName( string inputId )
    {
        int unit_id = -1;
        if (!int.TryParse(inputId, out unit_id))
        {
			CommonDialog.ShowOKDialog( "Error", "データ読み込み失敗", "OK", null, 
				() => 
				{
					CommonDialog.ClosePeekDialog();
				});
            return string.Empty;
        }

		SSvUnitBaseData unit_bonus = DataContext.GetUnitBaseData(unit_id);
        return unit_bonus.img_p;
    }

    /// <summary>
    /// カットイン発動リクエスト
    /// </summary>
    private void DebugSkillCutinRequest( bool isenemy )
    {
        // Queues the model, texture and motion files for the typed name; ReserveDownload then
        // fetches them before making the request, and shows ErrorDialog when the request returns
        // false.
        SimpleDownloader.Manager.ReserveFile( AssetPathUtil.PilotToLive2dModelPath( inputPilotName ) );
        SimpleDownloader.Manager.ReserveFile( AssetPathUtil.PilotToLive2dTexturePath( inputPilotName ) );
        SimpleDownloader.Manager.ReserveFile( AssetPathUtil.PilotToLive2dMotionPath( inputPilotName ) );

        // asset load
        SimpleDownloader.Manager.ReserveDownload( ( state ) =>
        {
            if( !CutinManager.DebugSkillCutinRequest( inputPilotName, isenemy, DebugUIDisp ) )
            {
                this.ErrorDialog();
            }
        }, true );
    }

    /// <summary>
    /// カットイン発動リクエスト
    /// </summary>
    private void DebugSkillCutinRequestNormal( bool isenemy )
    {
        // Resolves the pilot name from unitBid again when the deferred action runs; an empty
        // result aborts before any file is reserved.
        string pName = this.GetPilotName( unitBid );
        if( string.IsNullOrEmpty( pName ) )
        {
            return;
        }

        SimpleDownloader.Manager.ReserveFile( AssetPathUtil.PilotToLive2dModelPath( pName ) );
        SimpleDownloader.Manager.ReserveFile( AssetPathUtil.PilotToLive2dTexturePath( pName ) );
        SimpleDownloader.Manager.ReserveFile( AssetPathUtil.PilotToLive2dMotionPath( pName ) );

        // asset load
        SimpleDownloader.Manager.ReserveDownload( ( state ) =>
        {
            if( !CutinManager.DebugSkillCutinRequestNormal( pName, isenemy, DebugUIDisp ) )
            {
                this.ErrorDialog();
            }
        }, true );
    }

    private IEnumerator BuildScene()
    {
        // When CutinManager is still disabled, this yields a single frame and then continues
        // building whether or not the load callback has fired.
        if( !cutinManager.enabled )
        {
            yield return null;
        }
        // Key of the second center grid; the left-column buttons and the copy and paste logic
        // compare against it to decide which input is active.
        string cutin_key = "cutin_key";

        debug_ui_view = DebugSimpleUIView.InstantiatePanel();
        debug_ui_view.SetCenterBgColor( Color.grey );
        debug_ui_view.SetLeftBgColor( Color.grey );
        // Registered without a key; the left column and the last line of this method select it as
        // Default_Center_Grid.
        debug_ui_view.AddCenterGrid( ( grid_view ) =>
        {
            grid_view.SetText( "Live2Dカットイン" );
            grid_view.AddInput( "live2d", inputPilotName, "ライブ2Dカットイン名を入れてください。" );
            grid_view.AddButton( "カットイン演出表示\n(Player)", ( button, go ) =>
            {
                // Reads the input at click time into inputPilotName, which DebugSkillCutinRequest
                // uses; empty text queues nothing.
                inputPilotName = grid_view.GetInputText( "live2d" );
                if( string.IsNullOrEmpty( inputPilotName ) )
                {
                    return;
                }

                // Deferred to Update; the action requests the cut-in and slides the panel out, and
                // DebugUIDisp is what slides it back.
                proc_movie = () =>
                {
                    this.DebugSkillCutinRequest( false );
                    debug_ui_view.MoveOutAll();
                };
            } );
            grid_view.AddButton( "カットイン演出表示\n(Enemy)", ( button, go ) =>
            {
                inputPilotName = grid_view.GetInputText( "live2d" );
                if( string.IsNullOrEmpty( inputPilotName ) )
                {
                    return;
                }

                proc_movie = () =>
                {
                    this.DebugSkillCutinRequest( true );
                    debug_ui_view.MoveOutAll();
                };
            } );
        }, null, null );

        debug_ui_view.AddCenterGrid( ( grid_view ) =>
        {
            grid_view.SetText( "カットイン" );
            grid_view.AddInput( "unit_id", unitBid, "ユニットIDを入れてください。" );
            grid_view.AddButton( "カットイン演出表示\n(Player)", ( button, go ) =>
            {
                unitBid = grid_view.GetInputText( "unit_id" );
                if( string.IsNullOrEmpty( unitBid ) )
                {
                    return;
                }

                // Checks the unit id at click time, so a non-numeric id shows the error dialog
                // instead of queuing an action.
                string pilotid = this.GetPilotName( unitBid );
                if( string.IsNullOrEmpty( pilotid ) )
                {
                    return;
                }

                proc_movie = () =>
                {
                    this.DebugSkillCutinRequestNormal( false );
                    debug_ui_view.MoveOutAll();
                };
            } );
            grid_view.AddButton( "カットイン演出表示\n(Enemy)", ( button, go ) =>
            {
                unitBid = grid_view.GetInputText( "unit_id" );
                if( string.IsNullOrEmpty( unitBid ) )
                {
                    return;
                }

                string pilotid = this.GetPilotName( unitBid );
                if( string.IsNullOrEmpty( pilotid ) )
                {
                    return;
                }

                proc_movie = () =>
                {
                    this.DebugSkillCutinRequestNormal( true );
                    debug_ui_view.MoveOutAll();
                };
            } );
            grid_view.AddButton( "Ωクロスカットイン\nムービー再生(Player)", ( button, go ) =>
            {
                unitBid = grid_view.GetInputText( "unit_id" );
                if( string.IsNullOrEmpty( unitBid ) )
                {
                    return;
                }

                proc_movie = () =>
                {
                    // Parses the trimmed text, so " 10500035 " gives 10500035; these movie buttons
                    // do not go through GetPilotName, so the text reaches int.Parse directly.
                    if( !CutinManager.DebugCutinMovie( int.Parse( unitBid.Trim() ), DebugUIDisp ) )
                    {
                        this.ErrorDialog();
                    }

                    debug_ui_view.MoveOutAll();
                };
            } );
            grid_view.AddButton( "VS　Ω必殺ムービー\n再生(Player)", ( button, go ) =>
            {
                unitBid = grid_view.GetInputText( "unit_id" );
                if( string.IsNullOrEmpty( unitBid ) )
                {
                    return;
                }

                proc_movie = () =>
                {
                    // The bool selects the variant named on the button: this one passes true, and
                    // the NORMAL button below passes false.
                    if( !CutinManager.DebugOmegaCutinMovie( int.Parse( unitBid.Trim() ), true, DebugUIDisp ) )
                    {
                        this.ErrorDialog();
                    }

                    debug_ui_view.MoveOutAll();
                };
            } );
            grid_view.AddButton( "NORMAL　Ω必殺\nムービー再生(Player)", ( button, go ) =>
            {
                unitBid = grid_view.GetInputText( "unit_id" );
                if( string.IsNullOrEmpty( unitBid ) )
                {
                    return;
                }

                proc_movie = () =>
                {
                    if( !CutinManager.DebugOmegaCutinMovie( int.Parse( unitBid.Trim() ), false, DebugUIDisp ) )
                    {
                        this.ErrorDialog();
                    }

                    debug_ui_view.MoveOutAll();
                };
            } );
        }, null, cutin_key );

        debug_ui_view.AddLeftGrid( ( grid_view ) =>
        {
            grid_view.AddButton( "Live2Dカットイン", ( buttonView, go ) =>
            {
				debug_ui_view.SetCurrentCenterGrid( "Default_Center_Grid" );
			});
			grid_view.AddButton( "カットイン", ( buttonView, go ) =>
			{
				debug_ui_view.SetCurrentCenterGrid( cutin_key );
			}
			);
            grid_view.AddButton( "コピー", ( buttonView, go ) =>
            {
                string copy_str = string.Empty;
                string cur_grid = debug_ui_view.GetCurentCenterGridKey();
                // Copies from whichever input belongs to the visible center grid: unit_id when it
                // is cutin_key, live2d otherwise. Empty text is not copied.
                if( cur_grid == cutin_key )
                {
                    copy_str = debug_ui_view.GetInputText( "unit_id" );
                }
                else
                {
                    copy_str = debug_ui_view.GetInputText( "live2d" );
                }

                if( !string.IsNullOrEmpty( copy_str ) )
                {
                    Clipboard.SetTextToClipboard( copy_str );
                }
			});
			grid_view.AddButton( "ペースト", ( buttonView, go ) =>
			{
				// Pastes the system clipboard into the visible grid's input, using the same key
				// test as Copy; an empty clipboard changes nothing.
				if( !string.IsNullOrEmpty( GUIUtility.systemCopyBuffer ) )
				{
                    string cur_grid = debug_ui_view.GetCurentCenterGridKey();
                    if( cur_grid == cutin_key )
                    {
                        debug_ui_view.SetInputText( "unit_id", GUIUtility.systemCopyBuffer );
                    }
                    else
                    {
                        debug_ui_view.SetInputText( "live2d", GUIUtility.systemCopyBuffer );
                    }
				}
			});
			grid_view.AddButton( "タイトルに戻る", ( buttonView, go ) =>
			{
				SceneManager.ReturnToScene( SceneManager.SceneList.Title, SceneManager.Type.Object );
			}, DebugSimpleUIViewButton.BtnColor.Red);
		}, null, null);
        // Shows the Live2D grid first.
        debug_ui_view.SetCurrentCenterGrid( "Default_Center_Grid" );
    }

    /// <summary>
    /// Slides the panel back in and closes the top dialog; it is passed to every CutinManager debug
    /// call and run by ErrorDialog's OK handler.
    /// </summary>
    private void DebugUIDisp()
    {
        debug_ui_view.MoveInAll();
        CommonDialog.ClosePeekDialog();
    }

	/// <summary>
	/// Shows an OK dialog whose handler calls DebugUIDisp, which restores the panel and closes this
	/// dialog.
	/// </summary>
	private void ErrorDialog()
	{
		CommonDialog.ShowOKDialog( "Error", "設定がない\nまたは\nデータ読み込み失敗", "OK", 
			() =>
			{
				this.DebugUIDisp();
			},
			null );
	}
}
