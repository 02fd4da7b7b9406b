/*
 * Checks how masks reach the player and what they do: a pickup collected by walking into it, a
 * chest opened with E, the mask holder absorbing damage by durability, and stat modifiers taken
 * from a mask's effects. Each test builds a player with given base stats, sets private fields
 * through Engine.SetField, and ticks the engine so trigger contacts and key presses are processed.
 */
using Collectables;
using Player;
using UnityEngine;
using Xunit;

public class MaskTests : SceneTest
{
    [Fact]
    public void WalkingIntoAPickupSetsModifiersHidesItAndHandsTheMaskOver()
    {
        var player = Player(Stat(Stats.MeleeDamage, 10));
        var pickup = Add<CollectableMask>(new Vector3(0, 0, 5));
        Engine.SetField(pickup, "playerMaskType", Mask(2, Stat(Stats.MeleeDamage, 5)));
        var meshRenderer = pickup.gameObject.AddComponent<MeshRenderer>();
        AddCollider<SphereCollider>(pickup, true);
        Engine.Tick(0.1f);

        // The player's capsule and the pickup's sphere each have radius 0.5, so centres 0.5 apart
        // overlap.
        player.transform.position = new Vector3(0, 0, 4.5f);
        Engine.Tick(0.1f);
        // Base melee damage 10 plus the mask's 5.
        Assert.Equal(15, player.stats[Stats.MeleeDamage].GetValue());
        Assert.False(meshRenderer.enabled);
        Assert.True(pickup == null);
        Assert.Equal(1, player.GetComponent<PlayerMaskHolder>().MaskCount);
    }

    [Fact]
    public void PressingEInsideTheChestOpensItOnce()
    {
        var player = Player(Stat(Stats.MovementSpeed, 5));
        var lid = new GameObject("Lid");
        var chest = Add<TreasureChest>(new Vector3(0, 0, 5));
        Engine.SetField(chest, "mask", Mask(2, Stat(Stats.MovementSpeed, 2)));
        Engine.SetField(chest, "trashCanLid", lid);
        // Trigger radius 1 at z 5, so the player is outside at z 0 and inside once moved to z 4.
        var trigger = AddCollider<SphereCollider>(chest, true, 1);
        var holder = player.GetComponent<PlayerMaskHolder>();
        Engine.Tick(0.1f, KeyCode.E);
        Assert.Equal(0, holder.MaskCount);

        player.transform.position = new Vector3(0, 0, 4);
        Ticks(2, 0.1f);
        Engine.Tick(0.01f, KeyCode.E); // shorter than the physics step
        // Movement speed 5 plus the chest mask's 2.
        Assert.Equal(7, player.stats[Stats.MovementSpeed].GetValue());
        Assert.False(lid.activeSelf);
        Assert.False(trigger.enabled);
        // The trigger is off now, so a second E press adds no second mask.
        Engine.Tick(0.1f, KeyCode.E);
        Assert.Equal(1, holder.MaskCount);
    }

    [Fact]
    public void TheActiveMaskAbsorbsHitsUntilItBreaks()
    {
        var player = Player();
        var health = player.GetComponent<PlayerHealth>();
        var holder = player.GetComponent<PlayerMaskHolder>();
        Engine.Tick(0.1f);
        // A durability-2 mask absorbs two hits of 1 and then breaks, leaving health at 3 and no
        // mask held.
        Mask(2).Use(player);

        health.TakeDamage(1);
        health.TakeDamage(1);
        Assert.Equal(3, health.playerHealth);
        Assert.Equal(0, holder.MaskCount);
        health.TakeDamage(1);
        Assert.Equal(2, health.playerHealth);
    }

    [Fact]
    public void AHitBeyondTheDurabilityBreaksTheMaskAndPassesTheRestOn()
    {
        var player = Player();
        var holder = player.GetComponent<PlayerMaskHolder>();
        Engine.Tick(0.1f);
        Mask(3).Use(player);
        // The mask used last is hit first: durability 1 against 3 damage breaks it and passes 2
        // on, which the durability-3 mask then absorbs in full.
        Mask(1).Use(player);

        Assert.False(holder.TryTakeDamage(3, out int remainingDamage));
        Assert.Equal(2, remainingDamage);
        Assert.Equal(1, holder.MaskCount);
        Assert.True(holder.TryTakeDamage(2, out remainingDamage));
        Assert.Equal(0, remainingDamage);
    }

    [Fact]
    public void AnUnknownStatIsLoggedAndTheOtherEffectsStillApply()
    {
        var player = Player(Stat(Stats.MeleeDamage, 10));
        Engine.Tick(0.1f);

        // The player has no RangedDamage base stat, so that effect is only logged while the melee
        // effect still applies.
        string log = Logged(() => Mask(1, Stat(Stats.RangedDamage, 4), Stat(Stats.MeleeDamage, 5)).Use(player));
        Assert.Contains("no buff RangedDamage", log);
        Assert.Equal(15, player.stats[Stats.MeleeDamage].GetValue());
    }
}
