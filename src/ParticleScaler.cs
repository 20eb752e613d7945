/*
 * Keeps a particle object's world scale following the scale change of a root transform while
 * cancelling other changes in its parents. Awake records its own local and world scale and the
 * root's world scale; the root is found by climbing through ancestors that also carry this
 * component. Update then turns the root's growth since Awake into a new local scale. A zero scale
 * seen at Awake turns it off for good, and zero scales later skip single frames, so no division by
 * zero occurs.
 */
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public ParticleScaler()
    {
        awakeRootLossyScale = Vector3.one;
        awakeLocalScale = Vector3.one;
        awakeLossyScale = Vector3.one;
    }


    Transform cachedTransform;
    Transform CachedTransform
    {
        get
        {
            if(cachedTransform == null)
                cachedTransform = transform;

            return cachedTransform;
        }
    }


    Vector3 awakeRootLossyScale;
    Vector3 awakeLocalScale;
    Vector3 awakeLossyScale;
    bool isMeshRenderer;
    bool isScalingModeHierarchy;
    bool isAnyScaleZero;

    Transform rootTransform;


    void Awake()
    {
        awakeLocalScale = CachedTransform.localScale;
        if(awakeLocalScale.x == 0 || awakeLocalScale.y == 0 || awakeLocalScale.z == 0)
            isAnyScaleZero = true;

        awakeLossyScale = CachedTransform.lossyScale;
        if(awakeLossyScale.x == 0 || awakeLossyScale.y == 0 || awakeLossyScale.z == 0)
            isAnyScaleZero = true;

        ParticleSystemRenderer particleSystemRenderer = GetComponent<ParticleSystemRenderer>();
        if(particleSystemRenderer != null)
            isMeshRenderer = particleSystemRenderer.renderMode == ParticleSystemRenderMode.Mesh;

        ParticleSystem particleSystem = GetComponent<ParticleSystem>();
        if(particleSystem != null)
            isScalingModeHierarchy = particleSystem.scalingMode == ParticleSystemScalingMode.Hierarchy;

        //	Search new parent.
        rootTransform = SearchScalerRoot(gameObject);
        awakeRootLossyScale = rootTransform.lossyScale;
        if(awakeRootLossyScale.x == 0 || awakeRootLossyScale.y == 0 || awakeRootLossyScale.z == 0)
            isAnyScaleZero = true;
    }

    public void Update()
    {
        // Objects without a parent are skipped, because Update reads the parent's scale.
        if(!gameObject.HasParent() || isAnyScaleZero)
            return;

        //	Check new scale.
        Vector3 rootScale = rootTransform.lossyScale;
        // The new local scale is divided by the parent's current world scale, which cancels parent
        // changes other than the root's.
        Vector3 newScale = CachedTransform.parent.lossyScale;
        if(rootScale.x == 0 || rootScale.y == 0 || rootScale.z == 0)
            return;
        if(newScale.x == 0 || newScale.y == 0 || newScale.z == 0)
            return;

        //	Calc root diff scale from Awake.
        Vector3 rootDiffScale = new Vector3(rootScale.x / awakeRootLossyScale.x, rootScale.y / awakeRootLossyScale.y, rootScale.z / awakeRootLossyScale.z);

        //	Calc new local scale.
        Vector3 calclateScale = new Vector3(rootDiffScale.x * awakeLossyScale.x / newScale.x, rootDiffScale.y * awakeLossyScale.y / newScale.y, rootDiffScale.z * awakeLossyScale.z / newScale.z);
        // For example, a recorded world scale of 2, a root grown from 1 to 3 and a parent now at 3
        // give 3 * 2 / 3 = 2. The world scale becomes 6, which is the recorded 2 times the root's
        // growth. A zero result skips the frame.
        if(calclateScale.x == 0 || calclateScale.y == 0 || calclateScale.z == 0)
            return;

        // For mesh particles in hierarchy scaling mode, the local scale becomes the square root of
        // calculated over parent scale: calculated 4 with parent 1 gives 2.
        if(isMeshRenderer && isScalingModeHierarchy)
            CachedTransform.localScale = new Vector3(Mathf.Sqrt(newScale.x / calclateScale.x) * calclateScale.x / newScale.x, Mathf.Sqrt(newScale.y / calclateScale.y) * calclateScale.y / newScale.y, Mathf.Sqrt(newScale.z / calclateScale.z) * calclateScale.z / newScale.z);
        else
            CachedTransform.localScale = calclateScale;
    }

    //	Search new parent.
    Transform SearchScalerRoot(GameObject startingGameObject)
    {
        // Climbs while the object has a ParticleScaler and a parent. The root is the first
        // ancestor without one, or the topmost object, which is at least the parent when one
        // exists.
        if(startingGameObject.HasComponent<ParticleScaler>() && startingGameObject.HasParent())
            return SearchScalerRoot(startingGameObject.GetParent());

        return startingGameObject.transform;
    }
}
