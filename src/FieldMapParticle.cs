/*
 * Places a particle effect on the field by chip coordinates: Awake moves its whole hierarchy onto
 * the field map layer, Init records the particle type, and SetChipPos stores the chip position and
 * converts it to a world position at the effect depth.
 */
using UnityEngine;

public class FieldMapParticle : MonoBehaviour {
    // チップ座標系
    public int ChipX {get; private set;}
    public int ChipY {get; private set;}
    public FieldMapParticleData.ParticleType pType {get; private set;}

	// ------------------------------------
	// Unity ruoutine
	// ------------------------------------
	void Awake () {
        // レイヤー全体を変更
        gameObject.SetLayerRecrusively(FieldMapResource.Layer);
    }

	void Start ()
    {
	}

	void Update () {
	}

	void OnDestroy ()
    {
	}

    public void Init(FieldMapParticleData.ParticleType pType) {
        this.pType = pType;
    }

    public void SetChipPos(int x, int y) {
        ChipX = x;
        ChipY = y;

        var wp = FieldMapChip.ChipPosToWorldPos(x, y);
        wp.z = FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.EFFECT];
        transform.position = wp;
    }
}
