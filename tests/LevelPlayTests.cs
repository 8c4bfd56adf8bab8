/*
 * Plays GameScene1 through GameTest's helpers. Keys and frames move the paddle and release the
 * ball, and Host.Touch stands in for contacts with the paddle, blocks, power-ups and floor. Each
 * test then asserts positions, labels, printed sounds and scene changes. Blocks keep the builder's
 * order, with lives 1, 2, 1, 2, 1.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class LevelPlayTests : GameTest
{
    /// <summary>
    /// These are looked up on each use, so they follow whatever objects the current scene holds.
    /// </summary>
    GameObject Paddle => GameObject.Find("Paddle");
    GameObject Ball => GameObject.Find("Ball");
    GameObject[] Blocks => GameObject.FindGameObjectsWithTag("Block");

    [Fact]
    public void PaddleMovesWithAAndDAndStaysWithBothOrNeither()
    {
        Open("GameScene1");
        Transform paddle = Paddle.transform;
        Run(5, KeyCode.D);
        // Five frames of D move the paddle one unit from x = 0, compared to three decimals.
        Assert.Equal(1, paddle.position.x, 3);
        Assert.Equal(-4, paddle.position.y, 3);
        Run(5, KeyCode.A, KeyCode.D);
        // Holding both keys, and then holding no key, must each leave x at 1.
        Run(5);
        Assert.Equal(1, paddle.position.x, 3);
        Run(5, KeyCode.A);
        Assert.Equal(0, paddle.position.x, 3);
    }

    [Fact]
    public void PowerUpFallsAtItsSpeedAndWidensThePaddleForAWhileStacking()
    {
        Open("GameScene1");
        GameObject prefab = Resources.Load<GameObject>("Prefabs/PowerUp");
        GameObject first = Object.Instantiate(prefab, new Vector3(0, 2, 0), Quaternion.identity);
        Run(1);
        float before = first.transform.position.y;
        Run(1);
        float drop = before - first.transform.position.y;
        Run(1);
        // The drops over two consecutive frames must match, which means a steady fall of about 0.1
        // per 0.02 s frame.
        Assert.Equal(drop, before - drop - first.transform.position.y, 4);
        Assert.Equal(0.1, drop, 1);

        Host.Touch(Paddle, first);
        Assert.Equal(2, Paddle.transform.localScale.x);
        Assert.Contains("Sound: powerUp", Log);
        // 125 frames are 2.5 s, and by then the caught power-up must be gone.
        Run(125);
        Assert.Null(GameObject.Find("PowerUp(Clone)"));
        Host.Touch(Paddle, Object.Instantiate(prefab, new Vector3(0, 2, 0), Quaternion.identity));
        Assert.Equal(3, Paddle.transform.localScale.x);
        // The first widening must end within 255 frames (5.1 s) of its catch. The second must last
        // past 130 frames and end within 255.
        Run(130);
        Assert.Equal(2, Paddle.transform.localScale.x);
        Run(125);
        Assert.Equal(1, Paddle.transform.localScale.x);
    }

    [Fact]
    public void BallWaitsOnThePaddleUntilSpaceThenFliesDownAndTimes()
    {
        Open("GameScene1");
        Run(5, KeyCode.D);
        // One frame without keys lets the waiting ball follow the paddle to a point one unit above
        // it.
        Run(1);
        Assert.Equal(Paddle.transform.position.x, Ball.transform.position.x, 3);
        Assert.Equal(Paddle.transform.position.y + 1, Ball.transform.position.y, 3);

        Run(1, KeyCode.Space);
        // The Space frame plus nine more make 10 frames, or 0.2 s, which the timer shows as
        // "0.20".
        Run(9);
        Assert.Equal(-5, Ball.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal("0.20", Label("Timer"));
    }

    [Fact]
    public void PaddleTouchBouncesFromItsCentreAndResetsTheCombo()
    {
        Open("GameScene1");
        Run(1, KeyCode.Space);
        Ball.transform.position = Paddle.transform.position + new Vector3(0.5f, 0.5f, 0);
        Host.Touch(Ball, Paddle);
        Vector2 velocity = Ball.GetComponent<Rigidbody2D>().velocity;
        // 5 / √2 ≈ 3.536, so the 45° offset splits a speed of 5 into equal parts.
        Assert.Equal(3.536, velocity.x, 3);
        Assert.Equal(3.536, velocity.y, 3);
        Assert.Contains("Sound: toque", Log);

        GameObject[] blocks = Blocks;
        // Scores grow with a combo. Block 1 gives 1, block 3 gives 2 more (3), and block 1 again
        // gives 3 more (6). The paddle touch then resets the combo, so block 0 adds only 1, for 7.
        foreach ((GameObject block, string score) in new[] { (blocks[1], "1"), (blocks[3], "3"), (blocks[1], "6") })
        {
            Host.Touch(Ball, block);
            Assert.Equal(score, Label("Score"));
        }
        Host.Touch(Ball, Paddle);
        Host.Touch(Ball, Blocks[0]);
        Assert.Equal("7", Label("Score"));
    }

    [Fact]
    public void LastHitDestroysTheBlockAndDropsAPowerUp()
    {
        Open("GameScene1");
        GameObject block = Blocks[0];
        // Block 0 has one life, so a single touch destroys it.
        Host.Touch(Ball, block);
        Assert.False(block.activeSelf);
        Assert.Contains("Sound: destruir", Log);
        Assert.True(GameObject.Find("Explosion").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(4, GameObject.Find("GameManager").GetComponent<GameManager>().numberOfBlocks);
        Assert.NotNull(GameObject.Find("PowerUp(Clone)"));
    }

    [Fact]
    public void BlockWithLivesLeftStaysAndAnUnluckyLastHitDropsNothing()
    {
        Open("GameScene1");
        GameObject block = Blocks[1];
        // With probabilidadDeGeneracion at 0, the destroying hit must drop no power-up.
        block.GetComponent<BlockScript>().probabilidadDeGeneracion = 0;
        Host.Touch(Ball, block);
        Assert.True(block.activeSelf);
        Assert.DoesNotContain("destruir", Log);
        Assert.Equal(5, GameObject.Find("GameManager").GetComponent<GameManager>().numberOfBlocks);
        Host.Touch(Ball, block);
        Assert.False(block.activeSelf);
        Assert.Null(GameObject.Find("PowerUp(Clone)"));
    }

    [Fact]
    public void FloorTouchesPutTheBallBackAndTheThirdEndsTheGame()
    {
        Open("GameScene1");
        // The two rounds use up lives 3 and 2, and the third floor touch below ends the game.
        for (int life = 3; life > 1; life--)
        {
            Run(1, KeyCode.Space);
            Run(10);
            Host.Touch(Ball, GameObject.Find("Floor"));
            Assert.Contains("Sound: perder", Log);
            Run(1);
            // The body still moves by its velocity after Update has put the ball back.
            Assert.InRange(Ball.transform.position.y, Paddle.transform.position.y + 0.89f, Paddle.transform.position.y + 1);
        }
        Host.Touch(Ball, GameObject.Find("Floor"));
        // The scene changes only at a frame's end, so one frame must pass before the check.
        Run(1);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveGame", "SaveInfo.xml")));
    }

    [Fact]
    public void DestroyingEveryCountedBlockWinsTheLevel()
    {
        Open("GameScene1");
        Assert.Equal(5, GameObject.Find("GameManager").GetComponent<GameManager>().numberOfBlocks);
        foreach (GameObject block in Blocks)
        {
            // Blocks have one or two lives, so each one is touched until it goes inactive.
            while (block.activeSelf)
            {
                Host.Touch(Ball, block);
            }
        }
        Assert.Contains("¡Has ganado!", Log);
        // The scene change after a win also waits for a frame's end.
        Run(1);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveGame", "SaveInfo.xml")));
    }
}
