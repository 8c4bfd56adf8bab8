using UnityEngine;

/// <summary>
/// Spawns one block at a random point inside minCords to maxCords about every 0.5 s, under the
/// given parent.
/// </summary>
public class SpawningBlocks : MonoBehaviour
{
    // Start is called before the first frame update
    private float timeFrequence = 0.5f; // Frecuencia deseada de generación de bloques (en segundos)
    private float timerCount; // Contador de tiempo

    public GameObject spawningBlock;
    public GameObject spawningBlockParent;
    
    [SerializeField]
    private Vector2 minCords = new Vector2(-8, -4);
    [SerializeField]
    private Vector2 maxCords = new Vector2(8, 4);
    void Start()
    {
        timerCount = 0;

    }
    // Update is called once per frame
    void Update()
    {
        // A new position is drawn every frame, but only the one from the frame that fires is used.
        Vector2 spawnPosition = new Vector2(Random.Range(minCords.x, maxCords.x), Random.Range(minCords.y, maxCords.y));

        timerCount += Time.deltaTime;

        // Compara si ha pasado el tiempo deseado
        if (timerCount > timeFrequence)
        {
            Instantiate(spawningBlock, spawnPosition, Quaternion.identity, spawningBlockParent.transform);

            // Restaura el contador de tiempo
            timerCount = 0;
        }
    }

    
}
