using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of ../shared/JOBS.md played through the host's line handling and scenes.
public class JobTests
{
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Program.Start();
        Console.SetOut(output);
    }

    private static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Play(line);
        }
    }

    private static void Repeat(string line, int frames) => Play(Enumerable.Repeat(line, frames).ToArray());

    private static GameObject Find(string name) => PlayerLoop.objects.First(o => o.name == name);

    private static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void WalkMovesAtSetSpeedSlowerOffTheGroundAndFlipsTheSprite()
    {
        Play("button StartBtn", "d", "d");
        Transform player = Find("Player").transform;
        Assert.Equal(1.2, player.position.x, 3);
        Play("d");
        Assert.Equal(2.2, player.position.x, 3);
        Assert.False(player.GetComponentInChildren<SpriteRenderer>().flipX);
        Play("a");
        Assert.Equal(1.2, player.position.x, 3);
        Assert.True(player.GetComponentInChildren<SpriteRenderer>().flipX);
    }

    [Fact]
    public void GroundedOnLayerEightOrNineAndJumpsOnlyThen()
    {
        Play("button StartBtn", "space");
        Char_Movement player = Find("Player").GetComponent<Char_Movement>();
        Assert.Equal(0, player.rb.velocity.y);
        Play("", "space");
        Assert.True(player.isGrounded);
        Assert.Equal(5, player.rb.velocity.y, 3);
        player.transform.position = new Vector3(-6, 2.5f, 0);
        Play("", "");
        Assert.True(player.isGrounded);
        player.transform.position = new Vector3(-15, 5, 0);
        Play("", "space");
        Assert.False(player.isGrounded);
        Assert.Equal(5, player.rb.velocity.y, 3);
    }

    [Fact]
    public void KeysPickAStateThatTheHudShows()
    {
        Play("button StartBtn", "");
        string[] names = { "Solid", "Liquid", "Gas", "Plasma" };
        for (int i = 3; i >= 0; i--)
        {
            Play((i + 1).ToString());
            Assert.Equal((PhysicsState)i, Find("Player").GetComponent<Char_Movement>().state);
            Assert.Equal(names[i], Find("StateText").GetComponent<Text>().text);
            Assert.Equal(names[i], Find("StateImage").GetComponent<Image>().sprite.name);
        }
    }

    [Fact]
    public void ClickChangesAnObjectToThePickedStateAndEmptySpaceChangesNothing()
    {
        Play("button StartBtn", "", "4", "click -15 5");
        GameObject crate = Find("Crate");
        Obj_Properties properties = crate.GetComponent<Obj_Properties>();
        Assert.Equal(PhysicsState.SOL, properties.currentState);
        Play("click 4 0.5");
        Assert.False(crate.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(11, crate.layer);
        Assert.False(properties.groundedTrigger.activeSelf);
        Assert.Equal("Plasma", crate.GetComponentInChildren<SpriteRenderer>().sprite.name);
        Repeat("", 5);
        Play("1");
        Assert.NotNull(properties.currentFan);
        Play($"click {crate.transform.position.x} {crate.transform.position.y}");
        Assert.Null(properties.currentFan);
        Assert.True(crate.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(8, crate.layer);
        Assert.True(properties.groundedTrigger.activeSelf);
        Assert.Equal("Solid", crate.GetComponentInChildren<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void GasRisesRidesTheFanUntilItsDistanceAndPassesTheFusebox()
    {
        Play("button StartBtn", "", "3", "click 4 0.5");
        Obj_Properties gas = Find("Crate").GetComponent<Obj_Properties>();
        Assert.Equal("(4.00, 1.00, 0.00)", gas.transform.position.ToString());
        Repeat("", 7);
        Assert.Equal("(3.00, 4.25, 0.00)", gas.transform.position.ToString());
        Repeat("", 3);
        Assert.Null(gas.currentFan);
        Assert.Equal("(0.00, 4.25, 0.00)", gas.transform.position.ToString());
        Repeat("", 5);
        Assert.Equal("(0.00, 6.75, 0.00)", gas.transform.position.ToString());
        Assert.Contains(gas.gameObject, PlayerLoop.objects);
        Assert.False(Find("Fusebox").GetComponent<Fusebox>().poweredOn);
    }

    [Fact]
    public void OnlyAPoweredFanCatchesGasAndLinesItUpAndItsSpriteSwaps()
    {
        Play("button StartBtn", "");
        Fan fan = Find("Fan").GetComponent<Fan>();
        Assert.Equal("FanOn", fan.fanSprite.sprite.name);
        fan.Toggle();
        Assert.Equal("FanOff", fan.fanSprite.sprite.name);
        Play("4", "click 4 0.5");
        Repeat("", 6);
        Transform crate = Find("Crate").transform;
        Assert.Equal("(4.00, 4.00, 0.00)", crate.position.ToString());
        fan.Toggle();
        Play("");
        Assert.Equal("(4.00, 4.25, 0.00)", crate.position.ToString());
        Assert.Same(fan, crate.GetComponent<Obj_Properties>().currentFan);
        Assert.Equal("FanOn", fan.fanSprite.sprite.name);
    }

    [Fact]
    public void CloserFanTakesTheObjectAndAFartherOneDoesNot()
    {
        Play("button StartBtn", "", "3", "click 4 0.5");
        Repeat("", 6);
        Program.MakeFan("Farther", 3, 9, 180);
        Fan closer = Program.MakeFan("Closer", 2, 3, 0);
        Obj_Properties gas = Find("Crate").GetComponent<Obj_Properties>();
        Play("");
        Assert.Equal("Fan", gas.currentFan.name);
        Play("");
        Assert.Same(closer, gas.currentFan);
        Assert.Equal("(2.00, 4.25, 0.00)", gas.transform.position.ToString());
    }

    [Fact]
    public void FanDirectionComesFromItsZRotation()
    {
        Play("button StartBtn");
        Fan[] fans = new[] { 0, 90, 180, 270 }.Select(angle => Program.MakeFan("Fan" + angle, 20, 20, angle)).ToArray();
        Play("");
        Assert.Equal(new[] { Direction.UP, Direction.RIGHT, Direction.DOWN, Direction.LEFT }, fans.Select(f => f.m_direction));
        foreach (Fan fan in fans)
        {
            // it pushes along the line that it looks along for objects
            Assert.True(Vector3.Distance(fan.transform.TransformDirection(Vector3.up) * fan.speed, fan.getDirection()) < 0.001f);
        }
    }

    [Fact]
    public void PlasmaPowersTheFuseboxWhichTogglesItsTargetAndIsUsedUp()
    {
        Play("button StartBtn", "", "4", "click 4 0.5");
        Repeat("", 14);
        Assert.True(Find("Fusebox").GetComponent<Fusebox>().poweredOn);
        Assert.True(Find("Exit").GetComponent<Exit>().powerOn);
        Assert.DoesNotContain(PlayerLoop.objects, o => o.name == "Crate");
    }

    [Fact]
    public void FuseboxLogsAnErrorForAMissingOrUnpoweredTarget()
    {
        Play("button StartBtn", "");
        Fusebox fusebox = Find("Fusebox").GetComponent<Fusebox>();
        fusebox.ObjectToToggle = null;
        fusebox.ReceivedPlasma();
        fusebox.ObjectToToggle = Find("Ground");
        fusebox.ReceivedPlasma();
        Assert.Contains("Error: Missing object to act on for <Fusebox>.", output.ToString());
        Assert.Contains("Error: Ground is not a powered object.", output.ToString());
    }

    [Fact]
    public void SolidPressesTheSwitchAndLiquidOrLeavingReleasesIt()
    {
        Play("button StartBtn", "", "");
        Switch button = Find("Switch").GetComponent<Switch>();
        Door door = Find("Door").GetComponent<Door>();
        void Pressed(bool pressed)
        {
            Assert.Equal(pressed, button.Pressed);
            Assert.True(button.buttonMat.color == (pressed ? Color.green : Color.red));
            Assert.Equal(!pressed, door.powerOn);
        }
        Pressed(true);
        Play("2", "click -6 1", "");
        Pressed(false);
        Play("1", "click -6 1", "");
        Pressed(true);
        Play("3", "click -6 1", "");
        Pressed(false);
    }

    [Fact]
    public void DoorIsClosedWhilePoweredAndOpenWhileNotFromItsFirstFrame()
    {
        Play("button StartBtn");
        Door door = Find("Door").GetComponent<Door>();
        door.powerOn = false;
        Play("");
        Assert.False(door.gameObject.activeSelf);
        door.Toggle();
        Assert.True(door.gameObject.activeSelf);
        Assert.True(door.powerOn);
        door.Toggle();
        Assert.False(door.gameObject.activeSelf);
    }

    [Fact]
    public void PoweredExitLoadsItsSceneAndAnUnpoweredOneDoesNothing()
    {
        Play("button StartBtn");
        Exit exit = Find("Exit").GetComponent<Exit>();
        Repeat("d", 13);
        Assert.Equal("Tutorial", Scene());
        exit.Toggle();
        Assert.Equal("ExitOpen", exit.GetComponent<SpriteRenderer>().sprite.name);
        exit.Toggle();
        Assert.Equal("ExitClosed", exit.GetComponent<SpriteRenderer>().sprite.name);
        exit.Toggle();
        Play("d", "d", "a");
        Assert.Equal("Level1", Scene());
    }

    [Fact]
    public void ExitWithNoSceneLogsAnError()
    {
        Play("button StartBtn");
        Exit exit = Find("Exit").GetComponent<Exit>();
        exit.GetComponent<ScenePicker>().scenePath = null;
        exit.Toggle();
        exit.transform.position = Find("Player").transform.position;
        Play("");
        Assert.Contains("Error: Scene not selected in exit object", output.ToString());
        Assert.Equal("Tutorial", Scene());
    }

    [Fact]
    public void BReloadsTheCurrentLevel()
    {
        Play("button StartBtn", "d", "d", "b");
        Assert.Equal("Tutorial", Scene());
        Assert.Equal(0, Find("Player").transform.position.x);
        Assert.Single(PlayerLoop.objects, o => o.name == "Player");
    }

    [Fact]
    public void MainMenuStartsLoadsAndQuits()
    {
        Play("button StartBtn");
        Assert.Equal("Tutorial", Scene());
        Program.Start();
        Play("button LoadGameBtn Level1");
        Assert.Equal("Level1", Scene());
        Program.Start();
        Play("button ExitGameBtn");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void LevelSelectLoadsTheNamedLevel()
    {
        Play("button LoadLevelButton Level1");
        Assert.Equal("Level1", Scene());
    }

    [Fact]
    public void HudSurvivesSceneLoadsHiddenOnTheMenuAndShownInLevels()
    {
        GameObject levelText = Find("LevelText");
        Assert.False(levelText.activeSelf);
        Play("button StartBtn", "", "");
        Assert.Same(levelText, Find("LevelText"));
        Assert.True(levelText.activeSelf);
        Assert.Equal("Tutorial", levelText.GetComponent<Text>().text);
        Assert.Equal("Solid", Find("StateText").GetComponent<Text>().text);
        Assert.Equal("Solid", Find("StateImage").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void SelectedSwitchAndFanDrawTheirGizmos()
    {
        Play("button StartBtn", "", "select Switch", "select Fan");
        Assert.Contains($"Gizmo sphere at (-9.00, 1.50, 0.00) radius 2 in {Color.green}", output.ToString());
        Assert.Contains($"Gizmo line (6.00, 4.25, 0.00) to (1.00, 4.25, 0.00) in {Color.blue}", output.ToString());
        Find("Switch").GetComponent<Switch>().ObjectToToggle = Find("Ground");
        Play("select Switch");
        Assert.Contains($"Gizmo sphere at (0.00, -0.50, 0.00) radius 2 in {Color.yellow}", output.ToString());
    }
}
