/*
 * Pickup that, when a collider carrying a PlayerController enters its trigger, applies its
 * configured mask to that player and then removes itself.
 */
using Masks;
using Player;
using UnityEngine;

namespace Collectables
{
    public class CollectableMask : MonoBehaviour
    {
        [SerializeField]
        private PlayerMask playerMaskType;

        private MeshRenderer _meshRenderer;

        void Start()
        {
            _meshRenderer = GetComponent<MeshRenderer>();
        }


        private void OnTriggerEnter(Collider playerCollider)
        {
            if (playerCollider.TryGetComponent(out PlayerController playerController))
            {
                CollectMask(playerController);
                Debug.Log("collected " + playerMaskType.maskName);
            }
        }

        private void CollectMask(PlayerController playerController)
        {
            playerMaskType.Use(playerController);
            // Destroy only takes effect after the current update, so the renderer is switched off
            // to hide the pickup right away.
            _meshRenderer.enabled = false;
            Destroy(gameObject);
        }
    }
}
