/*
 * Base class for the scene tests: the constructor loads the Test scene and ticks once so each test
 * starts empty. Static helpers create objects, colliders, a player, stats and masks, and capture
 * console output. Tests run one at a time because they share the engine's scene, Console.Out and
 * static lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Masks;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and builds its part as the scene file would.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        SceneManager.LoadScene("Test");
        // A zero-length tick lets the scene load take effect before the test adds objects.
        Engine.Tick(0);
    }

    protected static void Ticks(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++) Engine.Tick(deltaTime);
    }

    protected static T Add<T>(Vector3 position = default) where T : Component
    {
        var gameObject = new GameObject(typeof(T).Name);
        gameObject.transform.position = position;
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Radius defaults to 0.5; the overlap distances in the tests are worked out from it.
    /// </summary>
    protected static T AddCollider<T>(Component owner, bool isTrigger, float radius = 0.5f) where T : Collider
    {
        T collider = owner.gameObject.AddComponent<T>();
        collider.isTrigger = isTrigger;
        collider.radius = radius;
        return collider;
    }

    /// <summary>
    /// The player as the scene holds it: stats, animator with a "TakeDamage" state, mask holder, health, collider.
    /// </summary>
    protected static PlayerController Player(params StatValue[] stats)
    {
        var player = Add<PlayerController>();
        Engine.SetField(player, "_baseStats", new List<StatValue>(stats));
        player.animator = player.gameObject.AddComponent<Animator>();
        player.animator.states["TakeDamage"] = "TakeDamage";
        player.gameObject.AddComponent<PlayerMaskHolder>();
        // Health starts at 3, the value the mask tests count down from.
        player.gameObject.AddComponent<PlayerHealth>().playerHealth = 3;
        AddCollider<CapsuleCollider>(player, false);
        return player;
    }

    protected static StatValue Stat(Stats stat, float value) => new() { stat = stat, value = value };

    protected static PlayerMask Mask(int durability, params StatValue[] effects)
    {
        var mask = ScriptableObject.CreateInstance<PlayerMask>();
        mask.durability = durability;
        mask.effects = new List<StatValue>(effects);
        return mask;
    }

    protected static string Logged(Action action)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        // Console.Out is restored in finally, so a throwing action cannot leave output redirected
        // for later tests.
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
