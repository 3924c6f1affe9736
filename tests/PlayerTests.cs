using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void J1_HeldArrowWalksAndReleaseStopsTheWalkAnimation()
    {
        GameObject player = null;
        World.Load(() => player = Scenes.Common());
        World.Press(KeyCode.RightArrow, 20);
        Host.Step();
        float x = player.transform.position.x;
        Assert.InRange(x, 1.5f, 2.5f);
        Host.Step(5);
        Assert.Equal(x, player.transform.position.x, 3);
        Assert.Equal(0, player.GetComponent<Animator>().speed);
    }
}
