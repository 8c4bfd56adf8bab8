using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the blocks when the scene starts and ends the level once all of them have been reported
/// destroyed.
/// </summary>
public class GameManager : MonoBehaviour
{
    [SerializeField]
    private XML_Save_Load_Script saveLoad;
    [SerializeField]
    private SceneScript sceneManager;

    public static int activeBlocks;
    public int numberOfBlocks;

    private void Start()
    {
        // Crear una lista para almacenar los GameObjects que pertenecen a la capa "Blocks".
        List<GameObject> gameObjectsInBlocksLayer = new List<GameObject>();

        // Buscar todos los GameObjects en la escena.
        GameObject[] allGameObjects = GameObject.FindObjectsOfType<GameObject>();

        // Recorrer todos y verificar si el GameObject pertenece a la capa "Blocks".
        foreach (GameObject gameObject in allGameObjects)
        {
            // The count covers every object on the "Blocks" layer, not only those tagged "Block".
            // A child object on that layer needs its own destruction report, or the level never
            // ends.
            if (gameObject.layer == LayerMask.NameToLayer("Blocks"))
            {
                // Si el GameObject pertenece a la capa "Blocks", agregarlo a la lista.
                gameObjectsInBlocksLayer.Add(gameObject);
            }
        }

        // Obtener el número de GameObjects en la capa "Blocks".
        numberOfBlocks = gameObjectsInBlocksLayer.Count;

        // Imprimir el número de GameObjects en la consola de Unity.
        Debug.Log("Número de GameObjects en la capa 'Blocks': " + numberOfBlocks);
    }

    public void BlockDestroyed()
    {
        numberOfBlocks--;

        // Checking <= 0 instead of == 0 still ends the level if more reports arrive than blocks
        // were counted.
        if (numberOfBlocks <= 0)
        {
            Debug.Log("¡Has ganado!");
            saveLoad.WriteXML();
            sceneManager.ChangeScene("GameOver");
        }
    }

}
