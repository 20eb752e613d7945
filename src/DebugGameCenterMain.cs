/*
 * A debug screen that draws a grid of buttons and two status labels with IMGUI, and steps a
 * Procedure from Update each frame. The buttons swap which method m_proc.Func holds. Only the
 * first button changes it, to Test1, and Test1 sets it back to Wait. The status label shows
 * m_message, which is only ever set to empty. The availability text is fixed.
 */
using UnityEngine;

public class DebugGameCenterMain : SingletonBase<DebugGameCenterMain>
{
    private string m_message;

    private const int WINDOW_WIDTH = 300;
    private const int WINDOW_HEIGHT = 200;
    /// <summary>
    /// Stays null until Start builds it. Unity calls Start before the first Update, so Update can
    /// rely on it.
    /// </summary>
    private Procedure m_proc = null;
    public int BASE_X = 20;
    public int BASE_Y = 20;
    public int BTN_WIDTH = 120;
    public int BTN_HEIGHT = 60;
    public int BTN_SHIFT_X = 140;
    public int BTN_SHIFT_Y = 80;

    protected override void OnSingletonAwake()
    {
        // 各種変数の初期化
        m_message = string.Empty;

        base.OnSingletonAwake();
    }

    protected override void OnSingletonDestroy()
    {
        base.OnSingletonDestroy();
    }

	private string[] btn_label = new string[] {
        "test1",
        "test2",
    };

    void Start()
    {
        m_proc = new Procedure();
        m_proc.Func = Wait;
    }

    void Update()
    {
        m_proc.Execute();       // 処理
    }

    void OnGUI()
    {
        for (int i = 0;i < btn_label.Length;i++)
        {
            // Buttons are laid out in rows of four. For example, index 5 gives column 1 and row 1,
            // so with the default fields its rect starts at (20 + 140, 20 + 80) = (160, 100).
            int x = i % 4;
            int y = i / 4;
            if (GUI.Button(new Rect(BASE_X + (x * BTN_SHIFT_X), BASE_Y + (y * BTN_SHIFT_Y), BTN_WIDTH, BTN_HEIGHT), btn_label[i]))
            {
                if(i==0)
                {
                    m_proc.Func = Test1;
                }
            }
        }

        // Centres a 300x200 area on screen. On a 1920x1080 screen it starts at (810, 440).
        GUILayout.BeginArea(new Rect((Screen.width - WINDOW_WIDTH) / 2, (Screen.height - WINDOW_HEIGHT) / 2, 300, 200));
        GUILayout.Label("Status :\n" + m_message);
        GUILayout.EndArea();

        // Anchors a 300x100 area to the bottom-right corner of the screen.
        GUILayout.BeginArea(new Rect(Screen.width - WINDOW_WIDTH, Screen.height - 100, 300, 100));
        string availability = "Not available.";
        GUILayout.Label("Game Center :" + availability);
        GUILayout.EndArea();
    }

    private void Wait()
    {
    }

    private void Test1()
    {
        m_proc.Func = Wait;
    }

    private void Test2()
    {
    }
}
