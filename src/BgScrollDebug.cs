/*
 * Pans MainCamera sideways each frame in the direction picked with an on-screen debug button,
 * wrapping between two limits, and while CharaRotFlag is set turns every object named "chara_..."
 * to player rotation. OnSingletonAwake reads MainCamera and hands its transform to RotPosUtility,
 * so MainCamera must be assigned before this singleton wakes.
 */
using UnityEngine;

public class BgScrollDebug : SingletonBase< BgScrollDebug >
{
    [SerializeField]
    public Camera MainCamera;
    [SerializeField]
    public bool CharaRotFlag;
    [SerializeField]
    public float DebugCameraDeltaX = 0.04f;

    public bool IsScrollDebug { get; private set; }

    protected override void OnSingletonAwake()
    {
        this.cameraBaseX = this.MainCamera.transform.position.x;
        RotPosUtility.SetDebugCamera( this.MainCamera.transform );
        this.IsScrollDebug = true;
    }

    protected override void OnSingletonDestroy()
    {
    }

    public void Update()
    {
        Vector3 cameraPos = this.MainCamera.transform.position;
        switch( this.debugScroll )
        {
            case DebugScrollStatus.Right:
                // Right lowers x and Left raises it by DebugCameraDeltaX per second, e.g. 0.04
                // over a 0.5 s frame moves 0.02.
                cameraPos.x += -this.DebugCameraDeltaX * Time.deltaTime;
                break;

            case DebugScrollStatus.Left:
                cameraPos.x += +this.DebugCameraDeltaX * Time.deltaTime;
                break;
        }
        
        // Falling below -13.5 jumps to 10 and passing 10 jumps to -13.5; a jump to exactly 10 is
        // not caught by the second test.
        if( cameraPos.x < -13.5f ) cameraPos.x = 10;
        if( cameraPos.x >  10f ) cameraPos.x = -13.5f;
        
        this.MainCamera.transform.position = cameraPos;

        if( this.CharaRotFlag )
        {
            GameObject[] gameObjects = GameObject.FindObjectsOfType<GameObject>();
            foreach( var g in gameObjects )
            {
                if( g.name.StartsWith( "chara_" ) )
                {
                    RotPosUtility.CharaTypeRotation( g.transform, eCharaType.PLAYER );
                }
            }
        }
    }
    
    [SerializeField]
    public bool IsDebugGUI;
    
    private enum DebugScrollStatus
    {
        Right,  // 画面右方向へ移動.
        None,
        Left    // 画面左方向へ移動.
    }
    private DebugScrollStatus debugScroll = DebugScrollStatus.None;
    
    public void OnGUI()
    {
        if( this.IsDebugGUI == false ) return;
        
        const int Size = 60;
        Rect r = new Rect( Screen.width - Size, 100, Size, Size );
        DebugScrollStatus[] roll = new DebugScrollStatus[]
        {
            DebugScrollStatus.None,
            DebugScrollStatus.Left,
            DebugScrollStatus.Right,
        };

        if( GUI.Button( r, this.debugScroll.ToString() ) )
        {
            // roll is indexed by the current state's enum number (Right 0, None 1, Left 2), so
            // successive presses cycle None, Left, Right, None.
            this.debugScroll = roll[ (int)this.debugScroll ];
        }
    }
    
    
    private float cameraBaseX;
}
