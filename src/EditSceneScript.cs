/*
 * Places a chosen prefab at the next left click in world space, and can remove all objects tagged
 * Block. A selection is used once: after one placement it is cleared, so a new one has to be
 * picked.
 */
using UnityEngine;

public class EditSceneScript : MonoBehaviour
{
    private GameObject selectedPrefab;

    public void SelectPrefab(GameObject prefab)
    {
        selectedPrefab = prefab;
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && selectedPrefab != null)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is set to 0 so the object sits on the 2D plane rather than at the camera's depth.
            mousePosition.z = 0;
            GameObject newPrefab = Instantiate(selectedPrefab, mousePosition, Quaternion.identity);
            newPrefab.name = selectedPrefab.name;
            selectedPrefab = null;
        }
    }
    public void OnDeleteBlocksButtonClick()
    {
        // Encuentra todos los objetos con la etiqueta "Block" utilizando GameObject.FindGameObjectsWithTag
        GameObject[] blockObjects = GameObject.FindGameObjectsWithTag("Block");

        // Destruye cada objeto encontrado
        foreach (GameObject blockObject in blockObjects)
        {
            GameObject.Destroy(blockObject);
        }
    }
}
