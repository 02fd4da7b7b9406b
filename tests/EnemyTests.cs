/*
 * Exercises enemy behaviour: goose health and destruction, the snowman's volley, and the
 * behaviour-graph action nodes for snowball launching, the goose bite, stat copying, random rolls
 * and collider toggling. Each test builds objects with the SceneTest helpers and advances time
 * with Engine.Tick. Node tests call Tick on the node between engine ticks, so its Running or
 * Success result can be checked frame by frame. Snowball copies report themselves into the static
 * Spawned.All list, which Snowman() clears before a test reads it.
 */
using System.Collections.Generic;
using Unity.Behavior;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyHealthTests : SceneTest
{
    [Fact]
    public void HealthStartsAtMaxAndTheEnemyIsDestroyedAtZeroAtTheFramesEnd()
    {
        var goose = Add<Goose_EnemyController>();
        goose.maxHealth = 20;
        // The tick lets the controller set its current health from maxHealth, which is why
        // maxHealth is assigned before it.
        Engine.Tick(0.1f);
        Assert.Equal(20, goose._currentHealth);

        goose.DealDamage(20);
        // Destruction waits for the frame to end: right after lethal damage the goose still
        // exists, and Unity's overloaded == null only reports it gone after the next tick.
        Assert.False(goose == null);
        Engine.Tick(0.1f);
        Assert.True(goose == null);
    }
}

public class SnowmanTests : SceneTest
{
    /// <summary>
    /// Registers each snowball as it starts, so the test can follow the volley.
    /// </summary>
    private class Spawned : MonoBehaviour
    {
        /// <summary>
        /// Static, so every copied snowball lands in one list; it outlives a single test, hence the
        /// Clear in Snowman().
        /// </summary>
        public static readonly List<Spawned> All = new();

        private void Awake() => All.Add(this);
    }

    private static Snowman_EnemyController Snowman()
    {
        var snowball = new GameObject("Snowball");
        snowball.AddComponent<Rigidbody>();
        snowball.AddComponent<EnemyAttackHitbox>();
        snowball.AddComponent<Spawned>();
        AddCollider<SphereCollider>(snowball.transform, true);
        snowball.SetActive(false);
        var snowman = Add<Snowman_EnemyController>();
        // The fire point sits at height 1, one unit forward; the volley test checks that snowballs
        // keep y 1 and move past z 1.
        snowman.firePoint = new GameObject("Fire point") { transform = { position = new Vector3(0, 1, 1) } }.transform;
        (snowman.snowballProjectile, snowman.timeBetweenShots, snowman.projectileForce) = (snowball, 0.5f, 10);
        snowman.gameObject.AddComponent<NavMeshAgent>();
        // Cleared after the template is built, since the template's own Spawned component
        // registered in Awake and must not count as a thrown snowball.
        Spawned.All.Clear();
        Engine.Tick(0.5f);
        return snowman;
    }

    [Fact]
    public void AVolleyThrowsThreeToFiveSnowballsFromTheFirePoint()
    {
        var snowman = Snowman();
        snowman.StartLaunchSequence();
        Engine.Tick(0.5f);
        Assert.Equal(2, snowman.currentProjectilesLaunched);
        // Four more seconds is long enough for the largest volley, five snowballs at half-second
        // gaps, to finish.
        Ticks(8, 0.5f);

        Assert.InRange(Spawned.All.Count, 3, 5);
        Assert.Equal(snowman.projectileCount, Spawned.All.Count);
        // Each snowball's hitbox points back to the snowman, whose attackDamage the player hit
        // test relies on.
        Assert.All(Spawned.All, s => Assert.Same(snowman, s.GetComponent<EnemyAttackHitbox>()._enemyController));
        Assert.All(Spawned.All, s => Assert.True(s.transform.position.z > 1 && s.transform.position.y == 1));
        Assert.All(Spawned.All, s => Assert.False(s == null));
        // Five seconds after the volley started the first snowball is gone while the last still
        // exists; by seven seconds all are gone.
        Engine.Tick(0.5f);
        Assert.True(Spawned.All[0] == null);
        Assert.False(Spawned.All[^1] == null);
        Ticks(4, 0.5f);
        Assert.All(Spawned.All, s => Assert.True(s == null));
    }

    [Fact]
    public void LaunchSnowballChasesTheTargetAndRunsUntilTheLastSnowballExists()
    {
        var snowman = Snowman();
        var agent = snowman.GetComponent<NavMeshAgent>();
        var target = new GameObject("Player") { transform = { position = new Vector3(3, 0, 9) } };
        var node = new LaunchSnowballAction { Self = new(snowman.gameObject), Target = new(target), RotateSpeed = new(), Agent = new(agent) };

        Assert.Equal(Node.Status.Running, node.Tick());
        Assert.Equal(5, agent.stoppingDistance);
        // The node is ticked projectileCount − 1 more times with a half-second shot gap between;
        // with a volley of 4 that is three more Running results, and it succeeds on the following
        // tick, once the last snowball exists.
        for (int i = 1; i < snowman.projectileCount; i++)
        {
            Assert.Equal(Node.Status.Running, node.Tick());
            Engine.Tick(0.5f);
        }
        Assert.Equal(Node.Status.Success, node.Tick());
        Assert.Equal(target.transform.position, agent.destination);
    }
}

public class GooseBiteTests : SceneTest
{
    /// <summary>
    /// Builds a goose facing the given direction, with an animator that knows the BiteAttack state
    /// and a target five units along +z.
    /// </summary>
    private static GooseBiteAction Bite(Vector3 forward, out Animator animator)
    {
        var goose = Add<Goose_EnemyController>();
        goose.transform.forward = forward;
        animator = goose.gameObject.AddComponent<Animator>();
        animator.states["BiteAttack"] = "Bite Attack";
        var target = new GameObject("Player") { transform = { position = new Vector3(0, 0, 5) } };
        Engine.Tick(0.2f);
        return new GooseBiteAction { Self = new(goose.gameObject), Target = new(target), AnimatorController = new(animator) };
    }

    [Fact]
    public void TheGooseTurnsToItsTargetAndSucceedsOnceTheBiteHasPlayed()
    {
        var node = Bite(-Vector3.forward, out Animator animator);
        Assert.Equal(Node.Status.Running, node.Tick());
        Assert.True(animator.GetBool("IsAttacking"));
        Ticks(5, 0.2f);
        Assert.Equal(Node.Status.Running, node.Tick());

        // Ticking stops once the node leaves Running; the 50-iteration cap, ten seconds at 0.2 s,
        // keeps a stuck node from looping forever.
        for (int i = 0; node.Tick() == Node.Status.Running && i < 50; i++) Engine.Tick(0.2f);
        // Having started facing -z, the goose has turned to within 45 degrees of +z, toward the
        // target.
        Assert.True(Vector3.Dot(animator.transform.forward, Vector3.forward) >= Mathf.Cos(45 * Mathf.Deg2Rad));
        Assert.False(animator.GetBool("IsAttacking"));
    }

    [Fact]
    public void NoSuccessBeforeTheBiteAttackStateHasPlayedThrough()
    {
        var node = Bite(Vector3.forward, out _);
        node.Tick();
        Assert.Equal(Node.Status.Running, node.Tick());
        Engine.Tick(0.5f);
        Assert.Equal(Node.Status.Running, node.Tick());
        Engine.Tick(0.5f);
        Assert.Equal(Node.Status.Success, node.Tick());
    }
}

public class NodeTests : SceneTest
{
    [Fact]
    public void GetEnemyStatsCopiesTheEnemysStats()
    {
        var goose = Add<Goose_EnemyController>();
        (goose.maxHealth, goose.attackRate, goose.aggroDistance) = (30, 2, 8);
        Engine.Tick(0.1f);
        goose.DealDamage(5);
        var node = new GetEnemyStatsAction { Self = new(goose.gameObject), Health = new(), CooldownTimer = new(), AggroRange = new() };

        Assert.Equal(Node.Status.Success, node.Tick());
        // Health receives maxHealth, 30, not the 25 left after 5 damage; CooldownTimer gets
        // attackRate and AggroRange gets aggroDistance.
        Assert.Equal((30f, 2f, 8f), (node.Health.Value, node.CooldownTimer.Value, node.AggroRange.Value));
    }

    [Fact]
    public void GetEnemyStatsWithoutAnEnemyControllerLeavesThemAndSucceeds()
    {
        // Preset values 1, 2 and 3 show that the node writes nothing when Self has no enemy
        // controller.
        var node = new GetEnemyStatsAction { Self = new(new GameObject("Rock")), Health = new(1), CooldownTimer = new(2), AggroRange = new(3) };
        Engine.Tick(0.1f);

        Assert.Equal(Node.Status.Success, node.Tick());
        Assert.Equal((1f, 2f, 3f), (node.Health.Value, node.CooldownTimer.Value, node.AggroRange.Value));
    }

    [Fact]
    public void RollRandomNumberStaysWithinMinAndBelowMax()
    {
        var node = new RollRandomNumberAction { MinNumber = new(3), MaxNumber = new(5), RolledPercent = new() };
        for (int i = 0; i < 50; i++)
        {
            Assert.Equal(Node.Status.Success, node.Tick());
            // With min 3 and max 5 every roll falls from 3 to 4, so the maximum itself is never
            // returned.
            Assert.InRange(node.RolledPercent.Value, 3, 4);
        }
    }

    [Fact]
    public void DisableCollisionTogglesTheCapsuleCollider()
    {
        var collider = AddCollider<CapsuleCollider>(Add<Goose_EnemyController>(), false);
        var node = new DisableCollisionAction { Collider = new(collider), Self = new(collider.gameObject) };
        Engine.Tick(0.1f);

        Assert.Equal(Node.Status.Success, node.Tick());
        Assert.False(collider.enabled);
        node.Tick();
        Assert.True(collider.enabled);
    }
}
