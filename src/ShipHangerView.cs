/*
 * A Unity view holding the battleship attack button, the player and enemy turn-wait labels and the
 * two icon parent nodes. Button changes are delegated to the nested AttackBtn; its BoxCollider's
 * enabled state is what IsAttackBtnEnable reports. TurnWait wraps a root node and a label and
 * tolerates either being unassigned. Icons are instantiated from a prefab path and parented under
 * the chosen node. AttackBtnDisappear fades the button and then deactivates it one second later
 * through Invoke.
 */
using System;
using UnityEngine;

public class ShipHangerView : MonoBehaviour
{
	private const string BattleShipIconPrefabPath = "Assets/Design/MenuUI/Card/Prefab/Icon/item_mixed_unit_icon.prefab";

	private const int BATTLE_SHIP_ICON_DEPTH = 75;

	[SerializeField]
	private ShipHangerView.AttackBtn btn;

	[SerializeField]
	private ShipHangerView.TurnWait turnLabel;

	/// <summary>
	/// Hold time in seconds. BattleShipActionInterface compares its accumulated Time.deltaTime
	/// against this value.
	/// </summary>
	[SerializeField]
	private float battleShiptAttackPressTimeMax;

    [SerializeField]
    private Transform battleShiptIconNode;

    [SerializeField]
    private Transform enemyBattleShiptIconNode;

	[SerializeField]
	private ShipHangerView.TurnWait enemyTurnLabel;

    public UIEventListener BattleShipAttackBtn
    {
        get
        {
            return this.battleShipAttackBtn;
        }
    }

	public float BattleShiptAttackPressTimeMax
	{
		get
		{
			return this.battleShiptAttackPressTimeMax;
		}
	}

    /// <summary>
    /// Returns the same listener as the public BattleShipAttackBtn property; both read through btn.
    /// </summary>
    private UIEventListener battleShipAttackBtn
    {
        get
        {
            return this.btn.AttackBtnEventListener;
        }
    }

    private void Awake()
    {
        // The button starts hidden until ShowBattleShipAttackBtn activates it.
        if (BattleShipAttackBtn != null)
        {
            this.battleShipAttackBtn.gameObject.SetActive(false);
        }
    }

    public void LoadShowBattleShipAttackIcon(int bid)
    {
        SetLoadShowBattleShipAttackIcon(bid, this.battleShiptIconNode);
    }

    public void LoadEnemyShowBattleShipAttackIcon(int bid)
    {
        SetLoadShowBattleShipAttackIcon(bid, this.enemyBattleShiptIconNode);
    }

    public void SetActiveIcon(bool active)
    {
        if (battleShiptIconNode != null)
        {
            battleShiptIconNode.gameObject.SetActive(active);
        }

        if (enemyBattleShiptIconNode != null)
        {
            enemyBattleShiptIconNode.gameObject.SetActive(active);
			// The enemy turn label follows the icon only when the enemy node has at least one
			// child, meaning an icon has been loaded into it.
			if(null != enemyTurnLabel && 0 < enemyBattleShiptIconNode.childCount)
			{
				enemyTurnLabel.SetActive(active);
			}
        }
    }

    public void AttackBtnActive(bool active)
    {
        this.btn.SetActive(active);
    }

    public void AttackBtnEnable(bool enable)
    {
        this.btn.Enable(enable);
    }

    public bool IsAttackBtnEnable()
    {
        return this.btn.IsEnable();
    }

    public void AttackBtnWait()
    {
        this.btn.Wait();
    }

    public void AttackBtnClickAnim()
    {
        this.btn.ClickAnim();
    }

    public void AttackBtnOnPress(UIEventListener.BoolDelegate boolDelegate)
    {
        this.btn.AttackBtnEventListener.onPress = boolDelegate;
    }

	public void AttackBtnOnHover(UIEventListener.BoolDelegate boolDelegate)
	{
		this.btn.AttackBtnEventListener.onHover = boolDelegate;
	}

    public void AttackBtnDisappear()
    {
        this.btn.Disappear();
        // DisappearEnd is called by name one second later to deactivate the button after the fade.
        // Renaming that method breaks this call without a compile error.
        base.Invoke("DisappearEnd", 1.0f);
    }

    public void TurnLabelActive(bool active)
    {
        this.turnLabel.SetActive(active);
    }

    public void SetWaitTurn(int turn)
    {
        this.turnLabel.SetTurn(turn);
        // The label shows only for a positive turn count. For example, 3 shows "3", while 0 or
        // less hides it.
        bool active = (0 < turn);
        TurnLabelActive(active);
    }

    public void EnemyTurnLabelActive(bool active)
    {
        if(enemyTurnLabel != null)
        {
            enemyTurnLabel.SetActive(active);
        }
    }

    public void SetEnemyWaitTurn(int turn)
    {
        if(enemyTurnLabel != null)
        {
            enemyTurnLabel.SetTurn(turn);
            EnemyTurnLabelActive(0 < turn);
        }
    }

    /// <summary>
    /// バトルシップアイコンの表示処理
    /// </summary>
    private void SetLoadShowBattleShipAttackIcon(int bid, Transform parent)
    {
        if (parent == null)
        {
            return;
        }

        // Each call instantiates a new icon; this method does not remove icons placed under the
        // same parent earlier.
        GameObject go = UnityEngine.Object.Instantiate(ResourceLoader.Load(BattleShipIconPrefabPath)) as GameObject;
        if (go != null)
        {
            // 艦船アイコンから必要な設定を行う。
            var icon = go.GetComponent<IconBaseMixedUnit>();
            icon.Init(bid, -1, 0L, 0, 0, false, null, true, false, 0, true);
            icon.SetIconDepth(BATTLE_SHIP_ICON_DEPTH);

            go.SetParent(parent);
            // After reparenting, the local transform is reset so the icon sits at the parent's
            // origin.
            icon.transform.ResetLocalTransform();

            // Activates the parent so the icon appears even if SetActiveIcon(false) hid it
            // earlier.
            parent.gameObject.SetActive(true);
        }
    }

    private void DisappearEnd()
    {
        AttackBtnActive(false);
    }

    [Serializable]
    public class AttackBtn
    {
        [SerializeField]
        private UIEventListener attackBtnEventListener;

        [SerializeField]
        private BoxCollider attackBtnBoxCollider;

        [SerializeField]
        private GameObject hideNode;

        [SerializeField]
        private GameObject glowNode;

        [SerializeField]
        private TweenScale markTeenScale;

        [SerializeField]
        private GameObject backEffectNode;

        [SerializeField]
        private GameObject clickAnimTargetNode;

        [SerializeField]
        private Animation clickAnim;

        [SerializeField]
        private TweenAlpha rootAlpha;

        /// <summary>
        /// Ensures the notify sound plays only on the first Enable(true) for this instance. Nothing
        /// in the shown code resets it.
        /// </summary>
        private bool se_play = false;

        public UIEventListener AttackBtnEventListener
        {
            get
            {
                return this.attackBtnEventListener;
            }
        }

        public void SetActive(bool active)
        {
            this.attackBtnEventListener.gameObject.SetActive(active);
            if (active)
            {
                this.rootAlpha.ResetToBeginning();
            }
        }

        /// <summary>
        /// Shows the hide cover, stops the mark scale tween and the back sprite animation, hides
        /// the glow and turns off the collider.
        /// </summary>
        public void Wait()
        {
            bool enable = false;
            hideNode.SetActive(!enable);
            markTeenScale.enabled = enable;
            backEffectNode.GetComponent<UISpriteAnimation>().enabled = enable;
            glowNode.SetActive(enable);
            this.attackBtnBoxCollider.enabled = enable;
            if (enable)
            {
                this.rootAlpha.ResetToBeginning();
            }
        }

        public void Enable(bool enable)
        {
            hideNode.SetActive(!enable);
            // Unlike Wait, the scale tween and sprite animation stay running even when the button
            // is disabled.
            markTeenScale.enabled = true;
            backEffectNode.GetComponent<UISpriteAnimation>().enabled = true;
            glowNode.SetActive(enable);
            this.attackBtnBoxCollider.enabled = enable;
            if (enable)
            {
                this.rootAlpha.ResetToBeginning();
                if (!se_play)
                {
                    se_play = true;
                    SeManager.PlaySE(Battle.Sound.SEBattleDef.NOTIFY_MIND, false);
                }
            }
        }

        public bool IsEnable()
        {
            // The collider doubles as the enabled state, so Disappear and Wait also make this
            // return false.
            return this.attackBtnBoxCollider.enabled;
        }

        public void ClickAnim()
        {
            this.clickAnim.Play();
        }

        /// <summary>
        /// Blocks input, then fades the root alpha forward. SetActive(true) rewinds this tween when
        /// the button is shown again.
        /// </summary>
        public void Disappear()
        {
            this.attackBtnBoxCollider.enabled = false;
            this.rootAlpha.enabled = true;
            this.rootAlpha.PlayForward();
        }
    }

    [Serializable]
    public class TurnWait
    {
        [SerializeField]
        private GameObject rootNode;

        [SerializeField]
        private UILabel turnLabel;

        public void SetActive(bool active)
        {
            if (rootNode != null)
            {
                rootNode.SetActive(active);
            }
        }

        public void SetTurn(int turn)
        {
            // An unassigned label makes SetTurn do nothing.
            if (turnLabel != null)
            {
                turnLabel.text = turn.ToString();
            }
        }
    }
}
