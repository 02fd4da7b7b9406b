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
    private PlayerController _playerInRange;

    private void Start() {
        _collider = GetComponent<Collider>();
    }

    private void Update() {
        // GetKeyDown is true for one frame only and a frame need not hold a physics step, so the
        // key is read here, every frame, while the player is inside the trigger.
        if (_playerInRange && !_openedChest && Input.GetKeyDown(KeyCode.E)) {
            OpenTreasure(_playerInRange);
        }
    }

    private void OnTriggerStay(Collider collision) {
        if (collision.TryGetComponent(out PlayerController playerController)) {
            _playerInRange = playerController;
        }
    }    

    private void OnTriggerExit(Collider collision) {
        if (collision.TryGetComponent(out PlayerController _)) {
            _playerInRange = null;
        }
    }

    private void OpenTreasure(PlayerController playerController) {
        mask.Use(playerController);
        Debug.Log($"Collected {mask.maskName}");
        _openedChest = true;
        trashCanLid.SetActive(false);
        // Disabling the trigger stops further OnTriggerStay calls; _openedChest keeps the chest
        // from being reopened.
        _collider.enabled = false;
    }
}
