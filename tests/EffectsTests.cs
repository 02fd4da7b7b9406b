/*
 * Checks three scripts in a scene played by Engine.Tick. The first is billboard particles turning
 * toward or away from the camera. The second is the effect dropdown driving BulletShooter.Index
 * from the A and D keys while playing a sound. The third is GameManager's singleton rules for
 * duplicates, destruction and creation on first use.
 */
using System.Linq;
using CallaFen;
using MasterStylizedProjectile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BillboardTests : SceneTest
{
    [Fact]
    public void ParticlesFaceTheCameraOrAwayWhenTurnedOver()
    {
        var camera = Add<Camera>(new Vector3(0, 5, -10));
        camera.transform.forward = new Vector3(0, -5, 10);
        var facing = Add<BillBoardParticles>();
        var turned = Add<BillBoardParticles>();
        turned.bTurnOver = true;
        // One Tick runs Awake, Start and Update, then OnWillRenderObject with this camera set as
        // Camera.current.
        Engine.Tick(0.1f);

        // The camera's forward is (0, -5, 10) normalized, about (0, -0.447, 0.894); the facing
        // particles must point the opposite way.
        Assert.True(Vector3.Distance(facing.transform.forward, -camera.transform.forward) < 1e-4f);
        Assert.True(Vector3.Distance(turned.transform.forward, camera.transform.forward) < 1e-4f);
    }
}

public class DropdownTests : SceneTest
{
    [Fact]
    public void OptionsAreTheEffectNamesAndTheShooterFollowsTheClampedSelection()
    {
        var shooter = Add<BulletShooter>();
        shooter.datas = ScriptableObject.CreateInstance<BulletDatas>();
        foreach (string name in new[] { "Fire", "Ice", "Lightning" }) shooter.datas.Effects.Add(new EffectsGroup { EffectName = name });
        var dropdown = Add<Dropdown>();
        var controller = dropdown.gameObject.AddComponent<ParticleDropdownController>();
        (controller.shooter, controller.changeClip) = (shooter, new AudioClip());
        Engine.Tick(0.1f, KeyCode.A);
        Assert.Equal(new[] { "Fire", "Ice", "Lightning" }, dropdown.options.Select(o => o.text));
        Assert.Equal(0, shooter.Index);

        Engine.Tick(0.1f, KeyCode.D);
        Assert.Equal(1, shooter.Index);
        Assert.True(dropdown.GetComponent<AudioSource>().isPlaying);
        // Setting value raises onValueChanged at once, so the shooter follows with no Tick.
        dropdown.value = 2;
        Assert.Equal(2, shooter.Index);
        // The index is already 2, the last of three options, so D leaves it there.
        Engine.Tick(0.1f, KeyCode.D);
        Assert.Equal(2, shooter.Index);
    }
}

public class SingletonTests : SceneTest
{
    [Fact]
    public void InstanceIsTheScenesOneADuplicateDestroysItselfAndDestructionClearsIt()
    {
        var gameManager = Add<GameManager>();
        var duplicate = Add<GameManager>();
        Engine.Tick(0.1f);
        // Object's == treats a destroyed object as equal to null.
        Assert.True(duplicate == null);
        Assert.Same(gameManager, GameManager.Instance);

        Object.Destroy(gameManager.gameObject);
        Engine.Tick(0.1f);
        Assert.False(GameManager.HasInstance());
    }

    [Fact]
    public void WithoutOneInTheSceneADefaultIsCreatedWithAWarning()
    {
        GameManager gameManager = null;
        Assert.Contains("creating default instance", Logged(() => gameManager = GameManager.Instance));
        Assert.True(gameManager);
    }
}
