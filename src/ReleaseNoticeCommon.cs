/*
 * Base component that holds serialized references to a title label, a message label, a hint label
 * and a window for subclasses to use.
 */
using UnityEngine;

public class ReleaseNoticeCommon : MonoBehaviour
{
   //******************************
   // UI参照用
   //******************************
   [SerializeField]
   protected UILabel title;

   [SerializeField]
   protected UILabel message;

   [SerializeField]
   protected UILabel hint;

   [SerializeField]
   protected WindowBase winBase;
}
