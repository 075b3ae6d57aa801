/*
 * Drives the scene-changing scripts through the test engine. A door, a timer or a fall below an
 * altitude brings up a fading curtain, and SceneManager reports the new scene only once the fade
 * ends. Helpers build a SceneTransition around a black curtain and a door that holds an inactive
 * fade-in transition. Each test then sends trigger entries or moves objects, advances Engine.Run
 * by frame counts and checks three things: the loaded scene name, the curtain's alpha, and the
 * LoadCrack flags that turn motel into motel_end.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneFlowTests : SceneTest
{
    static SceneTransition Transition(bool fadeInOrOut, bool active = true)
    {
        GameObject curtain = Make();
        // The curtain needs a renderer whose material colour the fade can change and Alpha can
        // read; it starts black.
        curtain.AddComponent<MeshRenderer>().sharedMaterial = new Material(new Shader()) { color = new Color(0, 0, 0) };
        // With active false the transition stays hidden until something switches it on, and the
        // tests detect that through activeSelf.
        SceneTransition transition = Make(active: active).AddComponent<SceneTransition>();
        transition.curtain = curtain;
        transition.fadeInOrOut = fadeInOrOut;
        transition.speed = 0.5f;
        return transition;
    }

    /// <summary>
    /// Reads the alpha from the curtain renderer's material, where the fade writes its progress.
    /// </summary>
    static float Alpha(SceneTransition transition) => transition.curtain.GetComponent<Renderer>().material.color.a;

    static GoToSpecificScene Door(string sceneToLoad)
    {
        GoToSpecificScene door = Make().AddComponent<GoToSpecificScene>();
        door.sceneToLoad = sceneToLoad;
        door.sceneTransition = Transition(true, active: false);
        door.audioSample = new AudioClip();
        return door;
    }

    [Fact]
    public void PlayerAtTheDoorFadesIntoTheScene()
    {
        GoToSpecificScene door = Door("kobliha");
        Engine.Run();
        // An untagged object must start nothing, even after 300 frames.
        Enter(door, Make("Untagged"));
        Engine.Run(300);
        Assert.False(door.sceneTransition.gameObject.activeSelf);
        Assert.Null(door.GetComponent<AudioSource>());

        Enter(door, Make("Player"));
        Assert.True(door.sceneTransition.gameObject.activeSelf);
        Assert.Same(door.audioSample, door.GetComponent<AudioSource>().clip);
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
        // After 150 frames the curtain is dark to one decimal place but the scene is still test,
        // so the load waits for the end of the fade, about 60 frames later.
        Engine.Run(150);
        Assert.Equal("test", SceneManager.loadedScene);
        Assert.Equal(1, Alpha(door.sceneTransition), 1);
        // A second player entry during the fade must not add a second AudioSource.
        Enter(door, Make("Player"));
        Assert.Single(door.gameObject.components.OfType<AudioSource>());
        Engine.Run(60);
        Assert.Equal("kobliha", SceneManager.loadedScene);
    }

    [Fact]
    public void TimedDoorTransitionsOnceAfterItsSeconds()
    {
        GoToSpecificScene door = Door("stenberg");
        // A one-second timer: the assertions place the switch between frame 45 and frame 55, and
        // timerBasedOption dropping to 0 shows that it fires only once.
        door.timerBasedOption = 1;
        Engine.Run(45);
        Assert.False(door.sceneTransition.gameObject.activeSelf);
        Engine.Run(10);
        Assert.True(door.sceneTransition.gameObject.activeSelf);
        Assert.Equal(0, door.timerBasedOption);
        Engine.Run(250);
        Assert.Equal("stenberg", SceneManager.loadedScene);
    }

    [Theory]
    [InlineData(true, true, "motel_end")]
    [InlineData(true, false, "motel")]
    [InlineData(false, true, "motel")]
    public void MotelBecomesMotelEndOnceBothScenesWereEntered(bool kobliha, bool stenberg, string scene)
    {
        // The base constructor clears both flags before every test, so each case starts from
        // exactly what it sets here.
        LoadCrack.koblihaEntered = kobliha;
        LoadCrack.stenbergEntered = stenberg;
        GoToSpecificScene door = Door("motel");
        Enter(door, Make("Player"));
        Engine.Run(250);
        Assert.Equal(scene, SceneManager.loadedScene);
    }

    [Fact]
    public void FallingBelowTheAltitudeLoadsTheScene()
    {
        LoadLevelWhenLowAltitude fall = Make().AddComponent<LoadLevelWhenLowAltitude>();
        fall.sceneToLoad = "motel";
        fall.altitudeTarget = -10;
        fall.transform.position = new Vector3(0, -9, 0);
        Engine.Run();
        Assert.Equal("test", SceneManager.loadedScene);

        // Setting both flags shows that the altitude trigger also goes through the
        // motel-to-motel_end switch.
        LoadCrack.koblihaEntered = LoadCrack.stenbergEntered = true;
        fall.transform.position = new Vector3(0, -11, 0);
        Engine.Run();
        Assert.Equal("motel_end", SceneManager.loadedScene);
    }

    [Fact]
    public void FadeOutStartsOpaqueAndClearsByItself()
    {
        // A fade-out starts opaque and clears within 200 frames without loading any scene.
        SceneTransition transition = Transition(false);
        Engine.Run();
        Assert.Equal(1, Alpha(transition));
        Engine.Run(200);
        Assert.True(Alpha(transition) <= 0);
        Assert.Equal("test", SceneManager.loadedScene);
    }

    [Fact]
    public void EstimatedTimeMatchesTheFramesOfAFadeIn()
    {
        SceneTransition transition = Transition(true);
        transition.SetSceneToLoad("kobliha");
        Engine.Run();
        Assert.Equal(0, Alpha(transition));
        Engine.Run(100);
        Assert.Equal(0, Alpha(transition));

        // Only StartFade begins a fade-in; before it the alpha stayed 0 for 100 frames even though
        // a scene was set.
        transition.StartFade();
        Assert.Equal(4, transition.GetEstimatedTime(), 3);
        // The test takes 200 frames as the 4 estimated seconds and expects the load to land within
        // three frames of that point on either side.
        int frames = 200;
        Engine.Run(frames - 3);
        Assert.Equal("test", SceneManager.loadedScene);
        Engine.Run(6);
        Assert.Equal("kobliha", SceneManager.loadedScene);
    }

    [Fact]
    public void SceneCounterMarksTheSceneEntered()
    {
        // Each SceneCounter sets only the flag chosen on it, on its first frame.
        Make().AddComponent<SceneCounter>().kobliha = true;
        Engine.Run();
        Assert.True(LoadCrack.koblihaEntered);
        Assert.False(LoadCrack.stenbergEntered);
        Make().AddComponent<SceneCounter>().stenberg = true;
        Engine.Run();
        Assert.True(LoadCrack.stenbergEntered);
    }
}
