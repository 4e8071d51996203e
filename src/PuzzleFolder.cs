/// <summary>
/// Describes one category: its Resources folder name and whether it starts unlocked.
/// </summary>
[System.Serializable]
public class PuzzleFolder
{
    public string folderName;
    public bool isFree;
}
