// The host's part: what each scene file would hold, built as objects and wired as the scene wires them.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// Register writes assets and builders by key, so calling it again, as each test does, overwrites
/// the earlier entries.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the assets and a builder for each scene.</summary>
    public static void Register()
    {
        // NameToLayer searches this array, so the Blocks name must be set before the block is
        // made. Otherwise its layer would be -1.
        LayerMask.names[0] = "Default";
        LayerMask.names[8] = "Blocks";

        // The power-up is built before the block, because the block's esferaPrefab field refers to
        // it.
        GameObject powerUp = new GameObject("PowerUp");
        powerUp.AddComponent<PowerUpScript>();
        powerUp.AddComponent<Rigidbody2D>();
        powerUp.AddComponent<Collider2D>();
        // Host.Asset removes a GameObject from the scene, so this template is never started or
        // updated; only its copies are.
        Host.Asset("Prefabs/PowerUp", powerUp);

        GameObject block = new GameObject("Block") { tag = "Block", layer = LayerMask.NameToLayer("Blocks") };
        BlockScript blockScript = block.AddComponent<BlockScript>();
        blockScript.lifeBlock = 1;
        blockScript.esferaPrefab = powerUp;
        // At 1, the tests see a power-up after every destroying hit. The test for a drop-free hit
        // sets this to 0 on one brick.
        blockScript.probabilidadDeGeneracion = 1;
        block.AddComponent<SpriteRenderer>();
        block.AddComponent<Collider2D>();
        Host.Asset("Prefabs/Block", block);

        // Each clip is named after the last part of its path, and that name is what the stub
        // AudioSource prints, as in "Sound: toque".
        foreach (string clip in new[] { "toque", "destruir", "perder", "powerUp" })
        {
            Host.Asset("Sounds/" + clip, new AudioClip());
        }

        foreach (string level in new[] { "GameScene1", "GameScene2", "GameScene3" })
        {
            // The builder runs on every Host.Load, so each load of a level gets new objects copied
            // from the same block asset.
            Host.Scenes[level] = () =>
            {
                Level();
                for (int i = 0; i < 5; i++)
                {
                    // As i runs from 0 to 4, the bricks land at x = -4, -2, 0, 2, 4, all at y = 3.
                    GameObject brick = Object.Instantiate(block, new Vector3(i * 2 - 4, 3, 0), Quaternion.identity);
                    // Instantiate appends "(Clone)" to the name. Setting the name back makes the
                    // bricks read "Block", like the prefab.
                    brick.name = block.name;
                    // Lives alternate 1, 2, 1, 2, 1 across the row.
                    brick.GetComponent<BlockScript>().lifeBlock = 1 + i % 2;
                }
            };
        }
        Host.Scenes["EditScene"] = () =>
        {
            Level();
            new GameObject("Editor").AddComponent<EditSceneScript>();
            // The camera lets Camera.main be found, and the stub maps screen clicks to world
            // points through it.
            new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        };
        Host.Scenes["GameOver"] = () => new GameObject("Buttons").AddComponent<SceneScript>();
        Host.Scenes["SpawnScene"] = () =>
        {
            SpawningBlocks spawner = new GameObject("Spawner").AddComponent<SpawningBlocks>();
            spawner.spawningBlock = block;
            // The test for this scene checks that each spawned block's parent is this object's
            // transform.
            spawner.spawningBlockParent = new GameObject("Blocks");
        };
        Host.Scenes["CubeScene"] = () =>
        {
            GameObject cube = new GameObject("Cube");
            cube.transform.position = new Vector3(0, 0.5f, 0);
            cube.AddComponent<CubeMovementScript>();
            // The stub's 3D body applies no gravity, so the cube keeps its height until something
            // pushes it.
            cube.AddComponent<Rigidbody>();
        };
        Host.Scenes["FileScene"] = () => new GameObject("Files").AddComponent<GestionArchivosGarsaroSelrifen>();
    }

    /// <summary>A level's objects without its blocks, in the order the scripts' Start needs.</summary>
    static void Level()
    {
        // Start is sent in scene order, so the objects made first start first. The loader and its
        // empty brick list come before everything else.
        new GameObject("LevelLoader").AddComponent<LoadLevelXML>().brickInfoList = new List<LoadLevelXML.BrickInfo>();
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        GameObject sounds = new GameObject("SoundManager");
        SoundManager soundManager = sounds.AddComponent<SoundManager>();
        // The particle system sits on its own object, named Explosion, which the tests find by
        // that name.
        sounds.AddComponent<ParticleManager>().explosionParticles = new GameObject("Explosion").AddComponent<ParticleSystem>();

        GameObject paddle = new GameObject("Paddle");
        paddle.transform.position = new Vector3(0, -4, 0);
        Arcade_Player player = paddle.AddComponent<Arcade_Player>();
        // With this value, the level test expects five 0.02 s frames of D to move the paddle one
        // unit.
        player.Speed = 25000;
        player.soundManager = soundManager;
        paddle.AddComponent<Rigidbody2D>();
        paddle.AddComponent<Collider2D>();

        GameObject ball = new GameObject("Ball");
        Bounciess_Character character = ball.AddComponent<Bounciess_Character>();
        character.player = paddle;
        character.soundManager = soundManager;
        Set(character, "scoreTextPro", Label("Score"));
        Set(character, "timerTextPro", Label("Timer"));
        // A gravity scale of zero keeps the stub's 9.81 pull off the ball. The paddle and power-up
        // bodies keep the default scale of 1.
        ball.AddComponent<Rigidbody2D>().gravityScale = 0;
        ball.AddComponent<Collider2D>();
        SceneScript sceneScript = ball.AddComponent<SceneScript>();
        XML_Save_Load_Script saveLoad = ball.AddComponent<XML_Save_Load_Script>();
        Set(saveLoad, "infoText", Label("BestCount"));
        Set(saveLoad, "infoText2", Label("BestTime"));
        Set(ball.AddComponent<Json_Save_Load>(), "infoText", Label("JsonCount"));
        // All four save scripts and the scene script sit on the ball, which is where the host
        // program fetches them.
        ball.AddComponent<Save_LoadScript>().ballCountText = Label("DataCount");
        // GameManager receives the ball's XML save script and scene script through its private
        // fields.
        Set(gameManager, "saveLoad", saveLoad);
        Set(gameManager, "sceneManager", sceneScript);

        GameObject floor = new GameObject("Floor");
        // The floor lies one unit under the paddle's y of -4.
        floor.transform.position = new Vector3(0, -5, 0);
        floor.AddComponent<Bounciness_Floor>();
        floor.AddComponent<Collider2D>();
    }

    static TextMeshProUGUI Label(string name)
    {
        TextMeshProUGUI label = new GameObject(name).AddComponent<TextMeshProUGUI>();
        // Each label starts out showing "0".
        label.text = "0";
        return label;
    }

    /// <summary>Sets a private [SerializeField] field, as the scene file does.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
