/*
 * Controls the ball. Before launch it sits above the player, and Space sends it downward and
 * starts a timer. A paddle hit sends it away from the paddle's centre and resets the combo, and
 * each block hit adds a growing combo bonus to the score and damages the block. Touching the floor
 * costs a life and returns the ball to the paddle; when the last life is lost, the score is saved
 * and the GameOver scene loads.
 */
using UnityEngine;
using TMPro;

public class Bounciess_Character : MonoBehaviour
{
    //text
    [SerializeField] private TextMeshProUGUI scoreTextPro;
    [SerializeField] private TextMeshProUGUI timerTextPro;
    private SceneScript sceneManager;

    //component
    private Rigidbody2D rb2;

    //variable
    public int speed = 5;
    private int life = 3;
    public int ballCount;
    public int block;
    private bool combo;
    private int comboNm;
    private bool start;

    public GameObject player;
    private XML_Save_Load_Script saveload;
    private float timer;

    public SoundManager soundManager;
    void Start()
    {
       //gameObject//
       sceneManager = GetComponent<SceneScript>();

        //component
        rb2 = GetComponent<Rigidbody2D>();
        saveload = GetComponent<XML_Save_Load_Script>();

        //variable
        ballCount = 0;
        comboNm = 1;

        
    }
    void Update()
    {
        if (!start)
        {
            // Until launch the ball is pinned one unit above the player each frame, and the saved
            // score is read again every frame.
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 1, 0);
            saveload.ReadXml();
        }

        if(Input.GetKey(KeyCode.Space) && !start)
        {
            start = true;
            rb2.velocity = Vector2.down * speed;
        }

        if (start)
        {
            timer += Time.deltaTime;
            timerTextPro.text = timer.ToString("F2");
        }
    }

    public void setBoundsCount(int ballHits)
    {
        ballCount = ballHits;
        scoreTextPro.text = ballHits.ToString();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.GetComponent<Arcade_Player>())
        {
            // Direction from the paddle's centre to the ball, normalized, so a hit near the
            // paddle's edge sends the ball out at a steeper angle but at the same speed.
            Vector2 touch = transform.position - collision.transform.position;
            touch.Normalize();

            rb2.velocity = touch * speed;

            combo = false;
            comboNm = 0;

            soundManager.PlaySound("toque");
        }

        if(collision.collider.GetComponent <BlockScript>())
        {
            BlockScript block = collision.collider.GetComponent<BlockScript>();
            combo = true;
            // comboNm drops to 0 on a paddle hit and is raised before each block hit, so block
            // hits after a paddle touch score 1, 2, 3; since Start sets it to 1, the first block
            // hit of the game scores 2.
            if (combo) { comboNm++; }
            setBoundsCount(ballCount + comboNm);
            block.DestroyBlocksLife();

            soundManager.PlaySound("toque");
        }

        if (collision.collider.GetComponent<Bounciness_Floor>())
        {
            soundManager.PlaySound("perder");

            life--;
            start = false;

            if (life == 0)
            {
                saveload.WriteXML();
                sceneManager.ChangeScene("GameOver");
            }
        }
    }

    public int GetBallCount()
    {
        return ballCount;
    }

    public void SetBallCount(int newBallCount)
    {
        ballCount = newBallCount;
    }

    public float GetTimer()
    {
        return timer;
    }

    public void SetTimer(float time)
    {
        timer = time;
    }
}
