/*
 * Each time a camera is about to render the object, copies that camera's rotation onto it, in edit
 * mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshBillboard : MonoBehaviour
{
    Transform cachedTransform;

    Transform myTransform
    {
        get
        {
            if(cachedTransform == null)
                cachedTransform = transform;

            return cachedTransform;
        }
    }

    void OnWillRenderObject()
    {
        if (myTransform != null && Camera.current != null)
            myTransform.rotation = Camera.current.transform.rotation;
    }
}
