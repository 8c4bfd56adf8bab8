/*
 * Tests check how the game saves and loads the ball count in XML, JSON and plain-text files under
 * persistentDataPath/SaveGame, how sounds play by name, and how the GameOver buttons change scene
 * or quit. Each test opens a scene and drives it with Run and Host.Touch. It then checks the saved
 * file text, UI labels read through Label, or the Log.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class SaveAndServiceTests : GameTest
{
    /// <summary>
    /// Ball is looked up by name on every access, so after Open or a scene change it finds the ball
    /// in the current scene.
    /// </summary>
    GameObject Ball => GameObject.Find("Ball");

    [Fact]
    public void XmlKeepsTheBestScoreAndTheWaitingBallShowsIt()
    {
        Open("GameScene1");
        GameObject.Find("BestCount").GetComponent<TMPro.TextMeshProUGUI>().text = "-";
        Run(1);
        Assert.Equal("-", Label("BestCount"));
        Run(1, KeyCode.Space);
        // Touching the second Block-tagged object comes before reading Score, so the value the
        // save must record is the score after that touch.
        Host.Touch(Ball, GameObject.FindGameObjectsWithTag("Block")[1]);
        string score = Label("Score");
        LoseAllLives();
        string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveGame", "SaveInfo.xml"));
        Assert.Contains($"<Count>{score}</Count>", saved);
        Assert.Contains("<Time>0.02</Time>", saved);

        // Reopening the scene checks that the labels show the loaded best values. The second game
        // touches no block, so the file must stay exactly the same text.
        Open("GameScene1");
        Assert.Equal(score, Label("BestCount"));
        Assert.Equal("0.02", Label("BestTime"));
        LoseAllLives();
        Assert.Equal(saved, File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveGame", "SaveInfo.xml")));
    }

    void LoseAllLives()
    {
        // Three Floor touches, each followed by Run(1), end a game in these tests.
        for (int life = 0; life < 3; life++)
        {
            Host.Touch(Ball, GameObject.Find("Floor"));
            Run(1);
        }
    }

    [Fact]
    public void JsonSavesAScoreAtLeastTheLoadedOneAndShowsIt()
    {
        Open("GameScene1");
        Json_Save_Load json = Ball.GetComponent<Json_Save_Load>();
        json.LoadInfo();
        Assert.Contains("No hay información guardada.", Log);
        Assert.Equal("0", Label("JsonCount"));

        Ball.GetComponent<Bounciess_Character>().SetBallCount(4);
        json.SaveInfo();
        string path = Path.Combine(Application.persistentDataPath, "SaveGame", "SaveInfo.json");
        Assert.Equal("{\"ballCount\":4}", File.ReadAllText(path));
        json.LoadInfo();
        Assert.Equal("4", Label("JsonCount"));
        // Saving 6 and then 5 must leave 6 in the file, so a lower count does not replace a saved
        // higher one.
        Ball.GetComponent<Bounciess_Character>().SetBallCount(6);
        json.SaveInfo();
        Ball.GetComponent<Bounciess_Character>().SetBallCount(5);
        json.SaveInfo();
        Assert.Equal("{\"ballCount\":6}", File.ReadAllText(path));
    }

    [Fact]
    public void PlainTextSavesTheCountAndLoadsItBack()
    {
        Open("GameScene1");
        Ball.GetComponent<Bounciess_Character>().SetBallCount(7);
        Save_LoadScript text = Ball.GetComponent<Save_LoadScript>();
        text.SaveFile();
        Assert.Equal("7", File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveGame", "SaveInfo.data")));
        text.LoadFile();
        Assert.Equal("7", Label("DataCount"));
    }

    [Fact]
    public void PlainTextThatIsNoNumberLeavesTheLabelAndWarns()
    {
        Open("GameScene1");
        // The file holds non-numeric text before loading, so DataCount stays at its starting "0"
        // and a warning is logged.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "SaveGame", "SaveInfo.data"), "siete");
        Ball.GetComponent<Save_LoadScript>().LoadFile();
        Assert.Equal("0", Label("DataCount"));
        Assert.Contains("Warning: No se pudo cargar", Log);
    }

    [Fact]
    public void SoundsPlayByNameAndAnUnknownNameLogsAnError()
    {
        Open("GameScene1");
        SoundManager sounds = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        sounds.PlaySound("perder");
        Assert.Contains("Sound: perder", Log);
        sounds.PlaySound("aplauso");
        // The error text is matched literally, with the sound name joined to the message without
        // spaces.
        Assert.Contains("Error: Busca que no encuentroaplausoanda", Log);
    }

    [Fact]
    public void GameOverButtonsLoadASceneAndQuit()
    {
        Open("GameOver");
        // The scene change is checked only after Run(1).
        Object.FindObjectsOfType<SceneScript>()[0].ChangeScene("GameScene2");
        Run(1);
        Assert.Equal("GameScene2", SceneManager.GetActiveScene().name);
        Assert.NotNull(Ball);
        Object.FindObjectsOfType<SceneScript>()[0].ExitGame();
        Assert.True(Host.Quit);
    }
}
