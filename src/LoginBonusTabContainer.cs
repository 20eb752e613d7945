/*
 * Exposes a tab row's title label and click listener, which LoginBonusController sets when binding
 * rows.
 */
using UnityEngine;
using Heaven;

public class LoginBonusTabContainer : MonoBehaviour
{
    [SerializeField] private UILabel m_titleText;
    [SerializeField] private UIEventListener m_eventListener;
    

    public UILabel TitleText { get { return m_titleText; } }
    public UIEventListener EventListener { get { return m_eventListener; } }
}
