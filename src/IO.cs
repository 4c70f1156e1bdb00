/*
 * Holds settings and best scores in one persistent singleton and stores them as JSON in
 * gameData.dat under Application.persistentDataPath. Awake loads the file, keeps the first
 * instance across scene loads and destroys later ones, and OnApplicationQuit saves. Save and Load
 * copy the public fields to and from the serializable DataFile; a missing or unreadable file makes
 * Clear write defaults and load them back.
 */
using UnityEngine;
using System.IO;

public class IO : MonoBehaviour
{

    public static IO io;

    /// <summary>
    /// The surviving instance; other scripts read and write settings through it and call Save to
    /// persist them.
    /// </summary>
    public static IO data;

    /// <summary>
    /// Mirror of the public fields for JsonUtility; a field added to IO must be copied in both Save
    /// and Load to persist.
    /// </summary>
    [System.Serializable]
    public class DataFile
    {
        public float sensivity;

        public float music_volume;
        public float sound_volume;

        public int bs_arcade;
        public int bs_time;
        public float bs_distance;
    }

    public float sensivity;

    public float music_volume;
    public float sound_volume;

    public int bs_arcade;

    public int bs_time;

    public float bs_distance;

	void Awake () 
    {
        io = this;
        Load();
        
        if (data == null)
        {
            DontDestroyOnLoad(gameObject);
            data = this;
        }
        else if (data != this)
        {
            Destroy(gameObject);
        }
	}

    void OnApplicationQuit()
    {
        Save();
    }

    public void Save()
    {
        DataFile data = new DataFile();

        data.sensivity = this.sensivity;

        data.music_volume = this.music_volume;
        data.sound_volume = this.sound_volume;

        data.bs_arcade = this.bs_arcade;
        data.bs_time = this.bs_time;
        data.bs_distance = this.bs_distance;
        
        File.WriteAllText(Application.persistentDataPath + "/gameData.dat", JsonUtility.ToJson(data));
    }

    public void Load()
    {
        try
        {
            if (File.Exists(Application.persistentDataPath + "/gameData.dat"))
            {
                DataFile data = JsonUtility.FromJson<DataFile>(File.ReadAllText(Application.persistentDataPath + "/gameData.dat"));

                this.sensivity = data.sensivity;

                this.music_volume = data.music_volume;
                this.sound_volume = data.sound_volume;

                this.bs_arcade = data.bs_arcade;
                this.bs_time = data.bs_time;
                this.bs_distance = data.bs_distance;
            }
            else
            {
                Clear();
            }
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);

            Clear();
        }
    }

    /// <summary>
    /// Defaults are sensitivity 3, music 0.3, sound 1 and zero best scores; they reach the fields
    /// only through the Load call at the end.
    /// </summary>
    public void Clear()
    {
        DataFile data = new DataFile();

        data.sensivity = 3.0f;

        data.music_volume = 0.3f;
        data.sound_volume = 1.0f;

        data.bs_arcade = 0;
        data.bs_time = 0;
        data.bs_distance = 0f;
        
        File.WriteAllText(Application.persistentDataPath + "/gameData.dat", JsonUtility.ToJson(data));

        Load();

    }

}
