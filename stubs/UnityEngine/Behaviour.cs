// Stands in for Unity's engine: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        /// <summary>Enabling or disabling a behaviour of a live, active object calls its OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                EngineHost._EnabledChanged(this);
            }
        }

        internal bool _isActiveAndEnabled => m_Enabled && !_destroyed && _gameObject.activeInHierarchy;
    }
}
