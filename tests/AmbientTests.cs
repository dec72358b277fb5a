/*
 * Boots the example game through Play and checks behaviours that run in the background: the pig
 * turning in place on a timer, chunk completion reaching the ChunkController's UnityEvent, the FPS
 * counter's text, and the admin builder's timed gold and energy grants. Each test starts with
 * Play.Boot, which resets the host, so nothing carries over from one test to the next.
 */
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Chunk;
using Game.Scripts.Infrastructure;
using Game.Scripts.InteractiveObjects;
using TMPro;
using UnityEngine;
using WordsCompilerGame.Infrastructure;
using Xunit;

// J23: the pig turns, a completed chunk invokes its listeners, the FPS counter shows the frame rate,
// the admin builder adds gold and energy.
public class AmbientTests
{
    [Fact]
    public void ThePigTurnsTowardANewHeadingEachPeriodWithoutMoving()
    {
        Play.Boot();
        var pig = Scenes.Find<PigController>().transform;
        var place = pig.position;
        var first = pig.rotation.eulerAngles;

        // The FPS test reads 50 frames a second at the default step, so 400 frames are 8 s, which
        // is just past one 7.5 s period.
        Play.Frames(400); // past the 7.5 s period
        var second = pig.rotation.eulerAngles;

        Assert.NotEqual(Vector3.zero, first);
        // DeltaAngle measures across the 0/360 wrap, so a turn from 359 to 1 counts as 2 degrees,
        // not 358.
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(first.y, second.y)) > 1f, first + " then " + second);
        // With x and z still zero, the pig has turned only about the vertical axis.
        Assert.Equal(0f, second.x);
        Assert.Equal(0f, second.z);
        Assert.Equal(place, pig.position);
    }

    [Fact]
    public void EachCompletedChunkInvokesTheChunkListeners()
    {
        var boot = Play.Boot();
        var calls = 0;
        Scenes.Find<ChunkController>().onChunkMissionsComplete.AddListener(() => calls++);

        // The command runs twice, and the listener must be invoked once for each run, so calls
        // must reach 2.
        boot.Resolve<LevelEvents>().OnChunkComplete.Execute();
        boot.Resolve<LevelEvents>().OnChunkComplete.Execute();

        Assert.Equal(2, calls);
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void TheFpsCounterShowsTheFrameRateEachSecond()
    {
        Play.Boot();
        var text = Scenes.Find<FPSCounter>().GetComponentInChildren<TextMeshProUGUI>();
        Assert.Equal("50 FPS", text.text);

        // Forty frames of 0.025 s make one second at 40 frames a second, so the next refresh of
        // the counter shows 40.
        for (int i = 0; i < 40; i++) Host.Frame(0.025f);

        Assert.Equal("40 FPS", text.text);
    }

    [Fact]
    public void TheAdminBuilderAddsGoldEveryHalfSecondAndEnergyWhileABuildingIsOpen()
    {
        var boot = Play.Boot();
        var data = boot.Resolve<IPlayerDataController>();
        var admin = new GameObject("Admin").AddComponent<AdminBuildController>();
        // A component added at run time is not injected by any scene context, so the Level1
        // container fills it by hand.
        Play.Container("Level1").Inject(admin);
        var money = data.Money;
        var energy = data.GetCurrentData().energy;

        // The first grant of 250000 lands on the first frame. The second lands 25 frames later,
        // which is half a second at 50 frames a second.
        Play.Frames(1);
        Assert.Equal(money + 250000, data.Money);
        Play.Frames(25);
        Assert.Equal(money + 500000, data.Money);
        Assert.Equal(energy, data.GetCurrentData().energy);

        Play.Click(Play.Named<BuildingView>("House").GetComponentInChildren<UnityEngine.UI.Button>());
        Play.Frames(25);
        // Opening the house costs 100, so the third grant leaves the money at 750000 - 100 above
        // the start. Energy rises by 1 only now, because a building is open.
        Assert.Equal(money + 750000 - 100, data.Money);
        Assert.Equal(energy + 1, data.GetCurrentData().energy);
        Assert.Empty(Play.Errors);
    }
}
