using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
    [Fact]
    public void ClickOnAPlaneObjectRunsItsLogicGraph()
    {
        Start(DemoScene.Build);
        Host.Click(400, 384, Dt);
        Assert.Contains("Door: clicked", Host.Log);
        Assert.DoesNotContain("Lamp: clicked", Host.Log);
    }
}
