using UnityEngine;
using System.IO;
using TMPro;

/// <summary>
/// Plain-text save of the ball count into the persistent data folder's SaveGame folder.
/// </summary>
public class Save_LoadScript : MonoBehaviour
{
    Bounciess_Character charac;
    public TextMeshProUGUI ballCountText;



    private string savePath;
    // Start is called before the first frame update
    void Start()
    {
        charac = GetComponent<Bounciess_Character>();
        
        savePath = Application.persistentDataPath + "/SaveGame";
        // CreateDirectory does nothing when the folder already exists, so this runs safely on
        // every start.
        Directory.CreateDirectory(savePath);
    }

    public void SaveFile()
    {

        string filePath = Path.Combine(savePath, "SaveInfo.data");
        // The file is overwritten with just the number, with no newline, which LoadFile parses
        // back.
        using (StreamWriter sw = new StreamWriter(filePath))
        {
            // Escribir la cantidad de rebotes en el archivo.
            sw.Write(charac.ballCount);
        }
        Debug.Log(charac.ballCount);

        Debug.Log("Archivo creado con éxito en: " + filePath);

    }

    public void LoadFile()
    {
        // Ruta del archivo guardado.
        string filePath = Path.Combine(savePath, "SaveInfo.data");

        // Verificar si el archivo existe antes de cargarlo.
        if (File.Exists(filePath))
        {
            // Leer el archivo y cargar la cantidad de rebotes.
            using (StreamReader sr = new StreamReader(filePath))
            {
                string fileContent = sr.ReadToEnd();
                int loadedBallCount;
                // Empty or non-numeric content leaves the label unchanged and only logs a warning.
                if (int.TryParse(fileContent, out loadedBallCount))
                {
                    // Mostrar la cantidad de rebotes cargada.
                    ballCountText.text = loadedBallCount.ToString();
                }
                else
                {
                    Debug.LogWarning("No se pudo cargar el número de rebotes desde el archivo.");
                }
            }
        }
    }
}
