using UnityEngine;
using Xunit;

/// <summary>The player's parts that no run uses today, made directly.</summary>
public class PlayerTests : GameTest
{
    [Fact]
    public void AProjectileUpdatingItsAngleFacesTheWayItTravels()
    {
        // Straight along +x (no arch): Initialize faces it at 0 degrees, and each step keeps it so.
        clDriveProjectile2D projectile = new GameObject("Projectile").AddComponent<clDriveProjectile2D>();
        projectile.Initialize(new Vector2(0f, 0f), new Vector2(100f, 0f), 0f, 1f, true);
        Assert.Equal(0f, projectile.angle);
        Frames(1);
        projectile.Process();
        Assert.True(projectile.position.x > 0f);
        Assert.Equal(0f, projectile.angle);
    }
}
