/*
 * Shows an emblem: Setup loads a PNG from the emblem folder into the texture through TextureLoader
 * and sets the label, and Clear empties both.
 */
using UnityEngine;

namespace Emblem
{
    public class Controller : MonoBehaviour
    {
        private const string ResourcePathRoot = "Assets/Design/MenuUI/Emblem/";
        private const string ResourcePathKey = "EMBLEM_";
        private const string ResourcePathPrefab = "";
        private const string ResourcePathTexture = "";

        [SerializeField]
        private UITexture m_tex;
        [SerializeField]
        private UILabel m_text;

        private string m_resourceName = string.Empty;

        public void Setup(string texName_, string text_)
        {
            TextureLoader.Set(m_tex, ResourcePathRoot, texName_ + ".png", null, false);

            // An empty text_ leaves the label empty, while a null text_ takes this branch and is
            // passed on to the label as it is.
            if (text_ != string.Empty)
            {
                m_text.text = text_;
            }
            else
            {
                m_text.text = string.Empty;
            }
        }

        public void Clear()
        {
            m_tex.mainTexture = null;
            m_text.text = string.Empty;
        }


        private string GetTexName(int emblemId_)
        {
            // Pads the id to seven digits, so 42 gives EMBLEM_0000042.png.
            string id = ResourcePathKey + string.Format("{0:D7}", emblemId_);
            return id + ".png";
        }
    }
}
