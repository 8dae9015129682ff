/*
 * Stores a single PlayerData record as binary in player.giftbag under
 * Application.persistentDataPath. SavePlayer overwrites that file, LoadPlayer reads it or writes
 * and returns a default record when it is absent, and DeleteData removes it, reporting the outcome
 * as a string.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class SaveSystem
{
    public static void SavePlayer(PlayerSave player)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        string path = Application.persistentDataPath + "/player.giftbag";
        // FileMode.Create truncates any existing file, so each save replaces the previous one
        // completely.
        FileStream stream = new FileStream(path, FileMode.Create);

        PlayerData data = new PlayerData(player);
        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static PlayerData LoadPlayer()
    {
        string path = Application.persistentDataPath + "/player.giftbag";

        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using FileStream stream = new FileStream(path, FileMode.Open);//closed even when the file can't be read
            // The as cast yields null instead of throwing when the stored object is not a
            // PlayerData, and PlayerSave.LoadPlayer treats that null as a failed load.
            PlayerData data = formatter.Deserialize(stream) as PlayerData;
            stream.Close();
            Debug.Log("Load Successful");
            return data;
        }
        else
        {
            Debug.LogError("Save file not found in " + path);
            BinaryFormatter formatter = new BinaryFormatter();
            path = Application.persistentDataPath + "/player.giftbag";
            FileStream stream = new FileStream(path, FileMode.Create);
            PlayerSave newPlayer = new PlayerSave();
            newPlayer.CreatenewPlayer();
            PlayerData data = new PlayerData(newPlayer);
            formatter.Serialize(stream, data);
            stream.Close();
            Debug.Log("new Save file created");
            return data;
        }
    }

    public static string DeleteData()
    {
        string path = Application.persistentDataPath + "/player.giftbag";

        if (File.Exists(path))
        {
            File.Delete(path);
            return "deleted";
        }
        // Returned when no file existed; PlayerSave.Delete only logs this string and passes it on.
        return "no files to delete";
    }
}
