/*
 * Stores the best ball count and its time in SaveGame/SaveInfo.xml, as a Score element with Count
 * and Time children. ReadXml loads that file, shows both values and keeps the count in numSaved.
 * WriteXML overwrites the file only when the current count is at least numSaved, so a lower score
 * leaves the saved best in place.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using TMPro;

public class XML_Save_Load_Script : MonoBehaviour
{
    private string savePath;
    private string saveGamePath;

    private Bounciess_Character character;

    [SerializeField] private TextMeshProUGUI infoText;
    [SerializeField] private TextMeshProUGUI infoText2;
    private int numSaved;
    void Start()
    {
        savePath = Application.persistentDataPath + "/SaveGame";
        saveGamePath = savePath + "/SaveInfo.xml";

        character = GetComponent<Bounciess_Character>();
    }

    public void WriteXML()
    {
        XmlDocument doc = new XmlDocument();

        //score
        XmlElement score = doc.CreateElement("Score");
        doc.AppendChild(score);
        //count
        XmlElement count = doc.CreateElement("Count");
        XmlElement timer = doc.CreateElement("Time");
        // numSaved stays 0 until ReadXml has found a file, so without a saved file any score is
        // written.
        if (numSaved <= character.GetBallCount())
        {
            count.InnerText = character.GetBallCount().ToString();
            timer.InnerText = character.GetTimer().ToString();


            score.AppendChild(count);
            score.AppendChild(timer);

            
            Debug.Log(saveGamePath);
            Directory.CreateDirectory(savePath);
            doc.Save(saveGamePath);
        }
    }

    public void ReadXml()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        // With no file the document stays empty, the loops below find nothing, and the texts stay
        // unchanged.
        if (File.Exists(saveGamePath))
        {
            doc.Load(saveGamePath);
        }
        foreach (XmlNode scoreNode in doc.ChildNodes)
        {
            foreach (XmlNode child in scoreNode.ChildNodes)
            {
                if(child.Name == "Count")
                {
                    numSaved = int.Parse(child.InnerText);
                    infoText.text = numSaved.ToString();
                }

                if(child.Name == "Time")
                {
                    infoText2.text = float.Parse(child.InnerText).ToString("F2");
                }
                
            }
        }
    }
}
