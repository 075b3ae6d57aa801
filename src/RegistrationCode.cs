/*
 * Checks the sibling InputField's text on every change. An exact, case-sensitive match to a fixed
 * code sets LoadCrack.gameIsUnlocked, activates chrissyMonologue and destroys this game object,
 * which ends further checks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RegistrationCode : MonoBehaviour 
{
    public GameObject player;
    public GameObject chrissyMonologue;
    InputField inputField;

    void Start()
    {
        inputField = gameObject.GetComponent<InputField>();
        inputField.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
    }

    public void ValueChangeCheck()
    {
        Debug.Log("Value changed to " + inputField.text);
        if(inputField.text == "RalphRocks")
        {
            LoadCrack.gameIsUnlocked = true;
            chrissyMonologue.SetActive (true);
            Destroy(this.gameObject);
        }
    }

}
