using UnityEngine;
using System;
using System.Runtime.InteropServices;

#if UNITY_IPHONE
using System.Reflection;
#endif

//-------------------------------------------------------
// Memoryクラス
//-------------------------------------------------------
public class Memory : SingletonBase<Memory>
{


    // ------------------------------------------------------
    // iOS用のMemoryWarningイベント受付
    // ------------------------------------------------------
#if UNITY_IPHONE

    private bool m_sendOnLowMemory;

    private delegate void  LowMemDelegate();

#pragma warning disable 169
    [DllImport("__Internal")]
    private static extern void RegisterSetLowMemoryCallback(LowMemDelegate cb);
#pragma warning restore 169

    [AOT.MonoPInvokeCallback(typeof(LowMemDelegate))]
    static void ReceiveLowMemory()
    {
        PNKDebugManager.Instance.ReceiveLowMemory(); // debuggerにメモリ警告受信を設定
        Debuggers.System.Instance.ForceDisplay();    // 強制表示

        // Debugコンポーネントの中で一番最初のManagerを引っ張ってきて、OnLowMemoryを呼ぶ
        FieldInfo field = typeof(Debugger).GetField("s_Manager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        if (field != null && field.GetValue(null) != null)
        {
            ((Debugger)field.GetValue(null)).OnLowMemory();
        }

        PNKMemManager.Instance.ForceDump();
    }


#endif

}
