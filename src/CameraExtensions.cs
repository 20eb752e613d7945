/*
 * Camera extension methods that set or test one layer's bit in the culling mask, looked up by
 * layer name. An unknown name leaves the mask unchanged, or reads as disabled.
 */
using UnityEngine;

public static class CameraExtensions
{
    public static void SetCullingMask(this Camera self, string layerName, bool enable)
    {
        int layerIndex = LayerMask.NameToLayer(layerName);
        if( layerIndex < 0 || 31 < layerIndex) {
            return;
        }
        int layerMask = 1 << layerIndex;

        // Clears the layer's bit, then sets it again only when enabling. For example, layer 8
        // gives mask 256, and the other 31 bits stay as they were.
        self.cullingMask = (self.cullingMask & ~layerMask) | ( enable ? layerMask : 0 );
    }

    public static bool IsCullingMaskEnable(this Camera self, string layerName)
    {
        int layerIndex = LayerMask.NameToLayer(layerName);
        if( layerIndex < 0 || 31 < layerIndex) {
            return false;
        }
        int layerMask = 1 << layerIndex;

        return (self.cullingMask & layerMask) == 0 ? false : true;
    }
}
