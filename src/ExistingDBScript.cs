/*
 * On Start, opens the main database, copying the bundled file first if absent.
 */
using UnityEngine;

public class ExistingDBScript : MonoBehaviour
{
    public UnityEngine.UI.Text DebugText;

    void Start()
    {
        DataService ds = new DataService(Constants.DbName());
    }
}
