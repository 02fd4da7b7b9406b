// The start: does the engine's part. Builds the scene as the scene file would, runs the behaviour
// graphs' nodes in order and plays frames through the stand-in's Engine.Tick.
using System;
using System.Collections.Generic;
using Collectables;
using Masks;
using MasterStylizedProjectile;
using Player;
using Unity.Behavior;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using CallaFen;

// Creates a GameObject at position, adds one T, and sets each named field through Engine.SetField.
// That call also reaches private and base-class fields, and it throws MissingFieldException on a
// misspelt name.
static T Add<T>(string name, Vector3 position, params (string field, object value)[] fields) where T : Component
{
    var component = new GameObject(name) { transform = { position = position } }.AddComponent<T>();
    foreach (var (field, value) in fields) Engine.SetField(component, field, value);
    return component;
}

// Engine treats every collider as a sphere of this radius. It reports a pair only when at least
// one of the two is a trigger.
static T Collider<T>(Component owner, float radius, bool isTrigger) where T : Collider
{
    T collider = owner.gameObject.AddComponent<T>();
    collider.radius = radius;
    collider.isTrigger = isTrigger;
    return collider;
}

static PlayerMask Mask(string name, int durability, params StatValue[] effects)
{
    var mask = ScriptableObject.CreateInstance<PlayerMask>();
    mask.maskName = name;
    mask.durability = durability;
    mask.effects = new List<StatValue>(effects);
    return mask;
}

Add<GameManager>("GameManager", Vector3.zero, ("_gameSceneName", "Game"));

// The sword sits 1.5 in front of the player with a trigger radius of 1. It therefore reaches the
// goose at z 2.5: the distance is 1, against radii of 1 + 0.5.
var sword = Add<PlayerMelee>("Sword", new Vector3(0, 0, 1.5f));
Collider<SphereCollider>(sword, 1, true);
var player = Add<PlayerController>("Player", Vector3.zero, ("_playerMelee", sword), ("_baseStats", new List<StatValue> {
    new() { stat = Stats.Health, value = 3 }, new() { stat = Stats.MovementSpeed, value = 5 }, new() { stat = Stats.MeleeDamage, value = 10 } }));
player.animator = player.gameObject.AddComponent<Animator>();
// Maps the TakeDamage trigger to the state it enters; without this entry, SetTrigger leaves the
// animator unchanged.
player.animator.states["TakeDamage"] = "TakeDamage";
var holder = player.gameObject.AddComponent<PlayerMaskHolder>();
var health = player.gameObject.AddComponent<PlayerHealth>();
health.playerHealth = 3;
Collider<CapsuleCollider>(player, 0.5f, false);
// Set only after the player exists, since the player and the sword each refer to the other.
Engine.SetField(sword, "_playerController", player);

var pickup = Add<CollectableMask>("Mask pickup", Vector3.zero, ("playerMaskType", Mask("Fox mask", 2, new StatValue { stat = Stats.MeleeDamage, value = 5 })));
pickup.gameObject.AddComponent<MeshRenderer>();
Collider<SphereCollider>(pickup, 0.5f, true);
var lid = new GameObject("Lid");
var chest = Add<TreasureChest>("Treasure chest", new Vector3(1, 0, 0), ("trashCanLid", lid), ("mask", Mask("Owl mask", 3,
    new StatValue { stat = Stats.MovementSpeed, value = 2 }, new StatValue { stat = Stats.RangedDamage, value = 4 })));
// A radius of 2 at x 1 reaches the player at the origin: the distance is 1, against radii of 2 +
// 0.5.
Collider<SphereCollider>(chest, 2, true);

var goose = Add<Goose_EnemyController>("Goose", new Vector3(0, 0, 2.5f));
goose.maxHealth = 30;
goose.transform.forward = new Vector3(1, 0, 0);
var gooseAnimator = goose.gameObject.AddComponent<Animator>();
gooseAnimator.states["BiteAttack"] = "Bite Attack";
var gooseCollider = Collider<CapsuleCollider>(goose, 0.5f, false);

// Kept inactive as a template, so Engine gives it no Awake, Update or physics. The snowman
// receives it as snowballProjectile.
var snowball = new GameObject("Snowball");
snowball.AddComponent<Rigidbody>();
snowball.AddComponent<EnemyAttackHitbox>();
Collider<SphereCollider>(snowball.transform, 0.3f, true);
snowball.SetActive(false);
var firePoint = new GameObject("Fire point") { transform = { position = new Vector3(0, 0, -7) } }.transform;
var snowman = Add<Snowman_EnemyController>("Snowman", new Vector3(0, 0, -8));
(snowman.maxHealth, snowman.attackDamage, snowman.attackRate, snowman.aggroDistance) = (20, 1, 3, 12);
(snowman.timeBetweenShots, snowman.projectileForce, snowman.snowballProjectile, snowman.firePoint) = (0.5f, 100, snowball, firePoint);
// This agent only records SetDestination, so the snowman never moves.
var agent = snowman.gameObject.AddComponent<NavMeshAgent>();

// Forward (0, -5, 10) points from the camera at (0, 5, -10) to the origin.
Add<Camera>("Camera", new Vector3(0, 5, -10)).transform.forward = new Vector3(0, -5, 10);
Add<BillBoardParticles>("Particles", new Vector3(0, 1, 0));

var datas = ScriptableObject.CreateInstance<BulletDatas>();
foreach (string effect in new[] { "Fire", "Ice", "Lightning" }) datas.Effects.Add(new EffectsGroup { EffectName = effect });
var shooter = Add<BulletShooter>("Shooter", Vector3.zero);
shooter.datas = datas;
var ui = Add<Dropdown>("Dropdown", Vector3.zero);
var dropdownController = ui.gameObject.AddComponent<ParticleDropdownController>();
(dropdownController.shooter, dropdownController.changeClip) = (shooter, new AudioClip());

var graphs = new[]
{
    new Node[]
    {
        new GetEnemyStatsAction { Self = new(goose.gameObject), Health = new(), CooldownTimer = new(), AggroRange = new() },
        new RollRandomNumberAction { MinNumber = new(0), MaxNumber = new(100), RolledPercent = new() },
        new GooseBiteAction { Self = new(goose.gameObject), Target = new(player.gameObject), AnimatorController = new(gooseAnimator) },
        new DisableCollisionAction { Collider = new(gooseCollider), Self = new(goose.gameObject) },
    },
    new Node[]
    {
        new GetEnemyStatsAction { Self = new(snowman.gameObject), Health = new(), CooldownTimer = new(), AggroRange = new() },
        new LaunchSnowballAction { Self = new(snowman.gameObject), Target = new(player.gameObject), RotateSpeed = new(), Agent = new(agent) },
    },
};
int[] steps = new int[graphs.Length];

// Maps a frame number to the one key pressed in that frame: E at 2, the left mouse button at 3, D
// at 4 and 5, then A at 6.
var keys = new Dictionary<int, KeyCode> { [2] = KeyCode.E, [3] = KeyCode.Mouse0, [4] = KeyCode.D, [5] = KeyCode.D, [6] = KeyCode.A };
// Stops after 600 frames (60 simulated seconds), or as soon as the player object is destroyed,
// since a destroyed Object tests false.
for (int frame = 1; player && frame <= 600; frame++)
{
    // The nodes run before Engine.Tick, so on frame 1 they run before any component's Awake or
    // Start.
    for (int g = 0; g < graphs.Length; g++)
    {
        // A Running node stays current; Success or Failure moves on and wraps at the end, so the
        // goose graph goes 0, 1, 2, 3, 0.
        if (graphs[g][steps[g]].Tick() != Node.Status.Running) steps[g] = (steps[g] + 1) % graphs[g].Length;
    }
    // 0.1 s exceeds the 0.02 s fixed step, so each frame also runs one physics step and one
    // trigger check.
    Engine.Tick(0.1f, keys.TryGetValue(frame, out KeyCode key) ? [key] : []);
}

// GetValue adds base and modifier, so this prints 10 unless a mask has changed the modifier.
Console.WriteLine($"player health {health.playerHealth}, masks held {holder.MaskCount}, MeleeDamage {player.stats[Stats.MeleeDamage].GetValue()}, " +
    $"goose health {goose._currentHealth}, shooter index {shooter.Index}");
