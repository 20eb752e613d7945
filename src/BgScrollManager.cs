/*
 * Drives layered backgrounds each frame: Awake builds one BgParam per BgInfo, capturing the
 * material, base alpha and start offset, and Update passes each matching pair to updateBg with a
 * frame count normalised to 30 fps. updateBg adds a base offset, an accumulated auto-scroll and a
 * share of the camera's movement, then writes the sum either as a texture UV offset or as a local
 * position, and can also spin the object and modulate its "_AlphaRatio" colour. BgInfos and
 * bgParams are paired by index, so BgInfos must keep its length after Awake.
 */
using UnityEngine;
using System;

public class BgScrollManager : MonoBehaviour
{
    public enum ScrollType
    {
        UV,     // Unity の UV 値スクロール処理.
        Pos,    // プレベの 移動処理(Awake() で指定した XY を Start()へ加える).
    }

    [System.Serializable]
    public class BgInfo
    {
        public ScrollType ScrollType;
        public GameObject BgGameObject;
        public Vector2 AutoScroll;
        public float AutoRotation;
        public bool EffectLine;
        public float CameraScrollRatio;
        public float StartPosX;
        public float StartPosY;
		public float AlphaCycleSec;

        public BgInfo( ScrollType scrollType,
            GameObject bgGameObject, Vector2 autoScroll, float cameraScrollRatio, float startPosX, float startPosY, float autoRotation )
        {
            this.ScrollType = scrollType;
            this.BgGameObject = bgGameObject;
            this.AutoScroll = autoScroll;
            this.CameraScrollRatio = cameraScrollRatio;
            this.StartPosX = startPosX;
            this.StartPosY = startPosY;
            this.AutoRotation = autoRotation;
        }

        /// <summary>
        /// Copies every field of src, so the new entry refers to the same BgGameObject.
        /// </summary>
        public BgInfo( BgInfo src )
            : this( src.ScrollType, src.BgGameObject, src.AutoScroll, src.CameraScrollRatio, src.StartPosX, src.StartPosY, src.AutoRotation )
        {
            this.EffectLine = src.EffectLine;
            this.AlphaCycleSec = src.AlphaCycleSec;
        }

        /// <summary>
        /// Each element is a new BgInfo, so editing the copies leaves srcList's entries unchanged,
        /// though the GameObjects stay shared.
        /// </summary>
        public static BgInfo[] CopyList( BgInfo[] srcList )
        {
            BgInfo[] dstList = new BgInfo[ srcList.Length ];
            for (int i = 0; i < dstList.Length; ++i)
            {
                dstList[ i ] = new BgInfo( srcList[ i ] );
            }
            return dstList;
        }
    }

    public const float TargetFrameRate = 30.0f;

    [SerializeField]
    public BgInfo[] BgInfos;
    [SerializeField]
    public bool IsSpace;
    [SerializeField]
    public Camera MainCamera;
    [SerializeField]
    public Camera ModelCamera;

    private BgParam[] bgParams;
    private float cameraBaseX;
    /// <summary>
    /// Multiplies only the UV x offset, so -1 mirrors horizontal UV scrolling; Pos backgrounds
    /// ignore it.
    /// </summary>
    private int uvScrollDir = 1;
    
    public void SetUVScrollDir(int dir)
    {
        uvScrollDir = dir;
    }

    public void Awake()
    {
        this.bgParams = new BgParam[ this.BgInfos.Length ];
        for (int i = 0; i < this.bgParams.Length; ++i)
        {
            BgInfo info = this.BgInfos[ i ];
            this.bgParams[ i ] = new BgParam( info );
        }

        // Without a CameraManager the inspector camera is kept and cameraBaseX stays 0, so the
        // camera's absolute x drives the parallax.
        if (CameraManager.Get() != null)
        {

            MainCamera = CameraManager.Get().GetCamera();
            this.cameraBaseX = this.MainCamera.transform.position.x;
        }


    }
	
    public void Update()
    {
        if (MainCamera == null)
        {
            return;
        }



        // frame counts elapsed 30 fps frames, e.g. a 1/60 s update gives 0.5, so AutoScroll and
        // AutoRotation are amounts per 30 fps frame; PvP uses unscaled time so Time.timeScale does
        // not slow it.
        float frame;
        if (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP)
        {
            frame = Time.unscaledDeltaTime * TargetFrameRate;
        }
        else
        {
            frame = Time.deltaTime * TargetFrameRate;
        }
        
        float bgScrollRatio = Stage.SpStageManager.ScrollRatio;
		for (int i = 0; i < this.bgParams.Length; ++i)
        {
            this.updateBg(this.BgInfos[ i ], this.bgParams[ i ], frame, bgScrollRatio);
        }
    }
    
    /// <summary>
    /// Takes every setting from src's entries but keeps this manager's own BgGameObject; bgParams
    /// is not rebuilt, so the base offset and base alpha captured in Awake stay as they were.
    /// </summary>
    public void ParamCopy( BgScrollManager src )
    {
        if( this.BgInfos.Length != src.BgInfos.Length ) return;	// Skip: 数量不一致.
        
        for( int i = 0; i < this.BgInfos.Length; i++ )
        {
            BgInfo vBgInfo = new BgInfo( src.BgInfos[ i ] );
            vBgInfo.BgGameObject = this.BgInfos[ i ].BgGameObject;
            this.BgInfos[ i ] = vBgInfo;
        }
    }

    private class BgParam
    {
        public Material BgMaterial;
        public Color BaseAlpha;
        public Transform BgTrans;
        public Vector2 BaseOffset;
        public Vector2 AutoScrollOffset;
        public float AutoScrollSpeedOrg;

        public float Rotation;

        public BgParam( BgInfo info )
        {

            this.BgMaterial = info.BgGameObject.GetComponent<Renderer>().material;
            // _AlphaRatio is read only when one of the fades in updateBg will write it back.
            if (info.EffectLine || info.AlphaCycleSec > 0)
            {
                this.BaseAlpha = this.BgMaterial.GetColor("_AlphaRatio");
            }
			this.BgTrans = info.BgGameObject.transform;
            this.AutoScrollOffset = new Vector2(0, 0);
            this.AutoScrollSpeedOrg = Mathf.Pow( info.AutoScroll.x, 2 ) + Mathf.Pow( info.AutoScroll.y, 2 );
            this.Rotation = 0.0f;
            switch( info.ScrollType )
            {
                case ScrollType.UV:
                    this.BaseOffset = this.BgMaterial.mainTextureOffset;
                    break;

                // Moves the object to StartPosX/StartPosY at once and makes that the base, so
                // later positions are relative to it rather than to where the object was placed.
                case ScrollType.Pos:
                    Vector3 localPos = info.BgGameObject.transform.localPosition;
                    localPos.x = info.StartPosX;
                    localPos.y = info.StartPosY;
                    this.BaseOffset = new Vector2( info.StartPosX, info.StartPosY );
                    info.BgGameObject.transform.localPosition = localPos;
                    break;
            }
        }
    }
    
    private void updateBg( BgInfo info, BgParam param, float frame, float scrollRatio = 1f )
    {
        // scrollRatio scales only the auto-scroll build-up, not the camera parallax.
        param.AutoScrollOffset += info.AutoScroll * frame * scrollRatio;
        
        // E.g. a camera 2 units right of cameraBaseX with CameraScrollRatio 0.1 adds 0.2, and only
        // to x.
        var addWorldPosX = ( this.MainCamera.transform.position.x - this.cameraBaseX ) * info.CameraScrollRatio;
        
        float ox = param.BaseOffset.x + addWorldPosX + param.AutoScrollOffset.x;
        float oy = param.BaseOffset.y + param.AutoScrollOffset.y;

        switch( info.ScrollType )
        {
            case ScrollType.UV:
                param.BgMaterial.mainTextureOffset = new Vector2( ox * uvScrollDir, oy );
                break;

            case ScrollType.Pos:
                Vector3 current = param.BgTrans.localPosition;
                current.x = ox;
                current.y = oy;
                param.BgTrans.localPosition = current;
                break;
        }

        if (info.AutoRotation != 0.0f)
        {
            // AutoRotation is degrees per 30 fps frame around the object's own up axis, expressed
            // in world space.
            param.BgTrans.Rotate(param.BgTrans.up, info.AutoRotation * frame, Space.World);
        }

        if (info.EffectLine)
        {
            // Starts from the base alpha every frame so the factor never compounds.
            Color ratio = param.BaseAlpha;
            ratio.a *= scrollRatio;
            param.BgMaterial.SetColor("_AlphaRatio", ratio);
        }
		
		if (info.AlphaCycleSec > 0)
		{
			// The factor is sin(π·t/AlphaCycleSec): with 2 s it is 1 at t = 1 s, 0 at 2 s and -1
			// at 3 s. This runs after the EffectLine block, so when both are set this value is
			// what stays on the material.
			float scale = Mathf.Sin((Time.time / info.AlphaCycleSec) * Mathf.PI);
			Color ratio = param.BaseAlpha;
			ratio.a *= scale;
			param.BgMaterial.SetColor("_AlphaRatio", ratio);
		}

    }
}
