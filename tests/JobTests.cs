using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void DoorOpensUnpoweredFromItsFirstFrameAndToggleClosesIt()
    {
        PlayerLoop.Reset();
        Door door = new GameObject("Door").AddComponent<Door>();
        PlayerLoop.Frame(new string[0], null);
        Assert.False(door.gameObject.activeSelf);
        door.Toggle();
        Assert.True(door.gameObject.activeSelf);
        Assert.True(door.powerOn);
    }
}
