/*
 * Starts a scene change once per instance. It fires when a Player-tagged collider enters its
 * trigger, or after timerBasedOption seconds when that value is nonzero. TransitionScenes
 * redirects motel to motel_end once both LoadCrack visit flags are set, hands the name to
 * sceneTransition and starts its fade. If audioSample is assigned, it plays it on a newly added
 * AudioSource.
 */
using UnityEngine;

public class GoToSpecificScene : MonoBehaviour
{

    public string sceneToLoad;

    public SceneTransition sceneTransition;
    bool delaying;

    public AudioClip audioSample;
    AudioSource audio;

    public float timerBasedOption;
    float timer; 

    void TransitionScenes()
    {
        // delaying latches the first call, so later trigger entries or the timer cannot start a
        // second fade or add another AudioSource.
        if (delaying)
        {
            return;
        }
        delaying = true;
        Debug.Log("SceneToLoad is " + sceneToLoad);
        if (sceneToLoad == "motel")
        {
            Debug.Log("motel loading with kob==" + LoadCrack.koblihaEntered + "  sten==" + LoadCrack.stenbergEntered);
            if (LoadCrack.koblihaEntered != false && LoadCrack.stenbergEntered != false)
            {
                sceneToLoad = "motel_end";
                Debug.Log("motel end should load now");
            }
        }
        // An empty name skips the fade, leaving only the optional sound.
        if (sceneToLoad != string.Empty)
        {
            sceneTransition.SetSceneToLoad(sceneToLoad);
            // The transition object is activated first so that StartFade runs on an active object.
            if (sceneTransition.gameObject.activeSelf == false)
            {
                Debug.Log("Scene Transition object NotActiveAndEnabled");
                sceneTransition.gameObject.SetActive(true);
            }
            sceneTransition.StartFade();  
        }
        if (audioSample != null)
        {
            audio = gameObject.AddComponent<AudioSource>();
            audio.clip = audioSample;
            audio.Play();
        }
    }

    void OnTriggerEnter(Collider o)
    {
        Debug.Log("collision");
        if (o.gameObject.CompareTag("Player"))
        {
            Debug.Log("player collided with door");
            TransitionScenes(); 
        }
    }

    private void Update()
    {
        // Zero disables the timer path; e.g. 3 fires about 3 seconds after this component starts
        // updating.
        if (timerBasedOption != 0)
        {
            timer += Time.deltaTime;
            if (timer > timerBasedOption)
            {
                TransitionScenes();
                Debug.Log("Scene transition to  " + sceneToLoad);
                timerBasedOption = 0; //so that this wont be called every frame
            }
        }
    }
}
