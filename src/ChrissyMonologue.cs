/*
 * Plays a voice sequence on the attached AudioSource, driven by one timer. On a first visit it
 * plays first after delay seconds, then second after another delay, and sets the static
 * notFirstScene. On later visits, marked by that static or by LoadCrack visit flags at Start, it
 * loops random catCalls at random 6 to 20 second intervals.
 */
using UnityEngine;

public class ChrissyMonologue : MonoBehaviour
{
    AudioSource audioSource; 
    public AudioClip first;
    bool playedFirst;

    public AudioClip second;
    bool playedSecond;

    public AudioClip[] catCalls;

    //timer used in calculation
    public float delay;
    float timer;
    float timerCatCall;
    /// <summary>
    /// Static, so it survives scene loads and switches later instances to the catcall branch.
    /// </summary>
    public static bool notFirstScene;


    void RandomTime()
    {
        timerCatCall = Random.Range(6f, 20f);
    }
  
    void Start()
    {
        audioSource = this.gameObject.GetComponent<AudioSource>();
        RandomTime();

        if (LoadCrack.stenbergEntered)
        {
            notFirstScene = true;
        }
        if (LoadCrack.koblihaEntered)
        {
            notFirstScene = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (!playedFirst)
        {
            if (!notFirstScene)
            {
                if (timer > delay)
                {
                    // Resetting here makes the second clip wait delay seconds from the start of
                    // the first; e.g. delay 5 plays first at about 5 s and second at about 10 s.
                    timer = 0;
                    playedFirst = true;
                    audioSource.clip = first;
                    audioSource.Play();
                }
            }
            else
            {
                if (timer > timerCatCall)
                {
                    timer = 0;
                    RandomTime();
                    // catCalls must be non-empty; the int overload of Random.Range excludes the
                    // upper bound, so indices run from 0 to Length-1.
                    int rand = Random.Range(0, catCalls.Length);
                    Debug.Log("random catcall" + rand);
                    audioSource.clip = catCalls[rand];
                    audioSource.Play();
                }
            }
        }
        if (playedFirst && !playedSecond)
        {
            if (timer > delay)
            {
                timer = 0;
                playedSecond = true;
                audioSource.clip = second;
                audioSource.Play();
                notFirstScene = true;
            }
        }
    }
}
