/*
 * Test component that initialises a GashaBannerView and shows its banner texture on the UITexture
 * of the same object. It also draws a button that plays the view.
 */
using UnityEngine;

namespace Gasha.Test
{
    [RequireComponent(typeof(UITexture))]
    public class GashaBannerTester : MonoBehaviour
    {
        public GashaBannerView view;

        private UITexture targetTexture;

        // Use this for initialization
        void Start()
        {
            // With no view assigned, the texture is never set and OnGUI draws nothing.
            if (view != null)
            {
                view.Init();
                targetTexture = GetComponent<UITexture>();

                targetTexture.mainTexture = view.BannerTexture;
            }
        }


        void OnGUI()
        {
            if (view == null)
            {
                return;
            }

            if (GUILayout.Button("Play", GUILayout.Width(200), GUILayout.Height(40)))
            {
                view.Play();
            }
        }
    }
}
