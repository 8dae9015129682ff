/*
 * Saves and loads the sibling GameData's highscore values as JSON in one file under the persistent
 * data path. Start must run before SaveData or LoadData, since it sets both the component
 * reference and the path.
 */
using UnityEngine;
using System.IO;

[RequireComponent(typeof(GameData))]

public class SaveScript : MonoBehaviour {

    GameData gameData;
    string savePath;

	void Start () {
        gameData = GetComponent<GameData>();
        savePath = Application.persistentDataPath + "/gamesave.save";
	}

    public void SaveData()
    {
        // PlayerName is filled from highscoreText, and LoadData reads it back into the same
        // property.
        Save save = new Save()
        {
            SavedHighscore = gameData.highscore,
            PlayerName = gameData.highscoreText,
        };
        string json = JsonUtility.ToJson(save);
        File.WriteAllText(savePath, json);
        Debug.Log("Data Saved");
    }

    public void LoadData()
    {
        // With no save file, LoadData leaves the current values unchanged.
        if (File.Exists(savePath))
        {
            Save save;
            string json = File.ReadAllText(savePath);
            save = JsonUtility.FromJson<Save>(json);
            gameData.highscore = save.SavedHighscore;
            gameData.highscoreText = save.PlayerName;
        }
    }

}
