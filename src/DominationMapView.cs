/*
 * Builds a horizontally scrolling challenge map. InitializeMap clears the old bases and creates
 * one base view per challenge entry at a grid position from maplayout. It joins consecutive bases
 * with rotated line sprites, sets each base's state from its status and the user's rank, fills the
 * minimap, and widens the background to the rightmost base plus a margin. It then focuses on the
 * current target. SetFocusPoint scrolls either at once or by tween, and while a tween runs Update
 * keeps the panel clip offset in step with the scroll transform and cancels the tween when the
 * user drags.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// マップ内の挙動を管理するクラスです
/// </summary>
public class DominationMapView : MonoBehaviour
{
	public delegate void DelegateSelectPoint(int index);
	// ここ以下修正しない
	public DelegateSelectPoint OnSelectPoint;

	private enum BaseSize { Small, Medium, Large }

	[System.Serializable]
	public class MapLayout
	{
		public float originX;
		public float originY;
		public float offsetX;
		public float offsetY;
		public float endMarginX;
	}
	[System.Serializable]
	private class Minimap
	{
		public GameObject	root;
		public Transform	mapOrigin;
		public Transform	mapEnd;
		public GameObject	objNowPos;

		public GameObject	prefabMinimapBaseSmall;
		public GameObject	prefabMinimapBaseLarge;

		// ミニマップ作成
		// 内部構造に完全に依存
		public void CreateMinimap(int nextSelectIndex, List<DominationDatamodel.ChallengeQuest> baselist, System.Action<int> selectFunc)
		{
			root.SetActive(true);
			
			// 削除
			MenuUIExtentions.DeleteChildsIfExist(mapOrigin);

			Vector3 diff = mapEnd.transform.localPosition - mapOrigin.transform.localPosition;

			// With target 0 the marker stays at mapOrigin; otherwise the first entry that matches
			// or passes the target moves it, and later entries leave it alone.
			bool alreadyMove = nextSelectIndex == 0;

			objNowPos.transform.localPosition = mapOrigin.localPosition;

			for (int i = 0; i < baselist.Count; i++)
			{
				DominationDatamodel.ChallengeQuest datum = baselist[i];

				GameObject obj = null;
				if (datum.MinimapType == 1)
				{
					obj = Instantiate(prefabMinimapBaseSmall) as GameObject;
				}
				else if (datum.MinimapType == 2)
				{
					obj = Instantiate(prefabMinimapBaseLarge) as GameObject;
				}
				if (obj == null)
					continue;

				obj.transform.parent = mapOrigin;
				obj.transform.localPosition = diff / baselist.Count * (i + 1);
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localScale = Vector3.one;

				DominationMinimapBaseView view = obj.GetComponent<DominationMinimapBaseView>();
				if (view)
				{
					view.InitializeMap(baselist[i], () => {
						if (selectFunc != null) {
							// datum is declared inside the loop, so each closure keeps its own
							// entry's MapIndex.
							selectFunc(datum.MapIndex);
						}
					});
				}

				//今の位置
				if (alreadyMove == false)
				{
					if (nextSelectIndex == datum.MapIndex)
					{
						// Child positions are relative to mapOrigin, so mapOrigin's own local
						// position is added to place the marker in the frame of
						// mapOrigin.localPosition.
						objNowPos.transform.localPosition = obj.transform.localPosition + mapOrigin.localPosition;
						alreadyMove = true;
					}
					else if (nextSelectIndex < (datum.MapIndex))
					{
						// The target lies between entries, so the marker goes half a slot before
						// the first entry past it; slot width 100 and an entry at 300 put it at
						// 250 plus the origin offset.
						objNowPos.transform.localPosition = obj.transform.localPosition + mapOrigin.localPosition - diff / baselist.Count / 2f;
						alreadyMove = true;
					}
				}
			}
		}
	}
	[SerializeField]
	private MapLayout maplayout		= null;
	[SerializeField]
	private float offsetX_fromLeft_atFocus	= 0f;
	[SerializeField]
	private GameObject[]	prefabBase  = null;	// 0:small 1:middle 2:large
	[SerializeField]
	private GameObject	prefabLineBase	= null;
	[SerializeField]
	private GameObject	prefabLineDot	= null;
	[SerializeField]
	private UIScrollView	scrollView	= null;
	[SerializeField]
	private Transform		transBaseParent	= null;
	[SerializeField]
	private UITexture		texBg		= null;
	[SerializeField]
	private UISprite		sprArrowRight	= null;
	[SerializeField]
	private UISprite		sprArrowLeft	= null;

	[SerializeField]
	private Minimap			minimap	= null;

	public const float MAP_AREA_MARGIN = 150f;

	private DominationBaseView[]	listBasePoint	= null;
	/// <summary>
	/// Captured in Awake before mainTexture is cleared; baseTextureW is the divisor for the uv
	/// width in ResizeBgTexture.
	/// </summary>
	private float					baseTextureW	= 0;
	private float					baseTextureH	= 0;
	private Vector2					clipOffsetBase;
	/// <summary>
	/// True while a focus tween runs; Update then syncs the clip offset and cancels on drag.
	/// </summary>
	private bool					isTweenPosition	= false;

	//矢印fadein時間
	private const float durationArrowTweenAlpha = 0.2f;

	public bool IsLoadedBg { get; private set; }

	//*** プロパティ ***
	public float ScrollPos {
		get { return scrollView.transform.localPosition.x; }
		// Moves by the difference through MoveRelative instead of assigning the position; from
		// -300 to 0 moves by +300.
		set {
			float diff = value - scrollView.transform.localPosition.x;
			scrollView.MoveRelative(new Vector3(diff, 0, 0));
		}
	}	// マップのX座標位置

	/// <summary>
	/// Unity関係処理
	/// </summary>
	void Awake()
	{
		if (texBg.mainTexture != null) { // mainTextureがまだ取得できない場合があるので
			this.baseTextureW = texBg.mainTexture.width;
			this.baseTextureH = texBg.mainTexture.height;
		}
		else { // 仕方が無いので先に作っておいたwidth/heightを取得してundefinedを回避
			this.baseTextureW = texBg.width;
			this.baseTextureH = texBg.height;
		}
		texBg.mainTexture = null;

		// Arrows start hidden; UpdateArrowVisible fades them in when the scroll position calls for
		// it.
		sprArrowLeft.alpha = 0f;
		sprArrowRight.alpha = 0f;



		// メインの背景表示を初期化、x座標初期サイズを調整
		ResizeBgTexture(1136f, this.baseTextureH);

		minimap.root.SetActive(false);
	}
	/// <summary>
	/// Start処理
	/// </summary>
	void Start()
	{
		clipOffsetBase = scrollView.panel.clipOffset;
		
		scrollView.onDragUpdate = (offset) =>
		{
			UpdateArrowVisible();
		};
	}

	void Update()
	{
		// 移動アニメーション中
		if (this.isTweenPosition)
		{
			// スクロールパネル移動に合わせてclipOffsetを変更
			this.RefreshPanelOffset();

			//スクロールビューのドラッグが検知されたらtweenPositionを止める
			if (scrollView.isDragging){
				// Disabling the TweenPosition stops it from pulling the view back while the user
				// drags.
				TweenPosition tp = scrollView.GetComponent<TweenPosition>();
				if(tp) {
					tp.enabled = false;
				}

				this.isTweenPosition = false;
			}
		}
	}


	/// <summary>
	/// 初期設定（引数もらえなかったらテスト）
	/// </summary>
	public void InitializeMap(DominationDatamodel.ChallengeQuest[] challengePoint)
	{
		this.ScrollPos = 0;

		MenuUIExtentions.DeleteChildsIfExist(transBaseParent);


		// 基地を再生成
		this.listBasePoint = new DominationBaseView[challengePoint.Length];
		float mapWidth = 0;
		Vector3 prev = Vector3.zero;
		Vector3 now = Vector3.zero;

		// Defaults to the last base. Each entry with status -1, 0 or 2 overwrites it, so the last
		// such entry becomes the focus and minimap target. With an empty array it is -1, which
		// SetFocusPoint ignores.
		int targetIndex = challengePoint.Length - 1;

		List<DominationDatamodel.ChallengeQuest> listMinimapBase = new List<DominationDatamodel.ChallengeQuest>();


		// とりあえず基地生成
		for (int n = 0; n < listBasePoint.Length; ++n)
		{
			now = calcPosition(challengePoint[n].PosX, challengePoint[n].PosY);

			GameObject obj = null;
			obj = SystemFunction.Instantiate(prefabBase[challengePoint[n].SeihaSquare], transBaseParent, "BasePoint_" + n.ToString());

			// 新規座標移動後、座標を保存
			obj.transform.localPosition = now;
			// Tracks the largest x, the rightmost base, which need not be the last one.
			mapWidth = Mathf.Max(mapWidth, now.x);

			this.listBasePoint[n] = obj.GetComponent<DominationBaseView>();

			// 引数見て再描画
			DominationBaseView.State state_ = DominationBaseView.State.Clear;
			// Status 1 gives Clear; -1, 0 and 2 give Next, or Lock when NeedUserRank exceeds the
			// user's rank; any other value gives Lock.
			if (challengePoint[n].Status == 1)	// done
			{
				//最初がクリア
				state_ = DominationBaseView.State.Clear;
			}
			else if (
				challengePoint[n].Status == -1		// -1	まだ行ってない攻略のターゲットを記録
				|| challengePoint[n].Status == 0	// 0		行く位置が来た
				|| challengePoint[n].Status == 2)	// 2		行く位置が来た
			{
				targetIndex = n;
				//クリア後なので基地は隣
				state_ = DominationBaseView.State.Next;
				if (challengePoint[n].NeedUserRank > UserInfo.Inst.Rank)
				{
					state_ = DominationBaseView.State.Lock;
				}
			}
			else
			{
				//それ以外はロック
				state_ = DominationBaseView.State.Lock;
			}

			DominationBaseView.BattleType baseType = (challengePoint[n].IsArenaBattle) ? (DominationBaseView.BattleType.Arena) : DominationBaseView.BattleType.Normal;

			this.listBasePoint[n].Draw(state_, n + 1, challengePoint[n].PrizeType, challengePoint[n].PrizeId, baseType);

			// Each base is joined to the previous one, so the first gets no line. Cleared bases
			// use prefabLineDot, and for locked bases SetLine switches the sprite to a dotted
			// name.
			if (n != 0)
			{
				GameObject obj_ = (state_ == DominationBaseView.State.Clear) ? (prefabLineDot) : (prefabLineBase);	// 線引く
				obj = SystemFunction.Instantiate(obj_, transBaseParent, "Line_" + n.ToString());

				SetLine(obj, prev, now, challengePoint[n].IsArenaBattle, state_ == DominationBaseView.State.Lock );
			}

			prev = now;


			// 押したとき用コールバック
			UIEventListener el = this.listBasePoint[n].GetComponent<UIEventListener>();
			// The copy matters because a for-loop variable is one variable shared by all closures;
			// without it every click would report listBasePoint.Length.
			int index = n;
			el.onClick = delegate(GameObject tmp)
			{
				if(null != OnSelectPoint){
					OnSelectPoint(index);
				}
			};

			if (challengePoint[n].MinimapType > 0)
				listMinimapBase.Add(challengePoint[n]);
		}

		minimap.CreateMinimap(
			targetIndex, 
			listMinimapBase, 
			(index) => {
				SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
				SetFocusPoint(index, 0);

			});

		// サイズを決定し、ことを決める
		mapWidth += maplayout.endMarginX;
		// Must run before SetFocusPoint, which clamps against texBg.width.
		this.ResizeBgTexture(mapWidth, this.baseTextureH);
		
		SetFocusPoint(targetIndex, 0);
		

		if (challengePoint.Length > 0)
		{
			//最初の基地番号でマップ背景切り分け
			int squareIndex = challengePoint[0].SeihaMap;
			TextureLoader.Set(texBg,
				TextureUtil.Path.DOMINATION_BG,
				string.Format("new_challenge_map{0:00}.png", squareIndex),
				() => {
				IsLoadedBg = true;
			});
		}

		UpdateArrowVisible();
	}

	/// <summary>
	/// 指定した基地のフォーカスを合わせる
	/// </summary>
	public void SetFocusPoint(int index, float duration = 0)
	{
		if (0 <= index && index < this.listBasePoint.Length)
		{
			float focusX = this.listBasePoint[index].transform.localPosition.x;
			// Clamped to [0, texBg.width - 1136]: base x 900 with a left offset of 200 gives 700,
			// capped to 364 when the width is 1500.
			focusX -= this.offsetX_fromLeft_atFocus;

			//描画サイズを越えたらスクロールしない
			if (focusX < 0)
			{
				focusX = 0;
			}
			else if (focusX > this.texBg.width - 1136f)
			{
				focusX = this.texBg.width - 1136f;
			}

			if (duration == 0)
			{
				//即フォーカス
				focusX += scrollView.transform.localPosition.x;
				scrollView.MoveRelative(new Vector3(-focusX, 0, 0));
			}
			else
			{
				// Tweens the view to x = -focusX with y and z at 0; the finish callback clears the
				// flag and refreshes the clip offset and the arrows.
				TweenPosition res = TweenPosition.Begin(this.scrollView.gameObject,
															duration,
															new Vector3(-focusX, 0, 0));
				res.method = UITweener.Method.EaseOut;
				res.SetOnFinished(delegate () {
					this.isTweenPosition = false;
					this.RefreshPanelOffset();
					this.UpdateArrowVisible();
				});

				this.isTweenPosition = true;
			}
			this.UpdateArrowVisible();
		}
	}

	/// <summary>
	/// x, y座標から位置を計算して出す
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	Vector3 calcPosition(int x, int y)
	{
		return new	Vector3(
			this.maplayout.originX + (this.maplayout.offsetX * x),
			this.maplayout.originY + (this.maplayout.offsetY * y));
	}

	/// <summary>
	/// 線の長さを調整しつつ描く
	/// </summary>
	void SetLine(GameObject go, Vector3 s, Vector3 e, bool isArenaBattle, bool isDot)
	{
		go.transform.localPosition = s;
		go.transform.localRotation = Quaternion.FromToRotation(Vector3.up, e - s);
		
		// できたものからUISpriteを探して、長さを補正
		UISprite sprite = go.GetComponentInChildren<UISprite>();
		if (sprite)
		{
			// The sprite height is the distance truncated to int; from (0,0) to (300,400) it is
			// 500.
			sprite.height = (int)(e - s).magnitude;
			if(isDot){
				sprite.spriteName = (isArenaBattle) ? ("base_dotline_vs") : "base_dotline";
			}
		}
	}

	/// <summary>
	/// x, yは描画領域、背景画像を変更する
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	void ResizeBgTexture(float x, float y)
	{
		//横幅の伸縮はuvRectで制御する
		texBg.SetDimensions((int)x, (int)y);

		// The uv width grows with the requested width against the width captured in Awake, so 2272
		// over 1136 gives 2 and keeps the horizontal texel scale.
		Rect rect = texBg.uvRect;
		rect.width = x / baseTextureW;

		texBg.uvRect = rect;
	}

	/// <summary>
	/// 矢印の点滅処理をここに
	/// </summary>
	void UpdateArrowVisible()
	{
		//左矢印の点滅処理
		//マップが動いた時だけ矢印が出るようにする
		bool arrowShowLeft = scrollView.transform.localPosition.x < -3f;
		// Each arrow shows when the view is more than 3 units from that end; with width 1500 the
		// right arrow shows above x -361.
		bool arrowShowRight = scrollView.transform.localPosition.x > -(texBg.width - 1136f) + 3f;

		//alphaの状態をチェックしてTweenで増減を制御する
		if (arrowShowLeft && sprArrowLeft.alpha < 1f) {
			//今消えていて表示したい時
			TweenAlpha.Begin(this.sprArrowLeft.gameObject, durationArrowTweenAlpha, 1f);
		}
		else if(!arrowShowLeft && sprArrowLeft.alpha > 0f) {
			//今点灯していて消したい時
			TweenAlpha.Begin(this.sprArrowLeft.gameObject, durationArrowTweenAlpha, 0f);
		}


		//右矢印の点滅処理
		if (arrowShowRight && sprArrowRight.alpha < 1f) {
			TweenAlpha.Begin(this.sprArrowRight.gameObject, durationArrowTweenAlpha, 1f);
		}
		else if(!arrowShowRight && sprArrowRight.alpha > 0f) {
			TweenAlpha.Begin(this.sprArrowRight.gameObject, durationArrowTweenAlpha, 0f);
		}
	}

	/// <summary>
	/// スクロールパネル移動に合わせてclipOffsetを変更
	/// </summary>
	void RefreshPanelOffset()
	{
		// Moves the clip by the opposite of the scroll x; a base of (0,0) at x -364 gives (364,0).
		this.scrollView.panel.clipOffset = clipOffsetBase - new Vector2(this.scrollView.transform.localPosition.x, 0);
	}


}	// class DominationMapView
