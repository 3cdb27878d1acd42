/*
 * Reports in a UI text field whether a database file exists in the app's persistent data folder,
 * and can delete it. Escape quits, and GotoApp loads another scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SceneTest : MonoBehaviour
{
    public Text txtField;
    
    private void Start()
    {
        string myDatabaseName = "mainDatabase1.db";
        // The path must match the one built in DeleteFile, or the two would check different files.
        string filepath = string.Format("{0}/{1}", Application.persistentDataPath, myDatabaseName);
        
        if (!File.Exists(filepath)) {
            txtField.text = "File does not exist";
        }
        else {
            txtField.text = filepath;
        }

    }

    private void DeleteFile()
    {
        string myDatabaseName = "mainDatabase1.db";
        string filepath = string.Format("{0}/{1}", Application.persistentDataPath, myDatabaseName);
        
        if (!File.Exists(filepath)) {
            txtField.text = "Tried - File does not exist";
        }
        else {
            txtField.text = "File Exist - Deleting";
            File.Delete(filepath);
            txtField.text = "Deleted";
        }
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Public wrapper so callers outside the class can reach the private DeleteFile.
    /// </summary>
    public void DeleteDatabase()
    {
        DeleteFile();
    }
 
    public void GotoApp()
    {
        // Loading by name only works if "SceneMain" is in the build's scene list.
        UnityEngine.SceneManagement.SceneManager.LoadScene("SceneMain");
    }
}
