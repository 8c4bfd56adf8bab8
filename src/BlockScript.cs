/*
 * A breakable block that loses one point of life per hit. When its life runs out it plays a sound
 * and particles, hides itself, tells the GameManager, and may drop a prefab.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour
{
    public GameManager gameManager;
    public SoundManager soundManager;

    public int lifeBlock;

    public GameObject esferaPrefab; // El prefab de la esfera que quieres generar

    private SpriteRenderer spriteRenderer;

    public ParticleManager particleManager;

    public float probabilidadDeGeneracion = 0.5f;

    public float valorAlfaNormal = 1f;
    public float valorAlfaGolpe = -1f;

    private void Start()
    {
        // The managers are found by object name at start, so objects named GameManager and
        // SoundManager must exist in the scene; the particle component is also read from the
        // SoundManager object.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        particleManager = GameObject.Find("SoundManager").GetComponent<ParticleManager>();

        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void DestroyBlocksLife()
    {
        lifeBlock--;

        // Only the hit that brings life to exactly zero ends the block.
        if (lifeBlock == 0)
        {
            soundManager.PlaySound("destruir");
            particleManager.Explode();
            gameObject.SetActive(false);

            gameManager.BlockDestroyed();

            // Generar la esfera con una probabilidad
            if (Random.value < probabilidadDeGeneracion)
            {
                // Random.value lies between 0 and 1, so with 0.5 about half of the destroyed
                // blocks drop the prefab.
                Instantiate(esferaPrefab, transform.position, Quaternion.identity);
            }
        }
    }
    public void SetResistance(int resistencia)
    {
        lifeBlock = resistencia;
    }

    public int GetResistance()
    {
        return lifeBlock;
    }
}
