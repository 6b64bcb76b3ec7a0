/*
 * Writes settings and score objects as JSON text files under Application.persistentDataPath and
 * reads them back. Files are named filename.dat, optionally inside a path subfolder. LoadData
 * returns the type's default, null for these classes, when the name is null, the file does not
 * exist or JsonUtility rejects the text, logging each case instead of throwing.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class ConfigData 
{
    public bool FullScreen;
    public bool VSync;
    public bool Piedras;
    public bool Enemigos;
    public int Resolucion;
    /// <summary>
    /// Read as a level from 0 to 3 by GameManager and obstaculos to choose rock count and spacing.
    /// </summary>
    public int PiedrasDificultad;
    public int Fps;

    public int ConfiguracionMenu;
    public string UserName;
}
[System.Serializable]
public class GameData 
{
    public int HightScore ;
}
public static class SaveLoadSystemData
{
    public static void SaveData<T>(T Data, string filename, string path = null) 
    {
        if (Data == null || filename == null)
        {
            Debug.LogError("Te a faltado poner la data o el filename");
            return;
        }
        if (path == null)
        {
            // e.g. "GameData" writes persistentDataPath/GameData.dat, replacing any earlier file.
            File.WriteAllText(Application.persistentDataPath + "/" + filename + ".dat", JsonUtility.ToJson(Data));
        }
        else
        {
            // The subfolder is not created here; File.WriteAllText throws if it does not exist.
            File.WriteAllText(Application.persistentDataPath + "/" + path + "/" + filename + ".dat", JsonUtility.ToJson(Data));
        }
    }

    public static T LoadData<T>(string filename, string path = null) 
    {
        if (filename == null)
        {
            Debug.LogError("Te a faltado poner el filename");
            return default(T);
        }
        if (path == null)
        {
            string FileLocation = Application.persistentDataPath + "/" + filename + ".dat";

            if (File.Exists(FileLocation))
            {
                return ReadJson<T>(FileLocation);
            }
            else
            {
                Debug.Log("El archivo no existe tienes que crear el archivo.");
                return default(T);
            }
        }
        else
        {
            string FileLocation = Application.persistentDataPath + "/" + path + "/" + filename + ".dat";

            if (File.Exists(FileLocation))
            {
                return ReadJson<T>(FileLocation);
            }
            else
            {
                Debug.Log("El archivo no existe tienes que crear el archivo.");
                return default(T);
            }
        }
    }

    private static T ReadJson<T>(string FileLocation)
    {
        // Only the ArgumentException from JsonUtility is caught; errors from reading the file
        // still propagate.
        try
        {
            return JsonUtility.FromJson<T>(File.ReadAllText(FileLocation));
        }
        catch (System.ArgumentException)
        {
            Debug.LogError("El archivo no se pudo leer.");
            return default(T);
        }
    }

}
