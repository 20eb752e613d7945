/*
 * Shows and hides two activity panels, one for network traffic and one for loading, through static
 * calls on the single instance. The Connecting type also toggles a Collider on this object
 * together with StaticManager.BackKeyLock, which blocks taps and the back key while that panel is
 * up. The Loading type only shows or hides its panel. Awake hides both panels and disables the
 * collider, so start calls begin from a hidden state.
 */
using UnityEngine;

/// <summary>
/// 通信中インジケーター
/// </summary>
public class Indicator : SingletonBase<Indicator>
{
    /// <summary> インジケーターの種別 </summary>
    public enum IndicatorType { Connecting, Loading }

    [SerializeField]
    public GameObject panelConnecting;      // 通信中パネル

    [SerializeField]
    public GameObject panelLoading;         // ロード中パネル

    /// <summary>
    /// アクティビティインジケーターを表示
    /// </summary>
    public static void StartActivityIndicator(IndicatorType type = IndicatorType.Connecting, bool withConnectingCollider = true)
    {
        // Calls made while no instance exists return without doing anything.
        if (Instance == null) return;

        // 引数に応じて、インジケーターを切り替えて表示する
        switch (type)
        {
            // Only this case can block input; passing withConnectingCollider as false shows the
            // panel but leaves taps and the back key working.
            case IndicatorType.Connecting:
                Instance.PlayAnim(Instance.panelConnecting);

                // 指定時のみコリジョン有効
                if (withConnectingCollider) Instance.SetCollider(true);

                break;
            case IndicatorType.Loading:
                Instance.PlayAnim(Instance.panelLoading);
                break;

            default: break;
        }
    }

    /// <summary>
    /// アクティビティインジケーターを非表示
    /// </summary>
    public static void StopActivityIndicator(IndicatorType type = IndicatorType.Connecting)
    {
        if (Instance == null) return;

        // 引数に応じて、インジケーターを切り替えて非表示にする
        switch (type)
        {
            case IndicatorType.Connecting:
                Instance.StopAnim(Instance.panelConnecting);
                // Stopping Connecting always releases the collider and the lock. If the start call
                // did not enable them, SetCollider sees no change and returns.
                Instance.SetCollider(false);
                break;
            case IndicatorType.Loading:
                Instance.StopAnim(Instance.panelLoading);
                break;

            default: break;
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    protected override void OnSingletonAwake()
    {
        gameObject.SetActive(true);
        // If either panel is unassigned, setup stops here and the collider is left as the scene
        // set it.
        if (panelConnecting == null || panelLoading == null) return;

        StopAnim(Instance.panelConnecting);
        StopAnim(Instance.panelLoading);

        // 初期値を非表示に設定
        GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// 破棄時にコリジョンを無効化する
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        // Releasing the collider here also clears BackKeyLock, so destroying the indicator
        // mid-request does not leave the back key locked.
        SetCollider(false);
    }

    // アニメーションオブジェクトを指定して、再生
    private void PlayAnim(GameObject panelObject)
    {
        // A panel that is already visible is left alone, so repeated start calls do not restart
        // its Animation.
        if (panelObject.activeSelf) return;

        panelObject.SetActive(true);
        var animation = panelObject.GetComponent<Animation>();
        if (animation != null)
        {
            animation.Play();
        }
    }

    // アニメーションオブジェクトを指定して、停止
    private void StopAnim(GameObject panelObject)
    {
        if (!panelObject.activeSelf) return;

        panelObject.SetActive(false);
        var animation = panelObject.GetComponent<Animation>();
        if (animation != null)
        {
            animation.Stop();
        }
    }

    /// <summary>
    /// 全面に見えないオブジェクトを配置し、押させないようコリジョンをONにするやつ
    /// ボタン連打でコミュニケーションエラー防止とかに使う
    /// </summary>
    private void SetCollider(bool bl)
    {
        // 要求が同じであれば何もしない
        if (bl == GetComponent<Collider>().enabled) return;

        // 現状を動機に設定する
        GetComponent<Collider>().enabled = bl;

        // インジケーター有効時は、BackKeyを押せないようにする
        if (bl)
        {
            // The lock is written only on a real change of the collider state, because requests
            // equal to the current state return above.
            StaticManager.BackKeyLock = true;
        }
        else
        {
            StaticManager.BackKeyLock = false;
        }
    }
}
