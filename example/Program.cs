// Plays the host's part for the scene where the game begins, the motel desk: it builds the scene's
// objects with their inspector values, runs the engine stand-in's frames, sends the breakout's
// collisions and types each line of standard input into the shareware screen's input field.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

// The monologue object starts inactive, so Engine.Run gives its scripts no Start or Update;
// LoadCrack and RegistrationCode below both hold it, and the tests expect it to stay inactive
// while no right code is read or typed.
GameObject chrissyMono = new GameObject("ChrissyMonologue");
chrissyMono.AddComponent<AudioSource>();
ChrissyMonologue monologue = chrissyMono.AddComponent<ChrissyMonologue>();
monologue.first = new AudioClip();
monologue.second = new AudioClip();
monologue.catCalls = new[] { new AudioClip() };
monologue.delay = 2;
chrissyMono.SetActive(false);

new GameObject("LoadCrack").AddComponent<LoadCrack>().chrissyMono = chrissyMono;

GameObject player = new GameObject("Player") { tag = "Player" };
ThirdPersonUserControl controls = player.AddComponent<ThirdPersonUserControl>();
// The player's controls start off; the tests expect them to stay off while the game is locked, and
// the last line of output reports whether they were turned on.
controls.enabled = false;
GameObject crackTro = new GameObject("CrackTro");
crackTro.SetActive(false);
GameObject firstPersonController = new GameObject("FirstPersonController");
firstPersonController.SetActive(false);
AttemptToAffectThirPersonController playerControl = new GameObject("PlayerControl").AddComponent<AttemptToAffectThirPersonController>();
playerControl.player = player;
playerControl.crackTro = crackTro;
playerControl.firstPersonController = firstPersonController;

GameObject sharewareScreen = new GameObject("SharewareScreen");
sharewareScreen.SetActive(false);
GameObject inputFieldObject = new GameObject("InputField");
InputField inputField = inputFieldObject.AddComponent<InputField>();
RegistrationCode registration = inputFieldObject.AddComponent<RegistrationCode>();
registration.player = player;
registration.chrissyMonologue = chrissyMono;
// While this object is inactive, RegistrationCode's Start does not run; FakeGameManager activates
// it together with the shareware screen once the score passes blocksTilScreen.
inputFieldObject.SetActive(false);

GameObject paddle = new GameObject("Paddle") { tag = "Paddle" };
paddle.AddComponent<AudioSource>();
paddle.AddComponent<Rigidbody>();
paddle.AddComponent<PaddleMovement>();

GameObject ball = new GameObject("Ball");
ball.transform.position = new Vector3(0, 1, 0);
ball.AddComponent<AudioSource>();
ball.AddComponent<Rigidbody>();
ball.AddComponent<BallDestroying>().clips = new[] { new AudioClip(), new AudioClip() };
// The copy is taken before this assignment, and Engine.Prefab removes it from the scene list so
// its scripts never run on their own; only an Instantiate of it brings one back.
ball.GetComponent<BallDestroying>().ballPrefab = Engine.Prefab(GameObject.Instantiate(ball, ball.transform.position, Quaternion.identity));

FakeGameManager gameManager = new GameObject("FakeGameManager").AddComponent<FakeGameManager>();
gameManager.gameObject.AddComponent<AudioSource>();
// Each block hit adds 1 to the score, and the screen opens once the score is above this limit:
// after the fifth block the score is 5 > 4.
gameManager.blocksTilScreen = 4;
gameManager.originalBall = ball;
gameManager.ballPrefab = ball.GetComponent<BallDestroying>().ballPrefab;
gameManager.inputField = inputFieldObject;
gameManager.sharewareScreen = sharewareScreen;

// A first frame runs every Start before any collision arrives.
Engine.Run();
for (int i = 0; i < 5; i++)
{
    GameObject block = new GameObject("Block " + i) { tag = "Block" };
    // With no physics engine, the collision is delivered by calling OnCollisionEnter on each of
    // the ball's components.
    ball.SendMessage("OnCollisionEnter", new Collision(block));
    Engine.Run();
}
Engine.Run();
Console.WriteLine("Shareware screen open: " + sharewareScreen.activeSelf);

string line;
while ((line = Console.ReadLine()) != null)
{
    // The setter fires onValueChanged only when the text differs, so a line equal to the previous
    // one reaches no listener.
    inputField.text = line;
    // 60 frames of 0.02 s give 1.2 s of game time after each typed line.
    Engine.Run(60);
}
Engine.Run(60);
Console.WriteLine("Player controls on: " + controls.enabled);
