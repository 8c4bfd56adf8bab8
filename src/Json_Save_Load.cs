/*
 * Keeps a single best ball count as JSON in SaveGame/SaveInfo.json under the persistent data path.
 * SaveData is the serialized shape. LoadInfo reads the count into numLoad and the text, and
 * SaveInfo writes the character's count only when it is not lower than numLoad. Start must run
 * first to build the paths.
 */
using System.IO;
using UnityEngine;
using TMPro;

[System.Serializable]
public class SaveData
{
    public int ballCount;
}


public class Json_Save_Load : MonoBehaviour
{
    private Bounciess_Character bouncer;
    [SerializeField] private TextMeshProUGUI infoText;
    private string savePath;
    private string saveDirectory;

    public int numLoad;
    
    private void Start()
    {
        saveDirectory = Application.persistentDataPath + "/SaveGame";
        savePath = Path.Combine(saveDirectory, "SaveInfo.json");
        bouncer = GetComponent<Bounciess_Character>();
        Debug.Log(savePath);
    }

    public void LoadInfo()
    {
        if (File.Exists(savePath))
        {
            string json = File.ReadAllText(savePath);
            // FromJson fills only the fields it finds, so a missing ballCount reads as 0.
            SaveData saveData = JsonUtility.FromJson<SaveData>(json);
            numLoad = saveData.ballCount;
            infoText.text = saveData.ballCount.ToString();
            Debug.Log("Se ha subido un: " + saveData.ballCount.ToString());
        }
        else
        {
            Debug.Log("No hay información guardada.");
        }
    }

    public void SaveInfo()
    {
        // The folder is taken as savePath's parent, which is saveDirectory; CreateDirectory does
        // nothing if the folder already exists.
        if (!File.Exists(saveDirectory))
        {
             Directory.CreateDirectory(Path.GetDirectoryName(savePath));
        }
        SaveData saveData = new SaveData();
        // Only a score that is at least the loaded or last saved value (numLoad) is written. numLoad
        // starts at 0 unless LoadInfo has run, so before that any score overwrites the file.
        if( numLoad <= bouncer.GetBallCount()) 
        { 
            saveData.ballCount = bouncer.GetBallCount();
            string json = JsonUtility.ToJson(saveData);
            File.WriteAllText(savePath, json);
            numLoad = saveData.ballCount;
            Debug.Log("Información guardada.");
        }
        Debug.Log(numLoad.ToString()+ " Hola");
    }
}
