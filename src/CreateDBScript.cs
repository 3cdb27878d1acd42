/*
 * On Start, opens tempDatabase.db in persistent storage and creates every game table in it.
 */
using UnityEngine;

public class CreateDBScript : MonoBehaviour
{
    public UnityEngine.UI.Text DebugText;

    void Start()
    {
        StartSync();
    }

    // Start Operations in Synchronously
    private void StartSync()
    {
        DataService ds = new DataService("tempDatabase.db");
        ds.CreateDB();
    }
}
