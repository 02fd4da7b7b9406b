using Player;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class TreasureChest : MonoBehaviour {
    [SerializeField]
    private Masks.PlayerMask mask; // The player's mask to unlock ability for
    [SerializeField]
    private GameObject trashCanLid;
    
    private Collider _collider;
    private bool _inCollisionRange;
    private bool _openedChest;

    private void Start() {
        _collider = GetComponent<Collider>();
    }

    private void OnTriggerStay(Collider collision) {
        if (collision.TryGetComponent(out PlayerController playerController)) {
            // GetKeyDown is true for one frame only, so opening needs the key press to land in a
            // frame where the player is still inside the trigger.
            if (!_openedChest && Input.GetKeyDown(KeyCode.E)) {
                OpenTreasure(playerController);
            }
        }
    }    

    private void OpenTreasure(PlayerController playerController) {
        mask.Use(playerController);
        Debug.Log($"Collected {mask.maskName}");
        _openedChest = true;
        trashCanLid.SetActive(false);
        // Disabling the trigger stops further OnTriggerStay calls, so the chest cannot be
        // reopened.
        _collider.enabled = false;
    }
}
