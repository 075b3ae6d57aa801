/*
 * Plays a curtain fade and then, for a fade-in, loads a scene. Each run moves through three flags
 * in order: a pre-delay, a fade that changes the curtain material's alpha, and a post-delay. A
 * fade-in curtain starts transparent and waits for StartFade from outside. A fade-out curtain
 * starts opaque and begins on its own from Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class SceneTransition : MonoBehaviour
{
    
    public bool fadeInOrOut;
    public float postDelay = 1.0f;
    public float preDelay = 1.0f;
    private bool preDelaying = false;
    private bool postDelaying = false;
    private float timer = 0;
    public float totalTimeExpected;
    public GameObject curtain;
    private Renderer rend;
    private float alpha;
    private Color updatedColor;
    private Material material;
    public float speed = 0.01f;
    private bool fading = false;
    private string sceneToLoad;
    
    /// <summary>
    /// The name is read only when a fade-in's post-delay ends, so it must be set before then.
    /// </summary>
    public void SetSceneToLoad(string sceneName)
    {
        sceneToLoad = sceneName;
    }
    /// <summary>
    /// This only arms the pre-delay, and Update drives every later stage.
    /// </summary>
    public void StartFade()
    {
        preDelaying = true;
    }
    void FadeIn()
    {
        // Alpha rises by speed per second: with speed 0.01 and a 0.02 s frame, it grows by 0.0002
        // per frame.
        alpha = alpha + Time.deltaTime * speed;
        updatedColor = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, alpha);
        material.color = updatedColor;
    }

    void FadeOut()

    {
        alpha = alpha - Time.deltaTime * speed;
        updatedColor = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, alpha);
        material.color = updatedColor;
    }
    public float GetEstimatedTime()
    {
        return totalTimeExpected;
    }
    void Start()
    {
        // A full fade takes 1 / speed seconds: with the defaults, 1 / 0.01 + 1 + 1 = 102 seconds.
        totalTimeExpected = (1 / speed) + preDelay + postDelay;
        rend = curtain.GetComponent<Renderer>();
        material = rend.material;

        // A fade-in starts transparent and idle, while a fade-out starts opaque and begins its
        // pre-delay at once.
        if (fadeInOrOut == true)
            
        {
            alpha = 0;
            updatedColor = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, alpha);
            material.color = updatedColor;
        }

        if (fadeInOrOut == false)

        {
            alpha = 1;
            updatedColor = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, alpha);
            material.color = updatedColor;
            StartFade();
        }
    }
        // Update is called once per frame
    void Update()
    {

        // The pre-delay and post-delay share one timer, so it is reset to 0 at each hand-off.
        if (preDelaying == true)
        {
            timer = timer +  Time.deltaTime;
            if (timer > preDelay)
            {
                timer = 0;
                fading = true;
                preDelaying = false;
            }
        }

        if (fading == true)
        {

            if (fadeInOrOut == true)
            {
                // The limit is checked before stepping, so the frame that reaches it runs one more
                // step, and alpha may end just past 1 (or below 0 when fading out).
                if (alpha >= 1)
                {
                    fading = false;
                    postDelaying = true;
    
                }
                FadeIn();
            }

            if (fadeInOrOut == false)
            {
                if (alpha <= 0)
                {
                    fading = false;
                    postDelaying = true;

                }
                FadeOut();
            }
        }

        // This runs in the same frame the fade ends, so that frame's time already counts toward
        // postDelay.
        if (postDelaying == true)
        {
            timer = timer + Time.deltaTime;
            if (timer > postDelay)
            {
                timer = 0;
                postDelaying = false;
                Debug.Log("postdelay is over");
                // Only a fade-in loads a scene; a fade-out ends with the curtain transparent.
                if (fadeInOrOut == true)
                {
                    SceneManager.LoadScene(sceneToLoad);
                }
            }
        }

    }


}
