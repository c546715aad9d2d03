using UnityEngine;
using Xunit;

// The engine's world is static, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests() => Engine.Clear();

    [Fact]
    public void Move()
    {
        var player = new GameObject("Player");
        var body = player.AddComponent<Rigidbody>();
        player.AddComponent<WASD_Movement>();
        Input.SetAxis("Vertical", 1);
        Engine.Frame(2);
        Assert.True(body.velocity == new Vector3(0, 0, -10));
    }
}
