/*
 * Spawns a character prefab by ID for a menu and starts a fade on its body.
 * CreateCharacterFromPrefab resolves the ID to a path, instantiates the loaded prefab, then sets a
 * fixed local transform, a name and a layer. It then drives every renderer under the cha_body
 * child with one MaterialColorTweener. The Unity message methods are empty.
 */
using UnityEngine;
using System;

public class MenuModelLoader : MonoBehaviour{
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDestroy(){
	}


	public static GameObject CreateCharacterFromPrefab(int pfb_id, Transform startPos, bool is_additive=false, string obj_name = "obj_model", Action on_finish=null){
		string pfbFile = CharaPrefabUtility.PrefabIDToFullPath(pfb_id);

		//Call the PreFab
		Vector3 v = new Vector3(0.0f,180.0f,0.0f);

		// startPos only sets the spawn point; the fixed values below replace it, so the result is
		// always at (1.5, -0.2, -0.5), scale 0.6, turned 180 degrees about Y.
		Vector3 pos = startPos.localPosition;
		GameObject obj_Human = Instantiate( ResourceLoader.Load(pfbFile), pos, Quaternion.identity) as GameObject;

		obj_Human.transform.localPosition = new Vector3(1.5f, -0.2f, -0.5f);
		obj_Human.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		obj_Human.transform.localRotation = Quaternion.Euler(v);

		obj_Human.name = obj_name;

		CharaBehavior cb = obj_Human.GetComponent<CharaBehavior>();
		// Only this object moves to the Player layer, because Unity does not pass a layer change
		// down to child objects.
		cb._bodyTransform.gameObject.layer = LayerMask.NameToLayer("Player");
		Transform body_root = obj_Human.transform.Find("cha_body");
		// With no cha_body child, or no renderer under it, no tween starts and on_finish is never
		// handed on by this method.
		if(body_root != null){
			Renderer[] renderers = body_root.GetComponentsInChildren<Renderer>();
			if(renderers.Length>0){
				float fadeTime = 0.79f;
				// Additive mode fades alpha from 1 to 0 over 0.79 s. The other branch fades from
				// 0.15 to 1.
				if(is_additive == true){
					renderers[0].material.shader=Shader.Find("Heaven/Gasha/ConstantAdditive");
					renderers[0].material.color=new Color(renderers[0].material.color.r,renderers[0].material.color.g,renderers[0].material.color.b,1);
					
					MaterialColorTweener tweener = MaterialColorTweener.CreateNewMatTweener(renderers[0].material, body_root);
					for(int i=1; i<renderers.Length; ++i){
						renderers[i].material.shader=Shader.Find("Heaven/Gasha/ConstantAdditive");
						// Each material takes the RGB of the first material, so all body parts
						// share one tint and tween together.
						renderers[i].material.color=new Color(renderers[0].material.color.r,renderers[0].material.color.g,renderers[0].material.color.b,1);
						tweener.AddMatList(renderers[i].material);
					}
					tweener.StartTweenColor( new Color(renderers[0].material.color.r,renderers[0].material.color.g,renderers[0].material.color.b,0)  , fadeTime, false, on_finish);
				}else{
					renderers[0].material.shader=Shader.Find("Heaven/Gasha/ConstantAlpha");
					renderers[0].material.color=new Color(renderers[0].material.color.r,renderers[0].material.color.g,renderers[0].material.color.b,0.15f);
					
					MaterialColorTweener tweener = MaterialColorTweener.CreateNewMatTweener(renderers[0].material, body_root);
					for(int i=1; i<renderers.Length; ++i){
						renderers[i].material.shader=Shader.Find("Heaven/Gasha/ConstantAlpha");
						renderers[i].material.color=new Color(renderers[0].material.color.r,renderers[0].material.color.g,renderers[0].material.color.b,0.15f);
						tweener.AddMatList(renderers[i].material);
					}
					tweener.StartTweenColor( new Color(renderers[0].material.color.r,renderers[0].material.color.g,renderers[0].material.color.b, 1f)  , fadeTime, false, on_finish);
				}
			}
		}
		
		// Returns at once while the fade is still running on the tweener.
		return obj_Human;
	}
	

}
