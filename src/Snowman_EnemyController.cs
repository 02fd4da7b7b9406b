/*
 * Snowman enemy that fires a volley of snowball projectiles from firePoint; LaunchSnowballAction
 * calls StartLaunchSequence and polls currentProjectilesLaunched against projectileCount to know
 * when the volley is done.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.Behavior;
using UnityEngine;

public class Snowman_EnemyController : EnemyController {
    [BlackboardEnum]
    public enum SnowmanEnemyBehaviours { Idle, Aggro, Attack, Cooldown, Hide ,Death }
    
    public int projectileCount;
    public int currentProjectilesLaunched;
    public float timeBetweenShots;
    public float projectileForce;
    public float rotationSpeed;
    public GameObject snowballProjectile;
    public Transform firePoint;

    public void StartLaunchSequence() {
        // Integer Random.Range excludes the maximum, so each volley is 3, 4 or 5 shots.
        projectileCount = Random.Range(3,6);
        currentProjectilesLaunched = 0;
        StartCoroutine(LaunchSequence());
    }

    private IEnumerator LaunchSequence() {
        for (int i = 0; i < projectileCount; i++) {
            SpawnProjectile();
            currentProjectilesLaunched++;
            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForEndOfFrame();
    }

    public void SpawnProjectile()
    {
        GameObject projectile = Instantiate(snowballProjectile, firePoint.transform.position, Quaternion.identity);
        // Gives the projectile's hitbox this controller so hits deal this snowman's attackDamage.
        projectile.GetComponent<EnemyAttackHitbox>()._enemyController = this;
        // Projectiles are removed after 5 seconds whether or not they hit.
        Destroy(projectile, 5f); 
        Rigidbody rb = projectile.GetComponent<Rigidbody>();
        
        if (rb != null)
        {
            rb.AddForce(firePoint.forward * projectileForce);
        }
    }
}
