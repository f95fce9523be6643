// Stands in for Unity's engine: a renderer. Nothing is drawn; its settings are kept.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        bool m_Enabled = true;
        [SerializeField]
        Material m_Material;
        [SerializeField]
        ShadowCastingMode m_CastShadows;
        [SerializeField]
        bool m_ReceiveShadows = true;
        [SerializeField]
        ReflectionProbeUsage m_ReflectionProbeUsage;
        [SerializeField]
        bool m_UseLightProbes = true;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        /// <summary>
        /// This renderer holds a single material, whereas in Unity sharedMaterial reads and writes
        /// the first entry of the renderer's sharedMaterials array.
        /// </summary>
        public Material sharedMaterial
        {
            get => m_Material;
            set => m_Material = value;
        }

        public ShadowCastingMode shadowCastingMode
        {
            get => m_CastShadows;
            set => m_CastShadows = value;
        }

        public bool receiveShadows
        {
            get => m_ReceiveShadows;
            set => m_ReceiveShadows = value;
        }

        public ReflectionProbeUsage reflectionProbeUsage
        {
            get => m_ReflectionProbeUsage;
            set => m_ReflectionProbeUsage = value;
        }

        public bool useLightProbes
        {
            get => m_UseLightProbes;
            set => m_UseLightProbes = value;
        }
    }
}
