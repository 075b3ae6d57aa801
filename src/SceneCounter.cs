using UnityEngine;

/// <summary>
/// Flags live as statics on LoadCrack, so a visit recorded here survives scene loads; this script
/// only ever sets them to true.
/// </summary>
public class SceneCounter : MonoBehaviour
{
    public bool kobliha;
    public bool stenberg;
    public bool motel;
    // Start is called before the first frame update
    void Start()
    {
        if(kobliha == true){
        LoadCrack.koblihaEntered = true;
        Debug.Log("LoadCrack.kobEntered =" + LoadCrack.koblihaEntered + " Scene Counter");
        }
        if(stenberg == true){
        LoadCrack.stenbergEntered = true;
        Debug.Log("LoadCrack.stenbergEntered" + LoadCrack.stenbergEntered + " Scene Counter");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
