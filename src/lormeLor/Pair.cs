/*
 * A two-value holder whose values can be changed after construction. The area effect's box search
 * returns lists of it, and the caller reads the character through Chara.
 */
namespace lormeLor {
    /// <summary>
    /// C++のpair的なやつ
    /// </summary>
    public class Pair<K, V> {

        private K chr;
        private V len;

        public Pair(K k, V v) {
            this.chr = k;
            this.len = v;
        }

        public K Chara {
            get {
                return this.chr;
            }
            set {
                this.chr = value;
            }
        }

        public V Length {
            get {
                return this.len;
            }
            set {
                this.len = value;
            }
        }
    }
}
