/*
 * Drives a 2D paddle with the A and D keys and widens it for a while when it touches a power-up.
 * Each frame the velocity is reset to zero before the key force is added, so the paddle does not
 * keep drifting from earlier frames.
 */
using UnityEngine;

public class Arcade_Player : MonoBehaviour
{
    public float Speed;
    public float aumentoDeTamano = 1f;
    public float duracionDelAumento = 5f; // Tiempo en segundos

    private Rigidbody2D rb2;
    public SoundManager soundManager;

    void Start()
    {
        rb2 = GetComponent<Rigidbody2D>();
        // Gravity is switched off so the body only moves under the key force.
        rb2.gravityScale = 0;
    }

    void Update()
    {
        rb2.velocity = Vector2.zero;

        Vector2 vMove = Vector2.zero;

        if (Input.GetKey(KeyCode.A))
        {
            vMove += Vector2.left;
        }
        if (Input.GetKey(KeyCode.D))
        {
            vMove += Vector2.right;
        }

        rb2.AddForce(vMove * Speed * Time.deltaTime);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.GetComponent<PowerUpScript>())
        {
            StartCoroutine(AumentarTamano());
            Destroy(collision.gameObject);
            soundManager.PlaySound("powerUp");
        }
    }

    private System.Collections.IEnumerator AumentarTamano()
    {
        // The width grows by aumentoDeTamano and the same amount is taken off later, so
        // overlapping power-ups stack, e.g. 1 + 1 before both shrink back.
        transform.localScale = new Vector3(transform.localScale.x + aumentoDeTamano, transform.localScale.y, transform.localScale.z);

        // Espera el tiempo establecido
        yield return new WaitForSeconds(duracionDelAumento);

        // Restablece el tamaño original
        transform.localScale = new Vector3(transform.localScale.x - aumentoDeTamano, transform.localScale.y, transform.localScale.z);
    }
}
