/*
 * Base for camera image effects: Start turns the component off when the platform lacks image
 * effects or the shader is missing or unsupported, and material builds one hidden, unsaved
 * material from the shader on first use and destroys it on disable, so re-enabling builds a new
 * one.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    [RequireComponent(typeof (Camera))]
    [AddComponentMenu("")]
    public class ImageEffectBase : MonoBehaviour {
        public Shader shader;

        Material m_Material;

        protected virtual void Start() {
            if (!SystemInfo.supportsImageEffects) {
                enabled = false;
                return;
            }

            if (!shader || !shader.isSupported) {
                enabled = false;
            }
        }

        protected Material material {
            get {
                if (m_Material == null) {
                    m_Material = new Material(shader);
                    m_Material.hideFlags = HideFlags.HideAndDontSave;
                }
                return m_Material;
            }
        }

        protected virtual void OnDisable() {
            if (m_Material) {
                DestroyImmediate(m_Material);
            }
        }
    }
}
