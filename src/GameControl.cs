/*
 * Saves the player's level and score between sessions as JSON in vrs.dat under the persistent data
 * path. The first instance survives scene loads and becomes the static control; any later copy
 * destroys its object. Load keeps the current values when the file is missing, is not valid JSON
 * or parses to null.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public static GameControl control;

    public float level, score;


    void Awake()
    {
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }

        Load();
    }

    public void Save()
    {
        PlayerData data = new PlayerData();

        data.level = level;
        data.score = score;

        System.IO.File.WriteAllText(Application.persistentDataPath + "/vrs.dat", JsonUtility.ToJson(data));
    }

    public void Load()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/vrs.dat"))
        {
            PlayerData data;
            try
            {
                data = JsonUtility.FromJson<PlayerData>(System.IO.File.ReadAllText(Application.persistentDataPath + "/vrs.dat"));
            }
            catch (System.ArgumentException)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            level = data.level;
            score = data.score;

        }
    }
}

/// <summary>
/// Marked serializable so JsonUtility can write and read its two public fields.
/// </summary>
[System.Serializable]
class PlayerData
{

    public float level, score;

}
