/// <summary>
/// Serializable JSON entry whose flags and codes LoadCrack.ApplyJsonInfo checks.
/// </summary>
[System.Serializable]
public class RoundData 
{
    public bool stenberg; 
    public bool kobliha;
    public string registration;
    public string crack;
    public int number;
	public string name;
}
