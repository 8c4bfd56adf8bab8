using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Saves the bricks tagged "Block" in a per-scene XML file, and loads them back.
/// </summary>
public class LoadLevelXML : MonoBehaviour
{
    [System.Serializable]
    public class BrickInfo
    {
        public GameObject prefab;
        public Vector2 position;
        public int resistance;
    }

    public List<BrickInfo> brickInfoList;
    public string saveFilePath;
    private string nameScenaActual;
    private string FileSaveLvl;

    private void Start()
    {
        nameScenaActual = SceneManager.GetActiveScene().name;

        // Any other scene leaves FileSaveLvl null, and Path.Combine then throws.
        switch (nameScenaActual)
        {
            case "GameScene1":
                FileSaveLvl = "Lvl1Save.xml";
                break;
            case "GameScene2":
                FileSaveLvl = "Lvl2Save.xml";
                break;
            case "GameScene3":
                FileSaveLvl = "Lvl3Save.xml";
                break;
            case "EditScene":
                FileSaveLvl = "Lvl4Save.xml";
                break;
        }

        saveFilePath = Path.Combine(Application.persistentDataPath, FileSaveLvl);

        // On the first run the level as built in the scene is written out; on later runs the saved
        // bricks are instantiated from the file in place of those built into the scene.
        if (File.Exists(saveFilePath))
        {
            LoadLevel();
        }
        else
        {
            SaveLevel();
        }

        // Runs after loading, so the list holds the bricks now in the scene: those just loaded, or
        // on a first run those built into the scene.
        FillBrickInfoList();
    }

    public void FillBrickInfoList()
    {
        brickInfoList.Clear();

        GameObject[] bricks = GameObject.FindGameObjectsWithTag("Block");
        foreach (GameObject brick in bricks)
        {
            BrickInfo brickInfo = new BrickInfo();
            // Here prefab holds the scene object, not an asset; only its name is stored when
            // saving.
            brickInfo.prefab = brick;
            brickInfo.position = brick.transform.position;
            brickInfo.resistance = brick.GetComponent<BlockScript>().GetResistance();
            brickInfoList.Add(brickInfo);
        }
    }

    public void SaveLevel()
    {
        FillBrickInfoList();

        XmlDocument xmlDoc = new XmlDocument();
        XmlElement rootElement = xmlDoc.CreateElement("nivel");
        xmlDoc.AppendChild(rootElement);

        foreach (BrickInfo brickInfo in brickInfoList)
        {
            XmlElement brickElement = xmlDoc.CreateElement("ladrillo");
            brickElement.SetAttribute("prefab", brickInfo.prefab.name);
            // ToString and float.Parse follow the current culture, so a file written where the
            // decimal separator is "," reads back wrongly elsewhere.
            brickElement.SetAttribute("x", brickInfo.position.x.ToString());
            brickElement.SetAttribute("y", brickInfo.position.y.ToString());
            brickElement.SetAttribute("resistencia", brickInfo.resistance.ToString());
            rootElement.AppendChild(brickElement);
        }

        xmlDoc.Save(saveFilePath);
        Debug.Log("Nivel guardado en: " + saveFilePath);
    }

    public void LoadLevel()
    {
        brickInfoList.Clear();

        XmlDocument xmlDoc = new XmlDocument();
        // Without a resolver, external entities and DTDs named in the file are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(saveFilePath);

        // Destroy waits for the end of the frame, so the scene's bricks are also deactivated to keep
        // them out of this frame's lists and block count.
        foreach (GameObject brick in GameObject.FindGameObjectsWithTag("Block"))
        {
            brick.SetActive(false);
            Destroy(brick);
        }

        XmlNodeList brickNodes = xmlDoc.SelectNodes("/nivel/ladrillo");
        foreach (XmlNode brickNode in brickNodes)
        {
            // A ladrillo element missing any of these attributes makes the indexer return null and
            // throws.
            string prefabName = brickNode.Attributes["prefab"].Value;
            float x = float.Parse(brickNode.Attributes["x"].Value);
            float y = float.Parse(brickNode.Attributes["y"].Value);
            int resistance = int.Parse(brickNode.Attributes["resistencia"].Value);

            // Prefabs have to live under Resources/Prefabs with exactly the saved name.
            GameObject prefab = Resources.Load<GameObject>("Prefabs/" + prefabName);
            if (prefab != null)
            {
                BrickInfo brickInfo = new BrickInfo();
                brickInfo.prefab = prefab;
                brickInfo.position = new Vector2(x, y);
                brickInfo.resistance = resistance;
                brickInfoList.Add(brickInfo);

                GameObject brickInstance = Instantiate(prefab, brickInfo.position, Quaternion.identity);
                brickInstance.name = prefab.name;
                brickInstance.GetComponent<BlockScript>().SetResistance(resistance);
            }
            else
            {
                Debug.LogError("No se encontró el prefab: " + prefabName);
            }
        }

        Debug.Log("Nivel cargado desde: " + saveFilePath);
    }
}
