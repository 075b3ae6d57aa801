using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static state, so the tests run one at a time, each in a scene of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        SceneManager.LoadScene("test");
        Engine.axes.Clear();
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        LoadCrack.gameIsUnlocked = LoadCrack.crackedGeneral = LoadCrack.firstPersonModeMotel_active = false;
        LoadCrack.koblihaEntered = LoadCrack.stenbergEntered = false;
        FakeGameManager.score = 0;
        ChrissyMonologue.notFirstScene = false;
    }

    protected static GameObject Make(string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(tag) { tag = tag };
        go.SetActive(active);
        return go;
    }

    protected static void Enter(Component trigger, GameObject other) => Send(trigger, "OnTriggerEnter", other);

    protected static void Exit(Component trigger, GameObject other) => Send(trigger, "OnTriggerExit", other);

    // As the physics engine would: the trigger's scripts get the other object's collider.
    static void Send(Component trigger, string message, GameObject other) => trigger.gameObject.SendMessage(message, other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
}
