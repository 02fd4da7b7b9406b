using UnityEngine;
using Xunit;

public class EnemyHealthTests : SceneTest
{
    [Fact]
    public void HealthStartsAtMaxAndTheEnemyIsDestroyedAtZeroAtTheFramesEnd()
    {
        var goose = Add<Goose_EnemyController>();
        goose.maxHealth = 20;
        Engine.Tick(0.1f);
        Assert.Equal(20, goose._currentHealth);

        goose.DealDamage(20);
        Assert.False(goose == null);
        Engine.Tick(0.1f);
        Assert.True(goose == null);
    }
}
