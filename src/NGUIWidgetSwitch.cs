/*
 * Switches a set of NGUI widgets between an enabled and a disabled look, and turns an optional
 * BoxCollider on or off along with them. SetActive records the requested state in m_Masked first.
 * If the GameObject is inactive it stops there, and OnEnable replays the recorded state once the
 * object becomes active. With a configured list, each entry carries its own pair of colors and can
 * tween. With an empty list, each active UIWidget on the object or its children gets one shared
 * color instead, with no tween.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Velrenia/Common/NGUIWidgetSwitch")]
public class NGUIWidgetSwitch : MonoBehaviour
{
    /// <summary>
    /// Records which state the last SetActive call asked for: On after SetActive(false), Off after
    /// SetActive(true), and None if SetActive has never been called, in which case OnEnable leaves
    /// the widgets untouched.
    /// </summary>
    private enum Masked
    {
        None,
        On,
        Off
    }

    [SerializeField]
    private List<ColoredWidget> m_Widgets;

    [SerializeField]
    private BoxCollider m_Collider;

    [SerializeField]
    private Color allEnableColor;

    [SerializeField]
    private Color allDisabledColor;

    private Masked m_Masked;

    /// <summary>
    /// Tween length in seconds; it is used only when SetActive is called with anim set to true.
    /// </summary>
    public float duration = 0.2f;

    public List<ColoredWidget> Widgets
    {
        get { return m_Widgets; }
        set { m_Widgets = value; }
    }

    public BoxCollider Collider
    {
        get { return m_Collider; }
        set { m_Collider = value; }
    }

    public Color AllEnableColor
    {
        get { return allEnableColor; }
        set { allEnableColor = value; }
    }

    public Color AllDisabledColor
    {
        get { return allDisabledColor; }
        set { allDisabledColor = value; }
    }

    /// <summary>
    /// Replays the state recorded while the object was inactive, without animation because anim
    /// defaults to false.
    /// </summary>
    void OnEnable()
    {
        if (m_Masked == Masked.On)
        {
            SetActive(false);
        }
        else if (m_Masked == Masked.Off)
        {
            SetActive(true);
        }
    }

    void OnDisable()
    {
    }

    public void SetActive(bool tf, bool anim = false)
    {
        if (tf)
        {
            m_Masked = Masked.Off;
        }
        else
        {
            m_Masked = Masked.On;
        }
        // m_Masked is already set above, so an inactive object still ends up in the requested
        // state once OnEnable runs.
        if (base.gameObject.activeInHierarchy == false)
        {
            return;
        }
        if (tf)
        {
            // Fallback for an empty list: GetComponentsInChildren without includeInactive skips
            // inactive children, and this path neither tweens nor updates a UIButtonColor.
            if (m_Widgets.Count == 0)
            {
                UIWidget[] Widgets = base.gameObject.GetComponentsInChildren<UIWidget>();
                foreach (UIWidget widget in Widgets)
                {
                    if (widget != null)
                    {
                        widget.color = allEnableColor;
                    }
                }
                if (m_Collider != null)
                {
                    m_Collider.enabled = true;
                }
                return;
            }
            foreach (var widget in m_Widgets)
            {
                if (widget.widget == null)
                {
                    continue;
                }
                if (anim == true)
                {
                    // The color is not set directly here, so the widget reaches enabledColor only
                    // when the tween finishes after duration seconds.
                    TweenColor.Begin(widget.widget.gameObject, this.duration, widget.enabledColor);
                    continue;
                }
                widget.widget.color = widget.enabledColor;
            }
            if (m_Collider != null)
            {
                m_Collider.enabled = true;
                // If the collider's object has a UIButtonColor whose tweenTarget is one of the
                // listed widgets, its defaultColor becomes that widget's enabledColor. Only the
                // first match is used.
                var buttonColor = m_Collider.GetComponent<UIButtonColor>();
                if (buttonColor != null)
                {
                    foreach (var widget in m_Widgets)
                    {
                        if (widget.widget == null)
                        {
                            continue;
                        }
                        if (buttonColor.tweenTarget != widget.widget.gameObject)
                        {
                            continue;
                        }
                        buttonColor.defaultColor = widget.enabledColor;
                        break;
                    }
                }
            }
            return;
        }
        if (m_Widgets.Count == 0)
        {
            UIWidget[] Widgets = base.gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in Widgets)
            {
                if (widget != null)
                {
                    widget.color = allDisabledColor;
                }
            }
            if (m_Collider != null)
            {
                m_Collider.enabled = false;
            }
            return;
        }
        // The disabled path mirrors the enabled one but leaves any UIButtonColor defaultColor as
        // it was.
        foreach (var widget in m_Widgets)
        {
            if (widget.widget == null)
            {
                continue;
            }
            if (anim == true)
            {
                TweenColor.Begin(widget.widget.gameObject, this.duration, widget.disabledColor);
                continue;
            }
            widget.widget.color = widget.disabledColor;
        }
        if (m_Collider != null)
        {
            m_Collider.enabled = false;
        }
    }

    /// <summary>
    /// Per-widget color pair, edited as an entry of the serialized list.
    /// </summary>
    [Serializable]
    public class ColoredWidget
    {
        [SerializeField]
        private UIWidget _widget;

        [SerializeField]
        private Color _enabledColor;

        [SerializeField]
        private Color _disabledColor;

        /// <summary>
        /// Assigning a widget when none was set captures its current color as enabledColor, and a
        /// darkened copy as disabledColor: RGB is multiplied by 0.25 and alpha is kept. For
        /// example, (1, 0.8, 0.4, 1) becomes (0.25, 0.2, 0.1, 1). Replacing an existing widget
        /// keeps the old colors, and values serialized through the inspector bypass this setter.
        /// </summary>
        public UIWidget widget
        {
            get { return _widget; }
            set
            {
                if (_widget != value)
                {
                    if (_widget == null)
                    {
                        this.enabledColor = value.color;
                        Color disabledclr = value.color;
                        disabledclr.r *= 0.25f;
                        disabledclr.g *= 0.25f;
                        disabledclr.b *= 0.25f;
                        this.disabledColor = disabledclr;
                    }
                    _widget = value;
                }
            }
        }

        public Color enabledColor
        {
            get { return _enabledColor; }
            set { _enabledColor = value; }
        }

        public Color disabledColor
        {
            get { return _disabledColor; }
            set { _disabledColor = value; }
        }
    }
}
