using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void Level1Loads()
    {
        Play.Level1Run();
        Runner.Run(1);
        Assert.True(Level1.Player.transform.position.x > 5);
        Assert.Empty(Runner.Errors);
    }
}
