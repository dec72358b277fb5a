using System.Linq;
using Cinemachine;
using Game.Scripts;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using UniRx;
using UnityEngine;
using Xunit;

// J22: the camera rig looks at targets and observes the building the tutorial selects, a builder's trigger shakes it,
// the arrow turns toward its target, the manual renderer renders its camera each frame.
public class CameraTests
{
    private static Transform Prop(string name) =>
        Object.FindObjectsOfType<ResourcePropsElement>().First(p => p.name == name).transform;

    [Fact]
    public void LookAndObservePointTheCamerasAndFireTheirTriggers()
    {
        // A game saved at the tutorial's UpgradeHouse step selects the house: the core scene's rig observes it.
        Play.Boot(12, step: TutorialState.UpgradeHouse);
        var rig = Scenes.Find<CameraController>();
        var cam = rig.GetComponentInChildren<CinemachineVirtualCamera>();
        var states = rig.GetComponentInChildren<CinemachineStateDrivenCamera>();
        var animator = rig.GetComponent<Animator>();
        var house = Play.Named<BuildingView>("House").transform;
        Assert.All(new[] { cam.LookAt, cam.Follow, states.m_LookAt }, t => Assert.Same(house, t));
        Assert.True(animator.GetBool("Observe"));

        rig.OnCameraLook.Execute(Prop("Tree"));
        Assert.All(new[] { cam.LookAt, cam.Follow, states.m_LookAt }, t => Assert.Same(Prop("Tree"), t));
        Assert.True(animator.GetBool("Look"));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void WalkingIntoABuilderShakesTheCameraAndPutsItBack()
    {
        Play.Boot();
        var cam = Scenes.Find<CameraController>().GetComponentInChildren<CinemachineVirtualCamera>().transform;
        var start = cam.localPosition;

        Play.Walk(Scenes.Find<Game.Scripts.Character.BuilderController>().transform.position, until: () => cam.localPosition != start);
        var shaken = cam.localPosition;
        Play.Frames(15);

        Assert.True(Vector3.Distance(start, shaken) > 1e-4f, "shaken " + shaken);
        Assert.Equal(start, cam.localPosition);
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void TheArrowTurnsTowardItsTargetUntilItIsDropped()
    {
        Play.Boot();
        var arrow = Scenes.Find<Arrow>();
        var needle = arrow.transform; // the example's arrow turns itself
        var target = Prop("Tree"); // the tutorial's first step points the arrow at the rock
        var drop = new ReactiveCommand();
        var toward = Camera.main.WorldToScreenPoint(target.position) - arrow.transform.position;

        arrow.SetTarget(target, drop);
        Play.Frames(30);
        Assert.True(Vector3.Angle(needle.up, toward) < 1f, "up " + needle.up + " toward " + toward);

        drop.Execute();
        target.position = new Vector3(-5, 0, -5);
        Play.Frames(30);
        Assert.True(Vector3.Angle(needle.up, toward) < 1f, "up " + needle.up + " toward " + toward);
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void TheManualRendererRendersItsCameraEachFrame()
    {
        Play.Boot();
        var camera = Scenes.Find<ManuallyCameraRenderer>().GetComponent<Camera>();
        var before = camera.renderCount;

        Play.Frames(5);

        Assert.False(camera.enabled);
        Assert.Equal(before + 5, camera.renderCount);
        Assert.NotNull(Camera.main);
    }
}
