/*
 * Enables the player's ThirdPersonUserControl only once the static LoadCrack flags allow it. On a
 * return visit (koblihaEntered or stenbergEntered), Start places the player at a fixed pose and
 * unlocks at once, and Update skips all checks. Otherwise Update polls every frame. gameIsUnlocked
 * unlocks immediately. crackedGeneral shows crackTro and unlocks only after an 8-second delay, and
 * also enables firstPersonController when the first-person flag is set. The finished latch makes
 * each poll fire only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets;
using UnityStandardAssets.CrossPlatformInput.PlatformSpecific;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI;

public class AttemptToAffectThirPersonController : MonoBehaviour 
{
    private bool finished; 
    public GameObject player;
    public GameObject crackTro; 

    public GameObject firstPersonController;
    float troDelayTimer;
    bool troDelaying;

    /// <summary>
    /// Needs a ThirdPersonUserControl on player. The method can run twice when both flags turn true
    /// together; setting enabled again changes nothing further.
    /// </summary>
    void UnlockMovement()
    {
        player.gameObject.GetComponent<ThirdPersonUserControl>().enabled = true;
        Debug.Log("THirdPersonUser enabled");
    }

    void Start()
    {
        if ( LoadCrack.koblihaEntered != false || LoadCrack.stenbergEntered != false)
        {
            player.transform.position = new Vector3(-7.68f, 0.25f, 1.5f);
            player.transform.eulerAngles = (new Vector3(0, 180, 0));
            UnlockMovement();
        }
    }
	void Update ()
    {
        if (LoadCrack.koblihaEntered != false || LoadCrack.stenbergEntered != false)
        {
            // we dont need to check anything, we are visiting the motel a second time
        }
        else {
            if (!finished)
            {
                if (LoadCrack.gameIsUnlocked == true)
                {
                    Debug.Log("gameUnlocked checked");
                    // Both checks run in the same frame, so if both flags are true the controls
                    // unlock now and the crackTro delay still starts.
                    finished = true;
                    // enable controls
                    UnlockMovement();
                }
                if (LoadCrack.crackedGeneral == true)
                {
                    Debug.Log("crackedGeneral checked");
                    finished = true;
                    troDelaying = true;
                    crackTro.SetActive(true);

                }
            }
            if (troDelaying)
            {
                // Example: at 60 frames per second the sum passes 8 after about 481 frames, so
                // movement returns roughly 8 seconds after crackTro appears.
                troDelayTimer += Time.deltaTime;
                if (troDelayTimer > 8)
                {
                    Debug.Log("timer still going");
                    troDelaying = false;
                    UnlockMovement();  
                    if (LoadCrack.firstPersonModeMotel_active == true)
                    {
                       firstPersonController.SetActive(true);
                    }
                }
            }
        }

    }

}
