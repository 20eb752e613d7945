/*
 * On Awake, lets the background camera also draw objects on the BackGround layer.
 */
using UnityEngine;

public class GuildTopBGView : MonoBehaviour
{
    [SerializeField] private UITexture texBG;
    [SerializeField] private Camera bgCamera;

    public const string Layer = "BackGround";

    private void Awake()
    {
        bgCamera.cullingMask |= 1 << LayerMask.NameToLayer(Layer);
    }
}
