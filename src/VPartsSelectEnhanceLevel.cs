/*
 * A level-select panel for enhancing a parts item. Open instantiates the prefab, and Init stores
 * the parts and finish callback, restores the effect-skip toggle from saved user data and hooks
 * the window events. When the window finishes opening, one entry is added for each preset level
 * above the parts' current level. The select button sends an exec request for the chosen level,
 * then a strength-select request, and passes both results to onFinish, which also closes the
 * window. Closing clears every object in the panel's group.
 */
using System;
using UnityEngine;

public class VPartsSelectEnhanceLevel : MonoBehaviour {

	public Action<ResultInfos> onFinish;

	public class ResultInfos
	{
		public int errorType;
		public bool skipEffect;
		public SSvUnit unit;
		public SSvArenaPartsStrength[] passage;
		public GameArenaPartsStrengthSelectResponse predictionRes;
	}

	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_level_select.prefab";
	private const string Group = "vparts_select_lv";
	private const string SkipToggleKey = "vparts_select_enhance_lv_skip";

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private GameObject ContainerObj;

	[SerializeField]
	private UILabel goldNum;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UIEventListener selectBtn;

	[SerializeField]
	private UICenterOnChild centerChild;

	[SerializeField]
	private UIToggle skipToggle;

	/// <summary>
	/// Candidate target levels; any at or below the parts' current level are skipped.
	/// </summary>
	private readonly int[] selectLv = new int[]{ 3, 5, 7, 9, 12, 15 };

	private SSvInventoryArenaParts parts;

	private bool effectSkip;
	private VPartsSelectEnhanceContainer topConView;

	public static void Open(SSvInventoryArenaParts parts, Action<ResultInfos> onFinishAction)
	{
		VPartsSelectEnhanceLevel level = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<VPartsSelectEnhanceLevel>();

		level.Init(parts, onFinishAction);
		level.winBase.Open();
	}

	private void Init(SSvInventoryArenaParts parts, Action<ResultInfos> onFinishAction)
	{
		topConView = null;
		this.parts = parts;
		this.onFinish = onFinishAction;
		// The close handler is appended after the caller's action, so the window closes after the
		// caller has handled the result. It still closes the window when the caller passed null.
		this.onFinish += (infos) => {
			winBase.Close(SECommonDef.NONE, false);
		};

		// The setting is saved as 0 or 1; any non-zero value reads as on.
		skipToggle.value = SystemFunction.LoadUserInt(SkipToggleKey, 0) == 0 ? false : true;
		effectSkip = skipToggle.value;
		EventDelegate.Add(skipToggle.onChange, () => {
			effectSkip = skipToggle.value;
			SystemFunction.SaveUserInt(SkipToggleKey, effectSkip ? 1 : 0);
		});

		winBase.OpenedDelegate = Opend;
		winBase.CloseStart =() => {
			// Events on this panel are turned off as soon as closing starts.
			SystemFunction.DisableEvents(gameObject);
		};
		winBase.ClosedDelegate = Closed;

		goldNum.text = UserInfo.Inst.Gold.ToString();
	}

	private void Opend(WindowBase win)
	{
		// Walks from highest to lowest level. For parts at level 7, entries for 15, 12 and 9 are
		// created and topConView is the 15 entry. At level 15 or above, no entries are made and
		// topConView stays null.
		for(int i = selectLv.Length - 1; 0 <= i; i--)
		{
			if(parts.lv >= selectLv[i]) {
				continue;
			}

			VPartsSelectEnhanceContainer container = UIManager.InstantiateObj(ContainerObj, grid.transform, Group, PanelType.Main).GetComponent<VPartsSelectEnhanceContainer>();
			container.Setup(selectLv[i]);

			if(topConView == null) {
				topConView = container;
			}
		}

		grid.Reposition();

		// The button is hooked only after the grid is filled, so clicks before opening finishes do
		// nothing.
		selectBtn.onClick = EnhanceBtnEvent;
	}

	private void Closed(WindowBase win)
	{
		UIManager.ClearGroup(Group);
	}

	private const int logId = LogActionDef.VPARTS_REINFORCEMENT_MULTITIMES_EXEC;

	private void EnhanceBtnEvent(GameObject obj)
	{
		Heaven.ToolLog.SetLogAction(logId);

		VPartsSelectEnhanceContainer conView = null;
		// With nothing centered, the first-created entry, which is the highest level, is used.
		if(centerChild.centeredObject == null) {
			// 右ボタン押下時
			conView = topConView;
		} else {
			// ドラッグ終了時
			VPartsSelectEnhanceContainer target = centerChild.centeredObject.GetComponent<VPartsSelectEnhanceContainer>();
			conView = target;
		}

		int selectedLevel = conView.Num;

		// The exec result goes to GetPredictedVal, which chains the second request.
		connecter.RequestConnect(parts.uniq_id, selectedLevel, GetPredictedVal);
	}

	private VPartsEnhanceConecter connecter = new VPartsEnhanceConecter();

	public class VPartsEnhanceConecter : ConnectBase
	{
		public void RequestConnect(long partsUID, int lv, Action<int, SSvUnit, SSvArenaPartsStrength[]> onFinish)
		{
			// The second argument, 0, is the mode marked normal.
			Request(GameArenaPartsStrengthExecRequest.Create(partsUID, 0/*normal*/, lv), (bool success, ServerWebResponse response) => {
				// On failure or a response of another type, onFinish is not called, so the flow
				// stops and the window stays open.
				if(success) {
					GameArenaPartsStrengthExecResponse res = response as GameArenaPartsStrengthExecResponse;
					if(res != null) {

						// The parts id is cached and gold is updated from the response before the
						// result is reported.
						VPartsCache.AddInfos(partsUID);
						UserInfo.Inst.Gold = res.gold;

						if(onFinish != null) {
							onFinish(res.err, res.unit, res.list);
						}
					}
				}
			});
		}

		public void RequestStrengthSelect(long partsUID, Action<GameArenaPartsStrengthSelectResponse> onFinish)
		{
			Request(GameArenaPartsStrengthSelectRequest.Create(partsUID), (bool success, ServerWebResponse response) => {
				if(success) {
					GameArenaPartsStrengthSelectResponse res = response as GameArenaPartsStrengthSelectResponse;
					if(res != null) {
						if(onFinish != null) {
							onFinish(res);
						}
					}
				}
			});
		}
	}

	private void GetPredictedVal(int err, SSvUnit unit, SSvArenaPartsStrength[] list)
	{
		// The strength-select response is bundled with the exec error code, unit and list into one
		// ResultInfos.
		connecter.RequestStrengthSelect(parts.uniq_id, (GameArenaPartsStrengthSelectResponse res) => {
			if(onFinish != null) {
				ResultInfos infos = new ResultInfos();
				infos.errorType = err;
				infos.skipEffect = effectSkip;
				infos.unit = unit;
				infos.predictionRes = res;
				infos.passage = list;

				// Invoking onFinish also closes the window through the handler added in Init.
				onFinish(infos);
			}
		});
	}
}
