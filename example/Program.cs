// The host's run: one scripted session through the scenes, printing what the game logs and shows.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

// Directory.CreateDirectory returns a folder that already exists without emptying it, so files
// from an earlier run stay under Game/ and the scenes still see them.
Application.dataPath = Directory.CreateDirectory("Game/Assets").FullName;
Application.persistentDataPath = Directory.CreateDirectory("Game/Persistent").FullName;
Scenes.Register();

Open("GameScene1");
// These references are taken once. They keep pointing at GameScene1's objects even after a later
// load has cleared them from the scene.
GameObject paddle = GameObject.Find("Paddle"), ball = GameObject.Find("Ball");
Console.WriteLine($"Best score shown while the ball waits: {Label("BestCount")} in {Label("BestTime")} s");
// Each frame advances game time by 0.02 s, so 10 frames hold D for 0.2 s. The level tests expect 5
// frames of D to move the paddle one unit.
Hold(10, KeyCode.D);
Console.WriteLine($"D held: paddle at {paddle.transform.position}");
Hold(10, KeyCode.A, KeyCode.D);
Console.WriteLine($"A and D held: paddle at {paddle.transform.position}, ball at {ball.transform.position}");
Hold(1, KeyCode.Space);
Hold(24);
Console.WriteLine($"Space: ball flies at {ball.GetComponent<Rigidbody2D>().velocity}, timer {Label("Timer")}");
// Half a unit right of and above the paddle's centre is a 45° offset. The level test expects this
// touch to give the ball (3.536, 3.536), a speed of 5 split equally between x and y.
ball.transform.position = paddle.transform.position + new Vector3(0.5f, 0.5f, 0);
Host.Touch(ball, paddle);
Console.WriteLine($"Paddle touch: ball flies at {ball.GetComponent<Rigidbody2D>().velocity}");
GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");
// Bricks get 1 + i % 2 lives in scene order, so blocks[0] falls to one touch and blocks[1] falls
// only to its second touch.
foreach (GameObject block in new[] { blocks[0], blocks[1], blocks[1] })
{
    Host.Touch(ball, block);
    Console.WriteLine($"Block hit: score {Label("Score")}, block active: {block.activeSelf}");
}
// One frame starts the dropped power-up clones; GameObject.Find returns the first of them.
Hold(1);
GameObject powerUp = GameObject.Find("PowerUp(Clone)");
Console.WriteLine($"Power-up falling at {powerUp.transform.position}");
Host.Touch(paddle, powerUp);
Console.WriteLine($"Power-up caught: paddle scale {paddle.transform.localScale}");
// 260 frames are 5.2 s of game time.
Hold(260);
Console.WriteLine($"Five seconds later: paddle scale {paddle.transform.localScale}");
Json_Save_Load json = ball.GetComponent<Json_Save_Load>();
json.LoadInfo();
json.SaveInfo();
json.LoadInfo();
Save_LoadScript text = ball.GetComponent<Save_LoadScript>();
text.SaveFile();
text.LoadFile();
Console.WriteLine($"JSON label {Label("JsonCount")}, plain text label {Label("DataCount")}");
// After the third touch the frame's end loads GameOver, so the last line prints the old ball,
// which is no longer in any scene.
for (int life = 0; life < 3; life++)
{
    Host.Touch(ball, GameObject.Find("Floor"));
    Hold(1);
    Console.WriteLine($"Floor touch: ball at {ball.transform.position}");
}

Console.WriteLine($"== {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}");
Object.FindObjectsOfType<SceneScript>()[0].ChangeScene("GameScene1");
// A scene requested through SceneManager.LoadScene is built at the end of one frame and started in
// the next, so two frames are needed.
Hold(2);
Console.WriteLine($"Play again: {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}, best {Label("BestCount")} in {Label("BestTime")} s");

Open("EditScene");
EditSceneScript editor = Object.FindObjectsOfType<EditSceneScript>()[0];
foreach (float x in new[] { 150f, -150f })
{
    editor.SelectPrefab(Resources.Load<GameObject>("Prefabs/Block"));
    // The stub camera divides screen points by 100, so (150, 200) becomes the world point (1.5,
    // 2). The click flag lasts only one frame.
    Host.Click(new Vector3(x, 200, 0));
    Hold(1);
}
Host.Click(new Vector3(0, 0, 0));
Hold(1);
Console.WriteLine("Bricks placed: " + Bricks());
Object.FindObjectsOfType<LoadLevelXML>()[0].SaveLevel();
Open("EditScene");
Console.WriteLine("EditScene loaded again: " + Bricks());
Object.FindObjectsOfType<EditSceneScript>()[0].OnDeleteBlocksButtonClick();
Hold(1);
Console.WriteLine("Delete button: " + Bricks());

Open("SpawnScene");
// Counting the opening frame this is 56 frames, or 1.12 s. The spawn test sees one block after 30
// frames and two after 55.
Hold(55);
Console.WriteLine("Blocks spawned: " + Bricks());

Open("CubeScene");
GameObject cube = GameObject.Find("Cube");
Hold(10, KeyCode.W, KeyCode.D);
Console.WriteLine($"W and D held: cube at {cube.transform.position}");
cube.transform.position = new Vector3(3, -100, 2);
Hold(1);
Console.WriteLine($"Fallen: cube back at {cube.transform.position}");

Open("FileScene");
Console.WriteLine("Copias/newFilel.txt: " + File.ReadAllText(Path.Combine(Application.dataPath, "Copias/newFilel.txt")).Trim());
Console.WriteLine("ArchivosMovidos/newMoveFile.txt: " + File.ReadAllText(Path.Combine(Application.dataPath, "ArchivosMovidos/newMoveFile.txt")).Trim());

Open("GameOver");
Object.FindObjectsOfType<SceneScript>()[0].ExitGame();
Console.WriteLine("Exit button: quit " + Host.Quit);

static void Open(string scene)
{
    Console.WriteLine("== " + scene);
    Host.Load(scene);
    Host.Frame();
}

// Keys are added before the frames and cleared after them, so keys held by one call never carry
// into the next.
static void Hold(int frames, params KeyCode[] keys)
{
    Host.Keys.UnionWith(keys);
    for (int i = 0; i < frames; i++)
    {
        Host.Frame();
    }
    Host.Keys.Clear();
}

// Searches active objects only, so a missing or inactive label object gives a
// NullReferenceException.
static string Label(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

static string Bricks() =>
    string.Join(" ", GameObject.FindGameObjectsWithTag("Block").Select(b => b.name + b.transform.position)) + " .";
