/*
 * Checks the motel desk scripts: LoadCrack reading data.json from Application.streamingAssetsPath
 * into its static flags, RegistrationCode on the input field, the player and crack objects, and
 * the breakout game of FakeGameManager, BallDestroying and PaddleMovement. Static values such as
 * the LoadCrack flags, FakeGameManager.score and the engine's input axes are set by one test and
 * read by the scripts of the next frames. Many checks compare with null through the engine's
 * Object operator, where a destroyed object equals null.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class MotelDeskTests : SceneTest
{
    /// <summary>
    /// Makes a new temporary folder and writes data.json only when json is given, so null yields a
    /// folder with no data file.
    /// </summary>
    static string DataFolder(string json)
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        if (json != null)
            File.WriteAllText(Path.Combine(folder, "data.json"), json);
        return folder;
    }

    static LoadCrack LoadCrackWith(GameObject chrissyMono)
    {
        LoadCrack loadCrack = Make().AddComponent<LoadCrack>();
        loadCrack.chrissyMono = chrissyMono;
        return loadCrack;
    }

    [Fact]
    public void LoadCrackAppliesOnlyTheVisitFlagsOfWrongCodes()
    {
        // The entry sets the kobliha visit flag but carries wrong registration and crack codes, so
        // only koblihaEntered may change and the monologue stays off.
        Application.streamingAssetsPath = DataFolder("{\"allRoundData\":[{\"kobliha\":true,\"registration\":\"wrong\",\"crack\":\"wrong\"}]}");
        GameObject chrissyMono = Make(active: false);
        LoadCrackWith(chrissyMono);
        Engine.Run();
        Assert.True(LoadCrack.koblihaEntered);
        Assert.False(LoadCrack.stenbergEntered || LoadCrack.gameIsUnlocked || LoadCrack.crackedGeneral || LoadCrack.firstPersonModeMotel_active);
        Assert.False(chrissyMono.activeSelf);
    }

    [Fact]
    public void LoadCrackReadsOncePerScene()
    {
        Application.streamingAssetsPath = DataFolder("{\"allRoundData\":[{}]}");
        LoadCrack first = LoadCrackWith(Make());
        Engine.Run();
        LoadCrack second = LoadCrackWith(Make());
        Engine.Run();
        // The second LoadCrack in the same scene destroys itself; the comparisons go through
        // Object's == operator, because Assert.Null would check the reference and miss a destroyed
        // object.
        Assert.True(first != null);
        Assert.True(second == null);

        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "data.json"), "{\"allRoundData\":[{\"stenberg\":true}]}");
        // Loading a scene destroys every object, so a new LoadCrack reads the file again and picks
        // up stenberg from the rewritten entry.
        SceneManager.LoadScene("motel");
        LoadCrack next = LoadCrackWith(Make());
        Engine.Run();
        Assert.True(next != null);
        Assert.True(LoadCrack.stenbergEntered);
    }

    [Fact]
    public void LoadCrackWithoutADataFileLogsAndChangesNothing()
    {
        Application.streamingAssetsPath = DataFolder(null);
        // Debug.Log writes to the console, so output is captured in a StringWriter; the finally
        // block restores the console even when the run throws.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            LoadCrackWith(Make());
            Engine.Run();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("cannot load gamedata", log.ToString());
        Assert.False(LoadCrack.koblihaEntered || LoadCrack.stenbergEntered || LoadCrack.gameIsUnlocked || LoadCrack.crackedGeneral);
    }

    [Fact]
    public void ShippedDataFileHoldsNoCodeAndNoVisit()
    {
        // Relies on streamingAssetsPath pointing at the shipped StreamingAssets folder; the file
        // must exist there and set no flag.
        LoadCrackWith(Make());
        Engine.Run();
        Assert.True(File.Exists(Path.Combine(Application.streamingAssetsPath, "data.json")));
        Assert.False(LoadCrack.koblihaEntered || LoadCrack.stenbergEntered || LoadCrack.gameIsUnlocked || LoadCrack.crackedGeneral);
    }

    [Fact]
    public void RegistrationCodeStaysLockedOnWrongOrEmptyText()
    {
        GameObject field = Make();
        InputField inputField = field.AddComponent<InputField>();
        RegistrationCode registration = field.AddComponent<RegistrationCode>();
        registration.chrissyMonologue = Make(active: false);
        Engine.Run();
        // The order matters: the text starts empty, so "" typed first would equal it and fire no
        // listener; after "wrong" it is a change.
        foreach (string text in new[] { "wrong", "" })
        {
            inputField.text = text;
            Engine.Run();
            Assert.False(LoadCrack.gameIsUnlocked);
            Assert.False(registration.chrissyMonologue.activeSelf);
            // The field is still alive, as the object's Destroy would make it compare equal to
            // null.
            Assert.True(field != null);
        }
    }

    /// <summary>
    /// Builds the motel's player control with the player's ThirdPersonUserControl turned off and
    /// the crack and first-person objects inactive.
    /// </summary>
    static (AttemptToAffectThirPersonController, ThirdPersonUserControl) Motel()
    {
        AttemptToAffectThirPersonController control = Make().AddComponent<AttemptToAffectThirPersonController>();
        control.player = Make("Player");
        control.crackTro = Make(active: false);
        control.firstPersonController = Make(active: false);
        ThirdPersonUserControl userControl = control.player.AddComponent<ThirdPersonUserControl>();
        userControl.enabled = false;
        return (control, userControl);
    }

    [Fact]
    public void PlayerControlsStayOffWhileLocked()
    {
        (AttemptToAffectThirPersonController control, ThirdPersonUserControl userControl) = Motel();
        // 600 frames of 0.02 s are 12 s of play with no code entered.
        Engine.Run(600);
        Assert.False(userControl.enabled);
        Assert.False(control.crackTro.activeSelf);
        Assert.False(control.firstPersonController.activeSelf);
    }

    [Fact]
    public void RevisitStartsThePlayerAtTheDoorWithControls()
    {
        // The revisit flag is static and set before Start, which then places the player at the
        // door.
        LoadCrack.stenbergEntered = true;
        (AttemptToAffectThirPersonController control, ThirdPersonUserControl userControl) = Motel();
        Engine.Run();
        Assert.True(userControl.enabled);
        Assert.Equal(-7.68f, control.player.transform.position.x);
        Assert.Equal(1.5f, control.player.transform.position.z);
        Assert.Equal(180, control.player.transform.eulerAngles.y);
        Assert.False(control.crackTro.activeSelf);
    }

    [Fact]
    public void CrackObjectsStayOffOutsideFirstPersonMode()
    {
        ActivateCrackFromObject fromObject = Make().AddComponent<ActivateCrackFromObject>();
        fromObject.firstPersonObjects = new[] { Make(active: false) };
        ActiveObjectsByCrackCode byCode = Make().AddComponent<ActiveObjectsByCrackCode>();
        byCode.fPCrackObjects = new[] { Make(active: false) };
        Engine.Run();
        Assert.False(fromObject.firstPersonObjects[0].activeSelf);
        Assert.False(byCode.fPCrackObjects[0].activeSelf);
    }

    [Fact]
    public void FakeGameManagerOpensTheSharewareScreenOnceTheScorePassesTheLimit()
    {
        FakeGameManager manager = Make().AddComponent<FakeGameManager>();
        AudioSource sound = manager.gameObject.AddComponent<AudioSource>();
        manager.blocksTilScreen = 3;
        manager.originalBall = Make();
        manager.inputField = Make(active: false);
        manager.sharewareScreen = Make(active: false);
        // A score equal to the limit of 3 opens nothing; 4 opens the screen and input field, plays
        // the sound and resets the score to 0.
        FakeGameManager.score = 3;
        Engine.Run();
        Assert.False(manager.sharewareScreen.activeSelf || manager.inputField.activeSelf || sound.isPlaying);

        FakeGameManager.score = 4;
        Engine.Run();
        Assert.True(manager.sharewareScreen.activeSelf && manager.inputField.activeSelf && sound.isPlaying);
        Assert.Equal(0, FakeGameManager.score);
    }

    /// <summary>
    /// Puts the ball at y 5 and its prefab copy outside the scene; the copy is renamed so that a
    /// spawned ball can be told from the original.
    /// </summary>
    static BallDestroying Ball()
    {
        GameObject ball = Make("Ball");
        ball.transform.position = new Vector3(0, 5, 0);
        ball.AddComponent<AudioSource>();
        ball.AddComponent<Rigidbody>();
        BallDestroying script = ball.AddComponent<BallDestroying>();
        script.clips = new[] { new AudioClip() };
        script.ballPrefab = Engine.Prefab(GameObject.Instantiate(ball, Vector3.down, Quaternion.identity));
        script.ballPrefab.name = "BallPrefab";
        Engine.Run();
        return script;
    }

    [Fact]
    public void BallBreaksBlocksAndSoundsThePaddle()
    {
        BallDestroying ball = Ball();
        GameObject block = Make("Block");
        ball.gameObject.SendMessage("OnCollisionEnter", new Collision(block));
        // A block hit destroys the block, adds 1 to the score and plays the only clip on the
        // ball's own AudioSource.
        Assert.True(block == null);
        Assert.Equal(1, FakeGameManager.score);
        Assert.Same(ball.clips[0], ball.GetComponent<AudioSource>().clip);
        Assert.True(ball.GetComponent<AudioSource>().isPlaying);

        GameObject paddle = Make("Paddle");
        AudioSource paddleSound = paddle.AddComponent<AudioSource>();
        // A paddle hit plays the paddle's AudioSource instead, leaves the paddle alive and keeps
        // the score at 1.
        ball.gameObject.SendMessage("OnCollisionEnter", new Collision(paddle));
        Assert.True(paddleSound.isPlaying);
        Assert.True(paddle != null);
        Assert.Equal(1, FakeGameManager.score);
    }

    [Fact]
    public void JumpPushesTheBallUp()
    {
        BallDestroying ball = Ball();
        // The axis stays set in the engine's static table for later frames and tests.
        Engine.SetAxis("Jump", 1);
        Engine.Run();
        Assert.True(ball.GetComponent<Rigidbody>().velocity.y > 0);
    }

    [Fact]
    public void FallenBallIsReplacedAtItsStart()
    {
        BallDestroying ball = Ball();
        // A drop of 1.0 below the start keeps the ball, while 1.1 replaces it, so the limit lies
        // between the two.
        ball.transform.position = new Vector3(0, 5 - 1.0f, 0);
        Engine.Run();
        Assert.True(ball != null);

        ball.transform.position = new Vector3(0, 5 - 1.1f, 0);
        Engine.Run();
        Assert.True(ball == null);
        // The spawned ball is a copy of the prefab placed back at the start height of 5 and
        // carrying its own BallDestroying.
        GameObject spawned = Assert.Single(Engine.objects, o => o.name == "BallPrefab");
        Assert.Equal(5, spawned.transform.position.y);
        Assert.NotNull(spawned.GetComponent<BallDestroying>());
    }

    [Fact]
    public void PaddleMovesAlongXByTheHorizontalAxis()
    {
        GameObject paddle = Make("Paddle");
        paddle.transform.position = new Vector3(1, 2, 3);
        paddle.AddComponent<PaddleMovement>().power = 0.5f;
        Engine.SetAxis("Horizontal", -1);
        // Two frames with power 0.5 and axis -1 take x from 1 to 1 - 2 × 0.5 = 0, a step not
        // scaled by the 0.02 s frame time; y and z stay as they were.
        Engine.Run(2);
        Assert.Equal(0, paddle.transform.position.x, 4);
        Assert.Equal(2, paddle.transform.position.y);
        Assert.Equal(3, paddle.transform.position.z);
    }
}
