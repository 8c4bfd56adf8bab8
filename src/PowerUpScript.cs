using UnityEngine;

/// <summary>
/// Power-up that falls at a fixed speed; setting the velocity every frame overrides gravity and any
/// hits.
/// </summary>
public class PowerUpScript : MonoBehaviour
{
    public int speed = 5;
    private Rigidbody2D rb2;
    // Start is called before the first frame update
    void Start()
    {
        rb2 = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        rb2.velocity = Vector2.down * speed;
    }
}
