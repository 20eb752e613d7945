/*
 * Base singleton for menu-screen tutorials. On awake it queues an asset-bundle download, then
 * builds the story panel and plays the drama text named by textFilename once loading finishes or
 * fails to start, and it creates two hidden dim masks. Update runs the Procedure only after that
 * load step, so subclasses drive their tutorial steps through proc. To guide the player,
 * overrideButton appends handlers to a button's existing click or press callbacks, lifts its
 * widgets above the mask by adding to their depth, and spawns a pointing cursor.
 * isOverrideButtonPush records the tap, and overrideButtonEnd clears the state. Every panel is
 * created inside the "tutorial_menu" UI group, which OnSingletonDestroy clears in one call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace  Tutorial {
	//------------------------------------------------------
	//チュートリアル(menu系)の基底クラス
	//------------------------------------------------------
	public class TutorialMenuBase : SingletonBase<TutorialMenuBase> {
		protected const string		groupName			= "tutorial_menu";
		private   const string		storyPrefabName		= "Assets/Design/MenuUI/MenuFlow/StorySystem/Prefab/panel_story.prefab";
		/// <summary>
		/// initStory appends the file name and ".txt" to this folder to load the drama text.
		/// </summary>
		protected const string		textPath			= "Assets/Resources/Tutorial/MenuText/";
		private   const string		maskPath			= "Assets/Resources/Prefabs/Common/panel_tutorial_mask.prefab";
		private   const string		maskMyPagePath		= "Assets/Resources/Prefabs/Common/panel_tutorial_mypage_mask.prefab";
		private   const string		cursorPath			= "Assets/Resources/Prefabs/Common/null_tutorial_cursor.prefab";
		protected const string		myPagePanelName		= "panel_my_page";
		/// <summary>
		/// overrideMyPageBack appends this to a root panel's name to reach the my-page button under
		/// that panel.
		/// </summary>
		protected const string		myPageName			= "/script_group_transformer/null_postisions/anc_top/holder_p_top/panel_top_bar(Clone)/btn_mypage";
		/// <summary>
		/// Default story depths, used when dialogFlag is false. The 8030/8033 pair below is used
		/// when it is true. In both pairs the background panel gets the value 3 higher than the
		/// episode panel.
		/// </summary>
		private   const int			storyPanelDepthDef	= 6030;
		private   const int			storyBgPanelDepthDef= 6033;
		private   const int			storyPanelDepthDialog	= 8030;
		public    const int			StoryBgPanelDepthDialog	= 8033;
		/// <summary>
		/// StoryKeep is virtual and returns this. When it is true, the story panel stays visible
		/// after its text finishes.
		/// </summary>
		private   bool				storyKeep			= false;
		private			GameObject	storyPanel = null;
		protected	EpisodePlayer	storyPlayer = null;
		private			bool		isFirstWait	= false;
		private			GameObject	maskPanel = null;
		private			UISprite	maskSprite = null;
		private			GameObject	maskMyPagePanel = null;
		private			UISprite	maskMyPageSprite = null;
		private			GameObject	cursorPanel = null;
		/// <summary>
		/// Set once the story asset load has completed or could not start. Update does nothing
		/// until then.
		/// </summary>
		private			bool		isStoryPanelLoad = false;

		/// <summary>
		/// Polled by subclasses. initStory sets start and clears end. The story completion
		/// callback, or endStory, sets end.
		/// </summary>
		protected		bool		isStoryStart = false;
		protected		bool		isStoryEnd = false;
		/// <summary>
		/// isOverrideButton keeps a second overrideButton call from hooking handlers and spawning a
		/// cursor again. isOverrideButtonPush turns true when the highlighted button is tapped.
		/// </summary>
		protected		bool		isOverrideButton = false;
		protected		bool		isOverrideButtonPush = false;

		protected Procedure			proc = new Procedure();

		//フィールド・プロパティ TextFilename
		public virtual string  textFilename { get; private set; }
		//ハンドマーク閉じるまで初期化しない
		public virtual bool  StoryKeep { get {
			return this.storyKeep;			
		} }
		public static bool  IsFirstWait { get {
			// With no instance, the getter reports true, meaning still waiting, and the setter is
			// ignored.
			if (SingletonBase<TutorialMenuBase>.Instance == null) {
				return true;
			}
			return SingletonBase<TutorialMenuBase>.Instance.isFirstWait;
		} set {
			if (SingletonBase<TutorialMenuBase>.Instance == null) {
				return;
			}
			SingletonBase<TutorialMenuBase>.Instance.isFirstWait = value;
		} }
		/// <summary>
		/// Each mask and cursor accessor returns false, or does nothing, while its object is null.
		/// This makes them harmless before creation or after OnSingletonDestroy.
		/// </summary>
		public bool  MaskSw { get {
			if (this.maskPanel == null) {
				return false;
			}
			return this.maskPanel.activeInHierarchy;
		} set {
			if (this.maskPanel == null) {
				return;
			}
			this.maskPanel.SetActive(value);
		} }
		public int  MaskPanelDepth { set {
			if (this.maskPanel == null) {
				return;
			}
			this.maskPanel.GetComponent<UIPanel>().depth = value;			
		} }
		public int  MaskSpriteDepth { set {
			if (this.maskSprite == null) {
				return;
			}
			this.maskSprite.depth = value;			
		} }
		public bool  MaskMyPageSw { get {
			if (this.maskMyPagePanel == null) {
				return false;
			}
			return this.maskMyPagePanel.activeInHierarchy;
		} set {
			if (this.maskMyPagePanel == null) {
				return;
			}
			this.maskMyPagePanel.SetActive(value);
		} }
		public int  MaskMyPagePanelDepth { set {
			if (this.maskMyPagePanel == null) {
				return;
			}
			this.maskMyPagePanel.GetComponent<UIPanel>().depth = value;			
		} }
		public int  MaskMyPageSpriteDepth { set {
			if (this.maskMyPageSprite == null) {
				return;
			}
			this.maskMyPageSprite.depth = value;			
		} }
		public bool  CursorSw { get {
			if (this.cursorPanel == null) {
				return false;
			}
			return this.cursorPanel.activeInHierarchy;
		} set {
			if (this.cursorPanel == null) {
				return;
			}
			this.cursorPanel.SetActive(value);
		} }
		/// <summary>
		/// Reparents the cursor and resets its local transform, so a later CursorPos is an offset
		/// from the new parent.
		/// </summary>
		public Transform  CursorParent { set {
			if (this.cursorPanel == null) {
				return;
			}
			cursorPanel.transform.parent = value;
			cursorPanel.ResetLocalTransform();
		} }
		public int  CursorDepth { set {
			if (this.cursorPanel == null) {
				return;
			}
			cursorPanel.GetComponentInChildren<UISprite>().depth = value;
		} }
		public Vector3  CursorPos { set {
			if (this.cursorPanel == null) {
				return;
			}
			this.cursorPanel.transform.localPosition = value;			
		} }
		/// <summary>
		/// Reverse maps to spr_cursor_rev, Left to spr_cursor_left, and any other value to
		/// spr_cursor. All children are hidden, then only the one with that name is shown. If no
		/// child has the name, the cursor shows nothing.
		/// </summary>
		public CursorDir CursorDirSet { set {
			if (this.cursorPanel == null) {
				return;
			}
			string rtnDir = string.Empty;
			switch (value) {
			case CursorDir.Reverse:
				rtnDir = "spr_cursor_rev";
				break;
			case CursorDir.Left:
				rtnDir = "spr_cursor_left";
				break;
			default:
				rtnDir = "spr_cursor";
				break;
			}
			List<GameObject> lst = this.cursorPanel.GetChildList();
			foreach (var obj in lst) {
				obj.SetActive(false);
				if (obj.name == rtnDir) {
					obj.SetActive(true);
				}
			}
		} }
		
		//------------------------------------------------------
		// メソッド
		//------------------------------------------------------
		protected override void OnSingletonAwake() {
			// loadStoryPanel only starts an asynchronous load, while initMask runs at once, so the
			// masks exist before the story panel does.
			this.loadStoryPanel();
			this.initMask();
		}
		protected override void OnSingletonDestroy() {
			UIManager.ClearGroup(groupName);
			// The player is unloaded before the references are dropped.
			if (this.storyPlayer != null) {
				this.storyPlayer.Unload();
				this.storyPlayer = null;
			}
			this.storyPanel = null;
			this.maskPanel = null;
			this.maskSprite = null;
			this.maskMyPagePanel = null;
			this.maskMyPageSprite = null;
			this.cursorPanel = null;
		}
		//------------------------------------------------------
		//Update関数
		//------------------------------------------------------
		void Update() {
			if (this.isStoryPanelLoad == false) {
				return;
			}

			this.proc.Execute();
		}

		//------------------------------------------------------
		//ストーリーパネルを読み込む
		//------------------------------------------------------
		virtual protected List<DownloadData> getLoadDownloadData() {
			// Virtual so a subclass can supply a different download list.
			return BattleData.AssetManager.MakeTutorialDownList();
		}
		private void loadStoryPanel() {
			this.isStoryPanelLoad = false;

			var downList = getLoadDownloadData();
			AssetBundleLoad.Instance.AddLoad(downList);
			// The success argument is ignored. The story is initialized whether or not the
			// download succeeded.
			bool loadStarted = AssetBundleLoad.Instance.LoadStart((bool success)=> {
					this.isStoryPanelLoad = true;
					initStory(this.textFilename, false, this.StoryKeep);
			});

			// When LoadStart reports that no load began, the same initialization runs here
			// directly.
			if (loadStarted == false) {
				this.isStoryPanelLoad = true;
				initStory(this.textFilename, false, this.StoryKeep);
			}
		}

		//------------------------------------------------------
		//Storyの初期化
		//------------------------------------------------------
		protected void initStory(string filename, bool dialogFlag = false, bool keep = false) {
			// The panel is built only once. Later calls reuse storyPanel and storyPlayer and only
			// reset depth and text.
			if (this.storyPanel == null) {
				//生成時の追加フォーカスを除外するため、念のためにビット演算自体を一時的に無効
				UIManager.BeginGroup(groupName);
				this.storyPanel = UIManager.Instantiate(PanelType.Dialog, (Object)ResourceLoader.Load(storyPrefabName));
				UIManager.EndGroup();
				this.storyPlayer = storyPanel.GetComponent<EpisodePlayer>();
			}

			//生成or再生成で直している可能性があるので、毎回depthを変更する
			setStoryPanelDepth(dialogFlag);

			// An empty file name plays nothing. endStory hides the panel and sets isStoryEnd at
			// once.
			if (filename != string.Empty) {
				TextAsset text = ResourceLoader.Load(textPath + filename + ".txt") as TextAsset;
				// When the text finishes, the panel is hidden unless keep is true. isStoryEnd is
				// set in both cases.
				this.storyPlayer.LoadDramaData(text.text, () => {
						if (keep == false) {
							this.endStory();
						}
						this.isStoryEnd = true;
				});
				this.storyPlayer.gameObject.SetActive(true);
				this.storyPlayer.StartEpisode(false);
				// The flags are set after StartEpisode returns, and isStoryEnd is cleared for the
				// new text.
				this.isStoryStart = true;
				this.isStoryEnd = false;
			} else {
				this.endStory();
			}
		}
		protected void endStory() {
			// Assumes storyPanel has already been created by initStory.
			this.storyPanel.SetActive(false);
			this.isStoryEnd = true;
		}

		//------------------------------------------------------
		//Maskを初期化
		//------------------------------------------------------
		private void initMask() {
			// Both masks are created together once. Their sprites are then found by fixed paths
			// that start with the prefabs' root names.
			if (this.maskPanel == null) {
				UIManager.BeginGroup( groupName );
				//panel作成
				this.maskPanel = UIManager.Instantiate(PanelType.Dialog, (Object)ResourceLoader.Load(maskPath));
				this.maskMyPagePanel = UIManager.Instantiate(PanelType.Dialog, (Object)ResourceLoader.Load(maskMyPagePath));
				UIManager.EndGroup();

				//panel取得
				this.maskSprite = UIManager.GetUIObject("panel_tutorial_mask/anc_center/spr_mask").GetComponent<UISprite>();
				this.maskMyPageSprite = UIManager.GetUIObject("panel_tutorial_mypage_mask/anc_top/spr_mask").GetComponent<UISprite>();
			}

			// Both masks start hidden and are shown only when a subclass sets the switches.
			this.MaskSw = false;
			this.MaskMyPageSw = false;
		}

		//------------------------------------------------------
		//Cursorを初期化
		//------------------------------------------------------
		private void initCursor(bool sw, GameObject parent, float offsetX, float offsetY, CursorDir cursorDir) {
			// Any earlier cursor is removed first, so at most one cursor exists.
			destCursor();
			UIManager.BeginGroup( groupName );
			this.cursorPanel = UIManager.Instantiate(PanelType.Dialog, (Object)ResourceLoader.Load(cursorPath));
			UIManager.EndGroup();

			// The cursor is parented before it is positioned, so offsetX and offsetY are local to
			// buttonParent.
			this.CursorSw = sw;
			this.CursorParent = parent.transform;
			this.CursorPos = new Vector3(offsetX,offsetY,0);
			this.CursorDirSet = cursorDir;
		}
		private void destCursor() {
			if (this.cursorPanel != null) {
				UIManager.RemoveUIObject(this.cursorPanel);
				this.cursorPanel = null;
			}
		}

		//------------------------------------------------------
		//パネルのDepthをいい感じに設定
		//------------------------------------------------------
		protected bool setPanelDepth(string panelName, int depth) {
			// Returns true whenever the object is found. If it has no UIPanel, no depth is
			// changed.
			var panel = UIManager.GetUIObject(panelName);
			if (panel != null) {
				var pan = panel.GetComponent<UIPanel>();
				if (pan == null) {  //まだ生成されていないとき
				} else {            //生成された瞬間
					pan.depth = depth;
				}
				return true;
			} else {
				return false;
			}
		}

		//------------------------------------------------------
		//オブジェクト以下全部のDepth変更
		//------------------------------------------------------
		protected void addDepthRecursively(GameObject obj, int plus) {
			// Widgets are gathered by type. The generic UIWidget list skips sprites, labels and
			// textures, so each widget is shifted once. For example, a sprite at depth 5 with plus
			// 100 ends at 105.
			List<UISprite> listSpr = new List<UISprite>();
			List<UILabel> listLabel = new List<UILabel>();
			List<UITexture> listTex = new List<UITexture>();
			List<UIWidget> listWidget = new List<UIWidget>();
			
			List<GameObject> lst = obj.GetChildListRecursively();
			//取得
			foreach(var item in lst) {
				UISprite spr = item.GetComponent<UISprite>();
				if (spr != null) listSpr.Add(spr);
				UILabel lab = item.GetComponent<UILabel>();
				if (lab != null) listLabel.Add(lab);
				UITexture tex = item.GetComponent<UITexture>();
				if (tex != null) listTex.Add(tex);
				UIWidget wid = item.GetComponent<UIWidget>();
				if (wid != null && !(wid is UISprite) && !(wid is UILabel) && !(wid is UITexture)) listWidget.Add(wid);
			}
			//depth追加
			foreach(var item in listSpr) {
				item.depth = item.depth + plus;
			}
			foreach(var item in listLabel) {
				item.depth = item.depth + plus;
			}
			foreach(var item in listTex) {
				item.depth = item.depth + plus;
			}
			foreach(var item in listWidget) {
				item.depth = item.depth + plus;
			}
		}

		//------------------------------------------------------
		//指定したボタンだけ押せる状態にする
		//------------------------------------------------------
		protected bool overrideButton(ButtonOverrideParam param) {
			// While an override is active, this returns true without touching the new target.
			if (this.isOverrideButton == true) {
				return true;
			}
			
			var	buttom	 = UIManager.GetUIObject(param.ButtomName);
			string parentName = param.CursorParentName;
			// An empty CursorParentName attaches the cursor to the button itself.
			if (parentName == string.Empty) {
				parentName = param.ButtomName;
			}
			var cursorParent = UIManager.GetUIObject(parentName);
			// Fails, with nothing changed, when either object cannot be found.
			if (buttom == null || cursorParent == null) {
				return false;
			}
			
			return overrideButton(buttom, cursorParent, param.OffsetX, param.OffsetY, param.MaskPanelDepth, param.MaskSpriteDepth, param.CursorDirType);
		}
		protected bool overrideButton(GameObject button, GameObject buttonParent,
			float offsetX, float offsetY, int maskPanelDepth = 10, int maskSpriteDepth = 100, CursorDir cursorDir = CursorDir.Default) {
			if (this.isOverrideButton == true) {
				return true;
			}
			
			if (button == null) {
				return false;
			}
			if (buttonParent == null) {
				buttonParent = button;
			}
			
			// The button needs a UIEventListener with a click or press handler already assigned.
			// Otherwise this returns false before any change.
			if (button.GetComponent<UIEventListener>().onClick == null &&
				button.GetComponent<UIEventListener>().onPress == null) {
				return false;
			}
			if (button.GetComponent<UIEventListener>().onClick != null) {
				// The handler is appended, so the button's own action still runs. It also marks
				// the push and hides the cursor.
				button.GetComponent<UIEventListener>().onClick += (GameObject go) => {
						this.isOverrideButtonPush = true;
						this.CursorSw = false;
				};
			}
			if (button.GetComponent<UIEventListener>().onPress != null) {
				button.GetComponent<UIEventListener>().onPress += (GameObject go, bool flg) => {
						// Press callbacks fire on both press and release. Only the press, where
						// flg is true, counts.
						if (flg == false) {
							return;
						}
						this.isOverrideButtonPush = true;
						this.CursorSw = false;
				};
			}
			// Stops the button from dragging its scroll view while it is the highlighted target.
			var drag = button.GetComponent<UIDragScrollView>();
			if (drag != null) {
				drag.enabled = false;
			}
			
			// With the defaults of 10 and 100, the mask sprite sits at 100. The button's widgets
			// are raised by 100, so a label at 3 becomes 103.
			this.MaskPanelDepth = maskPanelDepth;
			this.MaskSpriteDepth = maskSpriteDepth;
			addDepthRecursively(button, maskSpriteDepth);
			initCursor(true, buttonParent, offsetX, offsetY, cursorDir);
			// Set last, so a failure above leaves the state unchanged.
			this.isOverrideButton = true;
			this.isOverrideButtonPush = false;

			return true;
		}
		protected void overrideButtonEnd() {
			// Hides the cursor and clears both flags so the next overrideButton call proceeds.
			this.CursorSw = false;
			this.isOverrideButton = false;
			this.isOverrideButtonPush = false;
		}

		//------------------------------------------------------
		//MyPageの戻るを押せる状態にする
		//------------------------------------------------------
		protected bool overrideMyPageBack(string rootPanelName, int maskPanelDepth = 10, int maskSpriteDepth = 100) {
			// For "panel_my_page", the button path becomes that name followed by myPageName. The
			// root panel's depth is changed before the button lookup, even if the lookup then
			// fails.
			GameObject rootPanel = UIManager.GetUIObject(rootPanelName);
			if (rootPanel == null) {
				return false;
			}

			var rooPan = rootPanel.GetComponent<UIPanel>();
			rooPan.depth = maskPanelDepth;

			string strButtonPath = rootPanelName + myPageName;
			var button = UIManager.GetUIObject(strButtonPath);
			if (button == null) {
				return false;
			}

			// The my-page button is forced active so it can be highlighted.
			button.SetActive(true);

			this.MaskPanelDepth = maskPanelDepth;
			this.MaskSpriteDepth = maskSpriteDepth;

			// A null parent places the cursor on the button itself, 90 units to its left and
			// pointing left.
			return overrideButton(button, null, -90, 0, maskPanelDepth, maskSpriteDepth, CursorDir.Left);
		}

		//------------------------------------------------------
		//コライダーの一括切り替え
		//------------------------------------------------------
		protected bool allColiderSwitch(string targetName, bool flag, string exclusive = "") {
			// Every BoxCollider under the target is set to flag, except objects named exclusive,
			// which get the opposite. For example, flag false with exclusive "btn_ok" disables all
			// colliders but btn_ok's.
			var target = UIManager.GetUIObject(targetName);
			if (target == null) {
				return false;
			}
			List<GameObject> lst = target.GetChildListRecursively();
			foreach (var item in lst) {
				BoxCollider box = item.GetComponent<BoxCollider>();
				if (box == null) {
					continue;
				}
				if (item.name == exclusive) {
					box.enabled = ! flag;
				} else {
					box.enabled = flag;
				}
			}

			return true;
		}
		//------------------------------------------------------
		//StoryパネルのDepth設定
		//------------------------------------------------------
		private void setStoryPanelDepth(bool dialogFlag = false) {
			// Does nothing before initStory has built the panel.
			if (this.storyPanel == null) {
				return;
			}

			// Expects the prefab to have child objects named Panel_Episode and Panel_BGPlane, each
			// with a UIPanel.
			Transform storyPanelTemp   = storyPanel.transform.Find("Panel_Episode");
			Transform storyBgPanelTemp = storyPanel.transform.Find("Panel_BGPlane");
			UIPanel storyPanelScriptTemp	= storyPanelTemp.gameObject.GetComponent<UIPanel>();
			UIPanel storyBgPanelScriptTemp	= storyBgPanelTemp.gameObject.GetComponent<UIPanel>();
			if (! dialogFlag) {
				storyPanelScriptTemp.depth= storyPanelDepthDef;
				storyBgPanelScriptTemp.depth= storyBgPanelDepthDef;
			} else {
				storyPanelScriptTemp.depth= storyPanelDepthDialog;
				storyBgPanelScriptTemp.depth= StoryBgPanelDepthDialog;
			}
		}
	}
}
