/*
 * Post-processes the camera image by blitting it through the assigned material in OnRenderImage;
 * with no material set, it returns without blitting.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class SepiaCameraEffect : MonoBehaviour
    {
        [SerializeField] private Material m_SepiaMaterial;

        public void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (m_SepiaMaterial == null)
            {
                return;
            }

            Graphics.Blit(source, destination, m_SepiaMaterial);
        }

    }
}
