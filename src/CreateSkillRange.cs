/*
 * Builds a flat quad on the XZ plane to show a skill's area and animates its material. CreateMesh
 * adds a mesh filter and renderer, shears the quad by the given angle and keeps the material.
 * StartUVScroll and StartBlink run coroutines by name, so the Stop methods can end them. OnDestroy
 * stops both coroutines and destroys the mesh it created.
 */
using UnityEngine;
using System.Collections;

public class CreateSkillRange : MonoBehaviour
{
	private Material material;
	private Mesh skillMesh;

	void OnDestroy()
	{
		StopUVSCorll();
		StopBlink();
		material = null;
		if(skillMesh != null) {
			Destroy(skillMesh);
			skillMesh = null;
		}
	}

	public CreateSkillRange CreateMesh(float width, float depth,float angle = 90,float uvNum_x = 1F, float uvNum_y = 1F,Material material = null)
	{
		float w = width * 0.5F;
		float d = depth * 0.5F;

		// コンポーネント設定
		MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
		MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();


		Mesh mesh = new Mesh();
		skillMesh = mesh;
		mesh.name = "skill_mesh";
		
		Vector3[] vertices = new Vector3[]{
			new Vector3(-w,     0.0F,    d),
			new Vector3( w,     0.0F,    d),
			new Vector3(-w,     0.0F,   -d),
			new Vector3( w,     0.0F,   -d)
		};

		for(int i = 0; i < vertices.Length; ++i)
		{
			// Shifts each vertex along x by z over tan(angle): at 45 degrees with depth 2, the far
			// edge moves +1 and the near edge -1, and at 90 degrees the shift is about zero.
			vertices[i].x += vertices[i].z / Mathf.Tan(angle * Mathf.PI / 180.0f);
		}

		int[] triangles = new int[]{
			0, 1, 2,
			2, 1, 3,
		};

		// uvNum_x scales the v coordinate and uvNum_y the u coordinate, tiling the texture that
		// many times.
		Vector2[] uvs = new Vector2[]{
			new Vector2(0.0F,     1.0F * uvNum_x),
			new Vector2(0.0F,     0.0F),
			new Vector2(1.0F * uvNum_y,     1.0F * uvNum_x),
			new Vector2(1.0F * uvNum_y,     0.0F)
		};
		
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;
		
		meshFilter.sharedMesh = mesh;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		
		this.material = material;
		meshRenderer.material = material;
		return this;
	}
	
	public void DestoryMesh()
	{
		Destroy(gameObject);
	}

	//-------------------------------------------
	
	public void StartUVScroll(Vector2 dir)
	{
		// Started by name because StopCoroutine with a string only stops coroutines that were
		// started with that string.
		StartCoroutine("AnimUpdate",dir);
	}
	
	public void StopUVSCorll()
	{
		StopCoroutine("AnimUpdate");
	}
	
	public IEnumerator AnimUpdate(Vector2 dir)
	{
		Vector2 offset = Vector2.zero;
		float animSpeed = 0.01f;

		yield return null;
		while(true)
		{
			if(material != null) {
				// Moves 0.01 per frame times the direction, with dir.y driving the u offset and
				// dir.x the v offset, wrapping between 0 and 1.
				offset.x += animSpeed * dir.y;
				if(offset.x > 1)
					offset.x = 0;
				if(offset.x < 0)
					offset.x = 1;

				offset.y += animSpeed * dir.x;
				if(offset.y > 1)
					offset.y = 0;
				if(offset.y < 0)
					offset.y = 1;

				material.SetTextureOffset("_MainTex",offset);
			}
			yield return null;
		}
	}
	//-------------------------------------------
	public void StartBlink()
	{
		StartCoroutine("BlinkUpdate");
	}
	
	public void StopBlink()
	{
		StopCoroutine("BlinkUpdate");
	}
	
	public IEnumerator BlinkUpdate()
	{
		float animSpeed = 3f;
		float flickTime = 1f;
		yield return null;
		while(true)
		{
			if(material != null) {

				flickTime += Time.deltaTime * animSpeed;
				Color materialColor = material.color;
				// flickTime starts at 1 and climbs 3 per second, so alpha falls from 1 to 0 in a
				// third of a second and a full pulse takes two thirds.
				materialColor.a = Mathf.PingPong(flickTime, 1.0f);
				material.color = materialColor;

			}
			yield return null;
		}
	}
}
