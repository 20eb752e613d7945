/*
 * Colors one rank bar of the skill tree as reached or not reached. Every sprite and label under
 * objBarParent turns white or gray, and the listed background sprites turn blue or gray.
 */
using System;
using UnityEngine;

namespace PilotDesignated.TACTree.TreeView
{
    [Serializable]
    public class DispRankBg {
        private static readonly Color32 EnableBgColor = new Color32( 0, 139, 255, 255 );

        public GameObject objBarParent;
        public UISprite[] sprBGList;

        public void InitDisp( bool isEnable_ ) {
            // GetComponentsInChildren includes objBarParent itself but by default skips inactive
            // children.
            UISprite[] sprList = objBarParent.GetComponentsInChildren<UISprite>();
            UILabel[] labelList = objBarParent.GetComponentsInChildren<UILabel>();

            // Background sprites are colored last, so any that also sit under objBarParent end up
            // blue rather than white.
            if ( isEnable_ ) {
                for ( int i = 0; i < sprList.Length; i++ ) {
                    sprList[ i ].color = Color.white;
                }
                for ( int j = 0; j < labelList.Length; j++ ) {
                    labelList[ j ].color = Color.white;
                }

                for ( int k = 0; k < sprBGList.Length; k++ ) {
                    sprBGList[ k ].color = EnableBgColor;
                }
            } else {
                for ( int i = 0; i < sprList.Length; i++ ) {
                    sprList[ i ].color = Color.gray;
                }
                for ( int j = 0; j < labelList.Length; j++ ) {
                    labelList[ j ].color = Color.gray;
                }

                for ( int k = 0; k < sprBGList.Length; k++ ) {
                    sprBGList[ k ].color = Color.gray;
                }
            }
        }
    }
}
