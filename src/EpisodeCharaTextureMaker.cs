/*
 * Builds one character texture by pasting a face image onto a body image. The face is centered
 * horizontally and fills the top rows of the body. The result is a new texture with clamp wrapping
 * and bilinear filtering.
 */
using UnityEngine;

public class EpisodeCharaTextureMaker
{
    #region Constructor
    public EpisodeCharaTextureMaker()
    {
    }
    #endregion

    #region Properties

    #endregion

    #region Texture2D
    public static Texture2D BondStoryTexture(UITexture defaultTex, UITexture faceTex)
    {
        // Without a face texture, the body's own texture is returned, not a copy.
        if (faceTex != null)
        {
            return BondStoryTexture(defaultTex.mainTexture as Texture2D, faceTex.mainTexture as Texture2D);
        }
        else
        {
            return defaultTex.mainTexture as Texture2D;
        }
    }

    public static Texture2D BondStoryTexture(Texture2D bodyTex,
                                          Texture2D faceTex)
    {
        // The new texture has the same size and format as the body, with no mipmaps. Both source
        // textures must be readable for GetPixels32.
        Texture2D resultTexture = new Texture2D(bodyTex.width, bodyTex.height, bodyTex.format, false, false);

        Color32[] bodyColor = bodyTex.GetPixels32();
        Color32[] faceColor = faceTex.GetPixels32();

        int difHorizon = bodyTex.width - faceTex.width;
        bool isOdd = difHorizon % 2 == 1;

        // Unity pixel arrays run row by row from the bottom, so a row offset of bodyH - faceH puts
        // the face in the top rows. Example: a 256x256 body with a 128x96 face gives a column
        // offset of 64 and a row offset of 160, so the face covers columns 64-191 and rows
        // 160-255.
        int offsetHorizon = difHorizon / 2;
        int offsetVertical = bodyTex.height - faceTex.height;

        int hPos = 0;
        bool isFace = false;

        int bodyIdx = 0;
        int faceIdx = 0;

        // y counts down from the height to 1, so bodyTex.height - y walks face rows 0 upward. Only
        // columns where hPos lies inside the face width take face pixels.
        for (int y = bodyTex.height; y > 0; y--)
        {
            for (int x = 0; x < bodyTex.width; x++)
            {
                hPos = x - offsetHorizon;
                isFace = hPos > -1 && hPos < faceTex.width && bodyTex.height - y < faceTex.height;

                bodyIdx = (bodyTex.height - y) * bodyTex.width + x;
                if (isFace)
                {
                    bodyIdx = (bodyTex.height - y + offsetVertical) * bodyTex.width + x;
                    faceIdx = (bodyTex.height - y) * faceTex.width + hPos;

                    // A pixel copy is skipped when either index runs past the end of its array.
                    if (bodyIdx < bodyColor.Length && faceIdx < faceColor.Length)
                    {
                        bodyColor[bodyIdx] = faceColor[faceIdx];
                    }
                }
            }
        }

        resultTexture.SetPixels32(bodyColor);
        resultTexture.Apply();

        resultTexture.wrapMode = TextureWrapMode.Clamp;
        resultTexture.filterMode = FilterMode.Bilinear;
        resultTexture.anisoLevel = 0;
        return resultTexture;
    }
    #endregion
}
