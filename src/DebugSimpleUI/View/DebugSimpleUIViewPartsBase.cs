/*
 * The base for debug-panel parts. It holds the serialized root object, label and collider, plus an
 * Arg hashtable whose tag entry is how the panel view finds parts. SetTag and IsTag write and read
 * that entry. Clone duplicates the whole GameObject and returns the requested component from the
 * copy. SetActive toggles the root object.
 */
using UnityEngine;
using System.Collections;

namespace DebugSimpleUI.View
{
    // グラフィックのベース
    public class DebugSimpleUIViewPartsBase : MonoBehaviour
    {
        internal const string TAG_KEY = "tag";

        [SerializeField]
        protected GameObject root;

        [SerializeField]
        protected UILabel text;

        [SerializeField]
        protected BoxCollider box_collider;
        
        /// <summary>
        /// The tag is stored under TAG_KEY. GetCurentGridKey and GetGridDirect in the view read it
        /// directly.
        /// </summary>
        protected Hashtable arg = new Hashtable();

        // プロパティ

        public GameObject Root
        {
            get
            {
                return root;
            }
        }

        public UILabel Label
        {
            get
            {
                return text;
            }
        }
        
        public Hashtable Arg
        {
            get
            {
                return arg;
            }
        }


        /// <summary>
        /// GameObject自身をクローンする
        /// </summary>
        /// <returns>クローンしたインスタンス</returns>
        public T Clone<T>()
        {
            // The copy is created without a parent; AddGrid attaches it afterwards. GetComponent
            // returns null if the copy has no T.
            GameObject temp = GameObject.Instantiate(this.gameObject);
            return temp.GetComponent<T>();
        }

        /// <summary>
        /// 表示非表示
        /// </summary>
        /// <param name="active"></param>
        public void SetActive(bool active)
        {
            // Toggles the serialized root object, which is not necessarily this component's own
            // GameObject.
            root.SetActive(active);
        }

        /// <summary>
        /// テキストを代入
        /// </summary>
        /// <param name="text"></param>
        public void SetText(string text)
        {
            if (this.text != null)
            {
                this.text.text = text;
                // Non-empty text shows the label; empty text leaves its visibility as it was.
                if (!string.IsNullOrEmpty(text))
                {
                    this.text.gameObject.SetActive(true);
                }
            }
        }

        public void SetTextColor(Color color)
        {
            if (text != null)
            {
                text.color = color;
            }
        }



        // タグを代入
        public void SetTag(string key)
        {
            // Overwrites any earlier tag, so a part carries at most one.
            if (arg.ContainsKey(TAG_KEY))
            {
                arg[TAG_KEY] = key;
            }
            else
            {
                arg.Add(TAG_KEY, key);
            }
        }

        // 指定のタグだったかどうか
        public bool IsTag(string key)
        {
            // A part that was never tagged matches nothing. The comparison is ordinal and
            // case-sensitive.
            if (arg.ContainsKey(TAG_KEY) && arg[TAG_KEY].ToString().Equals(key))
            {
                return true;
            }

            return false;
        }
    }
}
