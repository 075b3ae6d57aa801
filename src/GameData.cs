/// <summary>
/// Serializable JSON root; JsonUtility fills allRoundData from the file.
/// </summary>
[System.Serializable]
public class GameData 
{
    public RoundData[] allRoundData;
}
