/*
 * Checks the level file Lvl4Save.xml in the persistent folder. The tests cover what EditScene
 * writes when the file is absent, and how its bricks come back on the next load with their prefab,
 * position and resistencia value.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelFileTests : GameTest
{
    static string LevelFile => Path.Combine(Application.persistentDataPath, "Lvl4Save.xml");

    [Fact]
    public void FirstStartWritesTheLevelAndTheNextPlacesItsBricksWithTheirResistance()
    {
        Open("EditScene");
        Assert.Equal("<nivel />", File.ReadAllText(LevelFile));

        // A resistencia of 3 is written, so the loop below needs exactly three ball touches before
        // the brick is deactivated.
        File.WriteAllText(LevelFile, "<nivel><ladrillo prefab=\"Block\" x=\"1.5\" y=\"2\" resistencia=\"3\" /></nivel>");
        Open("EditScene");
        GameObject brick = Assert.Single(GameObject.FindGameObjectsWithTag("Block"));
        Assert.Equal("Block", brick.name);
        Assert.Equal("(1.50, 2.00, 0.00)", brick.transform.position.ToString());
        for (int hit = 1; hit <= 3; hit++)
        {
            Assert.True(brick.activeSelf);
            Host.Touch(GameObject.Find("Ball"), brick);
        }
        Assert.False(brick.activeSelf);

        Open("GameScene1");
        Open("GameScene1");
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Block").Length);
        Assert.Equal(5, GameObject.Find("GameManager").GetComponent<GameManager>().numberOfBlocks);
    }

    [Fact]
    public void BrickOfAnUnknownPrefabIsLoggedAndSkipped()
    {
        File.WriteAllText(LevelFile, "<nivel><ladrillo prefab=\"Nada\" x=\"0\" y=\"0\" resistencia=\"1\" />"
            + "<ladrillo prefab=\"Block\" x=\"1\" y=\"1\" resistencia=\"1\" /></nivel>");
        Open("EditScene");
        // The "Error: " prefix comes from the stub's Debug.LogError. The known prefab listed after
        // the unknown one is still placed.
        Assert.Contains("Error: No se encontró el prefab: Nada", Log);
        Assert.Single(GameObject.FindGameObjectsWithTag("Block"));
    }
}
