/*
 * Checks the camera and trigger scripts by building objects with Make, setting their inspector
 * fields, running frames with Engine.Run and sending trigger messages through Enter and Exit. Each
 * test then asserts positions, angles, active flags or the fog density the script leaves behind.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    /// <summary>
    /// Turns the forward axis by the transform's Euler angles, giving the direction the object
    /// faces.
    /// </summary>
    static Vector3 Forward(Transform t) => t.rotation * Vector3.forward;

    [Fact]
    public void CameraDescendsLookingAtThePlayerThenWalksUntilItTouchesThem()
    {
        GameObject player = Make("Player");
        CameraDescent descent = Make().AddComponent<CameraDescent>();
        descent.transform.position = new Vector3(0, 10, -10);
        descent.player = player.transform;
        descent.speed = 5;
        descent.targetAltitude = 2;
        descent.audioSource = descent.gameObject.AddComponent<AudioSource>();
        // Ten frames of 0.02 s are 0.2 s: the camera must have dropped at least 0.5 below its
        // start of 10 but not past the target altitude of 2.
        Engine.Run(10);
        Assert.InRange(descent.transform.position.y, 2, 9.5f);
        Assert.False(descent.audioSource.isPlaying);
        Vector3 toPlayer = (player.transform.position - descent.transform.position).normalized;
        // Matching the y of the direction to the player with the y of the facing, to one decimal
        // place, shows the camera is pitched at the player while it descends.
        Assert.Equal(toPlayer.y, Forward(descent.transform).y, 1);

        Engine.Run(100);
        // After 2.2 s in all the descent is over, and playing audio marks the walk toward the
        // player.
        Assert.True(descent.audioSource.isPlaying);
        float distance = (player.transform.position - descent.transform.position).magnitude;
        Engine.Run(5);
        float walked = (player.transform.position - descent.transform.position).magnitude;
        // Five frames are 0.1 s, in which the camera must close more than 0.4 of the distance.
        Assert.True(walked < distance - 0.4f);

        // Touching the player stops the walk, so z no longer changes over the next frames.
        descent.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Vector3 stopped = descent.transform.position;
        Engine.Run(5);
        Assert.Equal(stopped.z, descent.transform.position.z);
    }

    [Fact]
    public void CameraFollowLooksAtItsTarget()
    {
        CameraFollow follow = Make().AddComponent<CameraFollow>();
        follow.target = Make();
        follow.target.transform.position = new Vector3(-3, 3, 0);
        Engine.Run();
        // From the origin to (-3, 3, 0): the yaw is atan2(-3, 0) = -90°, folded into 0–360 as 270;
        // the pitch is -atan2(3, 3) = -45°.
        Assert.Equal(270, (follow.transform.eulerAngles.y + 360) % 360, 3);
        Assert.Equal(-45, follow.transform.eulerAngles.x, 3);
    }

    [Fact]
    public void CameraRailFollowsOnlyTheChosenAxes()
    {
        CameraRail rail = Make().AddComponent<CameraRail>();
        rail.transform.position = new Vector3(1, 1, 1);
        rail.target = Make().transform;
        rail.target.position = new Vector3(5, 6, 7);
        rail.x = rail.z = true;
        rail.modifier = -2;
        Engine.Run();
        // With x and z chosen, each is target plus modifier: 5 - 2 = 3 and 7 - 2 = 5; y is not
        // chosen and stays at 1.
        Assert.Equal(3, rail.transform.position.x);
        Assert.Equal(1, rail.transform.position.y);
        Assert.Equal(5, rail.transform.position.z);
    }

    [Fact]
    public void CameraTriggersShowTheirObjectsWhileThePlayerIsInside()
    {
        Camera_Triggers trigger = Make().AddComponent<Camera_Triggers>();
        Renderer renderer = trigger.gameObject.AddComponent<MeshRenderer>();
        trigger.objectsToActivate = new[] { Make(active: false), Make(active: false) };
        Engine.Run();
        Assert.False(renderer.enabled);
        // An object not made as "Player" entering must not show anything.
        Enter(trigger, Make("Flowee"));
        Assert.False(trigger.objectsToActivate[0].activeSelf);
        GameObject player = Make("Player");
        Enter(trigger, player);
        Assert.True(trigger.objectsToActivate[0].activeSelf && trigger.objectsToActivate[1].activeSelf);
        Exit(trigger, player);
        Assert.False(trigger.objectsToActivate[0].activeSelf || trigger.objectsToActivate[1].activeSelf);
    }

    /// <summary>
    /// Builds the trigger with a renderer, an inactive tree camera and an active trigger camera,
    /// then runs one frame so Start has run before the test reads them.
    /// </summary>
    static MotelCameraTrigger MotelCameras()
    {
        MotelCameraTrigger trigger = Make().AddComponent<MotelCameraTrigger>();
        trigger.gameObject.AddComponent<MeshRenderer>();
        trigger.treeCam = Make(active: false);
        trigger.triggerCam = Make();
        Engine.Run();
        return trigger;
    }

    [Fact]
    public void MotelCameraSwitchesToTheTriggerCamWhileThePlayerIsInside()
    {
        MotelCameraTrigger trigger = MotelCameras();
        Assert.False(trigger.GetComponent<Renderer>().enabled);
        Assert.True(trigger.triggerCam.activeSelf);
        GameObject player = Make("Player");
        Exit(trigger, player);
        Assert.True(trigger.treeCam.activeSelf);
        Assert.False(trigger.triggerCam.activeSelf);
        Enter(trigger, player);
        Assert.True(trigger.triggerCam.activeSelf);
        Assert.False(trigger.treeCam.activeSelf);
    }

    [Fact]
    public void MotelCameraStartsOnTheTreeCamOnARevisit()
    {
        // The flag is static and is set before the trigger's Start, which then chooses the tree
        // camera.
        LoadCrack.koblihaEntered = true;
        MotelCameraTrigger trigger = MotelCameras();
        Assert.True(trigger.treeCam.activeSelf);
        Assert.False(trigger.triggerCam.activeSelf);
    }

    [Fact]
    public void FogThickensBelowTheWaterAndThinsAbove()
    {
        RenderSettings.fogDensity = 0.005f;
        IncreaseFogOverTime fog = Make().AddComponent<IncreaseFogOverTime>();
        fog.camera = Make().transform;
        fog.waterUnderside = Make().transform;
        fog.camera.position = new Vector3(0, 1, 0);
        Engine.Run();
        Assert.Equal(0.005f, RenderSettings.fogDensity);
        fog.camera.position = new Vector3(0, -1, 0);
        Engine.Run();
        // Exact equality shows the density is set outright, not eased: 0.02 while the camera (y
        // -1) is below the water underside (y 0), 0.005 again above it.
        Assert.Equal(0.02f, RenderSettings.fogDensity);
        fog.camera.position = new Vector3(0, 1, 0);
        Engine.Run();
        Assert.Equal(0.005f, RenderSettings.fogDensity);
    }
}
