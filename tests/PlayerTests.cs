/*
 * Tests the player's melee swing against a goose and enemy hits on the player, including death
 * loading the scene through GameManager. Sword, player and enemies are wired through private
 * fields and placed so their colliders already touch, then driven by key presses and engine ticks.
 */
using Player;
using UnityEngine;
using Xunit;

public class MeleeTests : SceneTest
{
    /// <summary>
    /// The player and its sword, whose trigger stays on a goose of 100 health.
    /// </summary>
    private static Goose_EnemyController SwordOnGoose()
    {
        var sword = Add<PlayerMelee>();
        AddCollider<SphereCollider>(sword, true);
        var player = Player(Stat(Stats.MeleeDamage, 10));
        Engine.SetField(player, "_playerMelee", sword);
        Engine.SetField(sword, "_playerController", player);
        // At z 0.5 the goose's capsule overlaps the sword's trigger from the start.
        var goose = Add<Goose_EnemyController>(new Vector3(0, 0, 0.5f));
        goose.maxHealth = 100;
        AddCollider<CapsuleCollider>(goose, false);
        Engine.Tick(0.25f);
        return goose;
    }

    [Fact]
    public void LeftMouseSwingHurtsTheTouchingEnemyOnce()
    {
        var goose = SwordOnGoose();
        Engine.Tick(0.25f, KeyCode.Mouse0);
        Engine.Tick(0.25f);
        Assert.Equal(90, goose._currentHealth);
        // Two more seconds inside the trigger bring no further damage without a new click.
        Ticks(8, 0.25f);
        Assert.Equal(90, goose._currentHealth);
    }

    [Fact]
    public void NoSecondHitUntilOneSecondAfterTheHit()
    {
        var goose = SwordOnGoose();
        Engine.Tick(0.25f, KeyCode.Mouse0);
        // A second click one tick later does not hit at once; the goose keeps 90 through four more
        // quarter-second ticks and drops to 80 on the next.
        Engine.Tick(0.25f, KeyCode.Mouse0);
        Ticks(4, 0.25f);
        Assert.Equal(90, goose._currentHealth);
        Engine.Tick(0.25f);
        Assert.Equal(80, goose._currentHealth);
    }
}

public class PlayerHitTests : SceneTest
{
    [Fact]
    public void ASnowballHurtsThePlayerAndDeathReloadsTheScene()
    {
        Engine.SetField(Add<GameManager>(), "_gameSceneName", "Game");
        var player = Player();
        var health = player.GetComponent<PlayerHealth>();
        health.playerHealth = 2;
        var snowball = Add<EnemyAttackHitbox>(new Vector3(0, 0, 5));
        snowball._enemyController = Add<Snowman_EnemyController>(new Vector3(0, 0, 9));
        snowball._enemyController.attackDamage = 1;
        AddCollider<SphereCollider>(snowball, true);
        Engine.Tick(0.1f);

        // Moving the snowball onto the player makes the trigger contact; later it is moved away
        // and back so a fresh contact lands the second, lethal hit.
        snowball.transform.position = Vector3.zero;
        Engine.Tick(0.1f);
        Assert.Equal(1, health.playerHealth);
        Assert.True(player.animator.GetCurrentAnimatorStateInfo(0).IsName("TakeDamage"));

        snowball.transform.position = new Vector3(0, 0, 5);
        Engine.Tick(0.1f);
        snowball.transform.position = Vector3.zero;
        // Health 1 minus attackDamage 1 reaches zero, and GameManager loads the scene named by
        // _gameSceneName.
        Assert.Contains("Loading scene Game", Logged(() => Engine.Tick(0.1f)));
        Assert.True(player == null);
    }
}
