/*
 * Shows a story character on two UITextures by picking a body texture and an optional face texture
 * out of a list of loaded textures that the caller supplies. SetTexture picks the body and passes
 * on to SetFace. Every path ends in UpdateTexture, which frees the previous composite and then
 * shows nothing, the bare body, or a body-and-face texture built by EpisodeCharaTextureMaker. Only
 * that composite is destroyed here, and the cached textures are never destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EpisodeCharaTextureHolder : MonoBehaviour
{
	public UITexture m_charaTex;

	public UITexture m_effectTex;

	private int m_body_id = -1;

	private string m_face_type = string.Empty;

	private Texture2D m_cachedBodyTex;

	private Texture2D m_cachedFaceTex;

	private Texture m_bondedTex;

	public int CharaID
	{
		get
		{
			return this.m_body_id;
		}
	}

	public string CharaFace
	{
		get
		{
			return this.m_face_type;
		}
	}

	public bool SetTexture(int chara_id, string face_type, List<Texture2D> cached_tex)
	{
		if (chara_id > -1)
		{
			this.m_body_id = chara_id;
			// Texture names are compared without the .png extension, so the filename is stripped
			// before the lookup.
			string text = TextureUtil.GetFilename(TextureUtil.Path.STORY_CHARA, chara_id, string.Empty).Replace(".png", string.Empty);
			this.m_cachedBodyTex = this.FindTexture(cached_tex, text);
			if (this.m_cachedBodyTex != null)
			{
				return this.SetFace(face_type, cached_tex);
			}
			// If the body is not in the list, the holder resets to empty, which also clears any
			// face.
			this.m_body_id = -1;
			this.m_cachedBodyTex = null;
			this.ClearFace();
			return false;
		}
		else
		{
			this.m_body_id = -1;
			this.m_cachedBodyTex = null;
			this.ClearFace();
			return false;
		}
	}

	public bool SetFace(string face_type, List<Texture2D> cached_tex)
	{
		this.m_face_type = face_type;
		// An empty face type means body only and counts as success.
		if (face_type == string.Empty)
		{
			this.m_cachedFaceTex = null;
			this.UpdateTexture(false);
			return true;
		}
		if (this.m_cachedBodyTex == null)
		{
			return this.UpdateTexture(true);
		}
		string text = TextureUtil.GetFilename(TextureUtil.Path.STORY_CHARA, this.m_body_id, face_type).Replace(".png", string.Empty);
		this.m_cachedFaceTex = this.FindTexture(cached_tex, text);
		// A face missing from the list leaves the bare body shown, and the call still returns true
		// because UpdateTexture gets judge_face false.
		return this.UpdateTexture(false);
	}

	public void ClearChara()
	{
		this.m_body_id = -1;
		this.m_face_type = string.Empty;
		this.m_cachedBodyTex = null;
		this.m_cachedFaceTex = null;
		this.UpdateTexture(false);
	}

	public void ClearFace()
	{
		this.m_face_type = string.Empty;
		this.m_cachedFaceTex = null;
		this.UpdateTexture(false);
	}

	private bool UpdateTexture(bool judge_face = false)
	{
		if (this.m_bondedTex != null)
		{
			// The previous composite is destroyed before anything else, so each update frees the
			// texture it replaces.
			UnityEngine.Object.Destroy(this.m_bondedTex);
			this.m_bondedTex = null;
		}
		if (this.m_cachedBodyTex == null)
		{
			this.m_face_type = string.Empty;
			this.m_cachedFaceTex = null;
			this.m_effectTex.mainTexture = this.m_charaTex.mainTexture = null;
			return false;
		}
		if (this.m_cachedFaceTex == null)
		{
			this.m_effectTex.mainTexture = this.m_charaTex.mainTexture = this.m_cachedBodyTex;
			this.m_charaTex.SetDirty();
			this.m_effectTex.SetDirty();
			this.ResizeCharaTex();
			return !judge_face;
		}
		if (this.m_cachedFaceTex != null && this.m_cachedBodyTex != null)
		{
			this.m_effectTex.mainTexture = this.m_charaTex.mainTexture = (this.m_bondedTex = EpisodeCharaTextureMaker.BondStoryTexture(this.m_cachedBodyTex, this.m_cachedFaceTex));
			this.m_charaTex.SetDirty();
			this.m_effectTex.SetDirty();
			this.ResizeCharaTex();
			return true;
		}
		return false;
	}

	private void ResizeCharaTex()
	{
		this.m_charaTex.MakePixelPerfect();
		this.m_effectTex.MakePixelPerfect();
	}

	private Texture2D FindTexture(List<Texture2D> cached_tex, string tex_name)
	{
		if (cached_tex != null && cached_tex.Count > 0)
		{
			foreach (Texture2D texture2D in cached_tex)
			{
				if (texture2D.name == tex_name)
				{
					return texture2D;
				}
			}
		}
		return null;
	}
}
