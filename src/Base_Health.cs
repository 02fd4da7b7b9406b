using UnityEngine;

public class Base_Health : MonoBehaviour {

    /// <summary>
    /// The base maximum health of the player/enemy.
    /// </summary>
    [field: SerializeReference, Tooltip("The base maximum health of the player/enemy.")]
    public float maxHealth;

    /// <summary>
    /// The current health of the player/enemy.
    /// </summary>
    public float _currentHealth;

    private void Start() {
        SetHealth(maxHealth);
    }    

    /// <summary>
    /// Sets the current health to the given value.
    /// </summary>
    public virtual void SetHealth(float value) {
        _currentHealth = value;
    }

    /// <summary>
    /// Deals damage to the object this component is attached to.
    /// </summary>
    public virtual void DealDamage(float damageToDeal) {
        Debug.Log($"ouch.... you hurt me ({this.name}) by {damageToDeal} damage.");
        _currentHealth -= damageToDeal;

        // Zero counts as death; damage past zero still calls Die once, because Die destroys the
        // object.
        if (_currentHealth <= 0) {
            Die();
        }
    }

    public virtual void Die() {
        Destroy(gameObject);
    }
}
