/*
 * Runs a fixed file sequence at start under the project's data path: it writes newFile.txt, copies
 * it into Copias, then moves it into ArchivosMovidos. The order matters, because the copy and the
 * move both need the file written in the first step. After the move the source file is gone until
 * the next start creates it again.
 */
using System;
using System.IO;
using UnityEngine;

public class GestionArchivosGarsaroSelrifen : MonoBehaviour
{
    void Start()
    {
        CreacionDeArchivos();
        CopiarArchivos();
        MoverArchivo();
    }

    void CreacionDeArchivos()
    {
        string filePath = Application.dataPath + "/newFile.txt";

        // FileMode.Create overwrites any earlier file, so each start begins with a single line.
        using (FileStream fs = new FileStream(filePath, FileMode.Create))
        using (StreamWriter sw = new StreamWriter(fs))
        {
            sw.WriteLine("¡Hola, Mundo!");
        }

        Debug.Log("Archivo creado con éxito en: " + filePath);
    }

    void CopiarArchivos()
    {
        string sourceFilePath = Application.dataPath + "/newFile.txt";
        string copyDirectoryPath = Application.dataPath + "/Copias";
        string destinationFilePath = copyDirectoryPath + "/newFilel.txt";

        if (!Directory.Exists(copyDirectoryPath))
        {
            // Si no existe, se crea la carpeta.
            Directory.CreateDirectory(copyDirectoryPath);
            Debug.Log("holi");
        }
        try
        {
            // Passing true lets the copy replace an earlier copy, so repeated starts do not fail
            // here.
            File.Copy(sourceFilePath, destinationFilePath, true);
            Console.WriteLine("Archivo copiado con éxito.");
        }
        catch (IOException ioEx)
        {
            Debug.Log(ioEx.Message);
        }
    }

    void EliminarArchivo(string deleteFile)
    {
        // deleteFile must start with a slash, since it is appended directly to the data path.
        string filePath = Application.dataPath + deleteFile;

        try
        {
            // Verifica si el archivo existe antes de intentar eliminarlo.
            if (File.Exists(filePath))
            {
                // Elimina el archivo.
                File.Delete(filePath);
                Debug.Log("Archivo eliminado con éxito");
            }
            else
            {
                Debug.Log("El archivo no existe.");
            }
        }
        catch (IOException ioEx)
        {
            Debug.Log("Error al eliminar el archivo: " + ioEx.Message);
        }
    }

    void MoverArchivo()
    {
        string sourceFilePath = Application.dataPath + "/newFile.txt";
        string destinationDirectory = Application.dataPath + "/ArchivosMovidos";
        string destinationFilePath = destinationDirectory + "/newMoveFile.txt";

        if (!Directory.Exists(destinationDirectory))
        {
            // Si no existe, se crea la carpeta.
            Directory.CreateDirectory(destinationDirectory);
            Debug.Log("holi2");
        }
        else
        {
            // File.Move fails if the target already exists, so an earlier moved file is removed
            // first; a folder that was just created holds nothing to remove.
            EliminarArchivo("/ArchivosMovidos/newMoveFile.txt");
        }

        try
        {
            // Mueve el archivo.
            File.Move(sourceFilePath, destinationFilePath);
            Debug.Log("Archivo movido con éxito a: " + destinationFilePath);
        }
        catch (IOException ioEx)
        {
            Debug.Log("No se pudo mover el archivo: " + ioEx.Message);
        }
    }
}
