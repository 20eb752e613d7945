/*
 * Exposes the most recently awakened TACTree window through a static instance that Clear resets,
 * and reports whether the window's named animation is playing.
 */
namespace PilotDesignated.TACTree {
    public class Window : WindowBase {
        private static Window m_instance;
        public static Window Instance {
            get {
                return m_instance;
            }
        }

        public bool IsWindwoAnim {
            get {
                return (m_Anim != null && m_Anim.IsPlaying(m_AnimationName)) ? true : false;
            }
        }

        protected override void Awake() {
            base.Awake();
            // Each Awake overwrites the static reference; DesignatedDetail.Manager.Clear drops it
            // through Clear.
            m_instance = this;
        }

        protected override void Start() {
            base.Start();
        }

        protected override void Update() {
            base.Update();
        }

        public static void Clear() {
            m_instance = null;
        }

    }
}
