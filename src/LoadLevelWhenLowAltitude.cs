/*
 * Loads sceneToLoad as soon as this object's y drops below altitudeTarget, checked every frame. A
 * target of motel becomes motel_end once both LoadCrack visit flags are set; the field itself is
 * overwritten, so the redirect sticks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelWhenLowAltitude : MonoBehaviour
{

    public string sceneToLoad;

    public float altitudeTarget;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < altitudeTarget)
        {
            if (sceneToLoad == "motel")
            {
                Debug.Log("AltitudeTrigger on thirdPerson motel loading with kob==" + LoadCrack.koblihaEntered + "  sten==" + LoadCrack.stenbergEntered);
                if (LoadCrack.koblihaEntered != false && LoadCrack.stenbergEntered != false)
                {
                    sceneToLoad = "motel_end";
                    Debug.Log("motel end should load now");
                }
            }
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
