/*
 * Checks the editor, spawner, cube and file scenes through GameTest's helpers. Each test opens a
 * scene and drives it with clicks, held keys or files written beforehand. It then asserts on
 * objects found by tag or name and on files under the test's own data folders.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EditorAndSmallSceneTests : GameTest
{
    [Fact]
    public void EditorPlacesTheChosenPrefabOnceSavesAndDeletes()
    {
        Open("EditScene");
        EditSceneScript editor = Object.FindObjectsOfType<EditSceneScript>()[0];
        editor.SelectPrefab(Resources.Load<GameObject>("Prefabs/Block"));
        // The stub camera divides by 100, so this click lands at world point (1.5, 2).
        Host.Click(new Vector3(150, 200, 0));
        Run(1);
        // No prefab is chosen again before this click, and the single brick found below shows that
        // it placed nothing.
        Host.Click(new Vector3(-150, 200, 0));
        Run(1);
        GameObject brick = Assert.Single(GameObject.FindGameObjectsWithTag("Block"));
        Assert.Equal("Block", brick.name);
        Assert.Equal("(1.50, 2.00, 0.00)", brick.transform.position.ToString());

        Object.FindObjectsOfType<LoadLevelXML>()[0].SaveLevel();
        Assert.Contains("prefab=\"Block\" x=\"1.5\" y=\"2\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Lvl4Save.xml")));
        editor.OnDeleteBlocksButtonClick();
        Run(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Block"));
    }

    [Fact]
    public void SpawnerPlacesABlockUnderItsParentAboutEveryHalfSecond()
    {
        Open("SpawnScene");
        // Open has already run one frame, so 30 frames (0.6 s) pass before the first check and 55
        // frames (1.1 s) before the second.
        Run(29);
        GameObject block = Assert.Single(GameObject.FindGameObjectsWithTag("Block"));
        Assert.Same(GameObject.Find("Blocks").transform, block.transform.parent);
        Assert.InRange(block.transform.position.x, -8, 8);
        Assert.InRange(block.transform.position.y, -4, 4);
        Run(25);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Block").Length);
    }

    [Fact]
    public void CubeIsPushedByItsKeysAndComesBackWhenItFalls()
    {
        Open("CubeScene");
        Rigidbody body = GameObject.Find("Cube").GetComponent<Rigidbody>();
        Run(5, KeyCode.W);
        Vector3 velocity = body.velocity;
        Assert.True(velocity.z > 0);
        Run(5, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D);
        // The velocities are compared as two-decimal strings, so the four keys held together must
        // leave the velocity unchanged at that precision.
        Assert.Equal(velocity.ToString(), body.velocity.ToString());
        Run(5, KeyCode.A);
        Assert.True(body.velocity.x < 0);

        body.transform.position = new Vector3(3, -100, 2);
        Run(1);
        // One frame after falling far, the cube must be back at its starting point with zero
        // velocity.
        Assert.Equal("(0.00, 0.50, 0.00)", body.transform.position.ToString());
        Assert.Equal("(0.00, 0.00, 0.00)", body.velocity.ToString());
    }

    [Fact]
    public void FileDemoCopiesAndMovesItsFileReplacingAnEarlierRun()
    {
        string copy = Path.Combine(Application.dataPath, "Copias", "newFilel.txt");
        string moved = Path.Combine(Application.dataPath, "ArchivosMovidos", "newMoveFile.txt");
        Open("FileScene");
        File.WriteAllText(copy, "old");
        File.WriteAllText(moved, "old");
        // The first open made the folders these writes need. The files then hold "old", so the
        // second open must overwrite them.
        Open("FileScene");
        Assert.Equal(new[] { "¡Hola, Mundo!" }, File.ReadAllLines(copy));
        Assert.Equal(new[] { "¡Hola, Mundo!" }, File.ReadAllLines(moved));
        Assert.False(File.Exists(Path.Combine(Application.dataPath, "newFile.txt")));
    }
}
