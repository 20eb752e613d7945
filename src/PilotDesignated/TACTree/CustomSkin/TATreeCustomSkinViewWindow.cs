/*
 * Pops up a dialog showing a pilot skin picture and a localized confirmation message built from
 * the given display data. Create builds it only when no object with the prefab's name exists, and
 * both closing the window and destroying the object clear the dialog's UI group.
 */
using UnityEngine;

namespace PilotDesignated
{
namespace TACTree
{
namespace CustomSkin
{
    public class TATreeCustomSkinViewWindow : MonoBehaviour
    {
        public const string Group = "tatree_custom_skin_view";
        const string PrefabPath = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_pponly_dialog_pcustom.prefab";
        const string PrefabName = "panel_pponly_dialog_pcustom";

        [SerializeField]
        WindowBase winBase;
        [SerializeField]
        private UILabel m_caption;
        [SerializeField]
        private UILabel m_message;
        [SerializeField]
        UITexture m_charaTex;

        void OnDestroy()
        {
            UIManager.ClearGroup(Group);
        }

        public static void Create(SSvPilotChipDisp2 d )
        {
            if( !UIManager.IsExist(PrefabName) ){
                var obj = UIManager.InstantiateDialog(PrefabPath, Group);
        
                var custom = obj.GetComponent<TATreeCustomSkinViewWindow>();
                if (custom != null)
                {
                    custom.Init(d);
                }
            }
        }

        void Init(SSvPilotChipDisp2 d)
        {
            m_caption.text = Localization.Get("PILOT_SKILL_TREE_POP_WINDOW_PILOT_SKIN_TITLE");
            // d.param fills the placeholder of the localized message, and d.image names the pilot
            // texture.
            m_message.text = string.Format(Localization.Get("PILOT_SKILL_TREE_POP_WINDOW_PILOT_SKIN_CONFIRM_MESSAGE"), d.param);

            TextureLoader.SetBasename(m_charaTex, TextureUtil.Path.PILOT_SS, d.image);

            // Closing calls OnDestroy directly, so the group is cleared at close and again when
            // Unity destroys the object.
            winBase.ClosedDelegate = (WindowBase winbase ) =>{ 
                OnDestroy();
            };

            winBase.Open(SECommonDef.NONE, true);
        }

    }
}
}
}
