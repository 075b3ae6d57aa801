/*
 * Reads data.json from StreamingAssets and turns its first RoundData entry into static flags that
 * other scripts poll. Start keeps the first instance as the singleton and destroys later
 * duplicates, so loading and applying happen once while that instance exists. The shown code only
 * ever sets these flags to true.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class LoadCrack : MonoBehaviour 
{
// STATIC VARS SAVED
    static LoadCrack loadCrackSingleton;

    /// <summary>
    /// Static, so values persist across scene loads and are read directly by the other scripts.
    /// </summary>
    public static bool gameIsUnlocked;
    public static bool crackedGeneral;
    public static bool firstPersonModeMotel_active;
    public static bool koblihaEntered;
    public static bool stenbergEntered;

    public GameObject chrissyMono; 

// IMPORT JSON LOAD METHOD BASED OFF OF "GAMEMANAGER"
    RoundData[] allRoundData;
    string jsonFileName = "data.json";

    void LoadGameData() 
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, jsonFileName);

        // A missing file leaves allRoundData null, which ApplyJsonInfo treats as nothing to apply.
        if(File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);
            GameData loadedData = JsonUtility.FromJson<GameData>(dataAsJson);

            allRoundData = loadedData.allRoundData;  
        }

        else 
        {
            Debug.Log("cannot load gamedata");
        }
    }

    
    void Start() 
    {

        //transfer bool variables in a singleton data manager
        if (loadCrackSingleton == null) {
            loadCrackSingleton = this;
            
            LoadGameData();
            ApplyJsonInfo ();
        }

        else {
            Destroy(gameObject);
        }

    }


    public void ApplyJsonInfo()
    {
        if (allRoundData == null || allRoundData.Length == 0)
        {
            return;
        }

        // Each check compares element 0 against a fixed value independently, so one entry can set
        // both the unlock and the crack flags; either match also activates chrissyMono.
        if (allRoundData[0].registration == "115G79")
        {
            gameIsUnlocked = true;
            chrissyMono.SetActive(true); 
        }
        if (allRoundData[0].crack == "2ipp32r00")
        {
            crackedGeneral = true;
            firstPersonModeMotel_active = true;
            chrissyMono.SetActive(true);
        }
        if (allRoundData[0].kobliha == true)
        {
            koblihaEntered = true;
            Debug.Log ("LoadCrack.koblihaEntered = true;");
        }
        if(allRoundData[0].stenberg == true)
        {
            stenbergEntered = true;
            Debug.Log ("LoadCrack.stenbergEntered = true;");
        }

    }

}
