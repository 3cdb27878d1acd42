/*
 * Opens the Android share sheet with text taken from Constants.RateAppURL. While enabled, the
 * component listens for the "ShareApp" event, which calls Share directly. ShareAppNow offers a
 * guarded coroutine path instead: it skips the Java calls in the editor and refuses new shares
 * until the app regains focus.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System.Collections;
public class ShareApp : MonoBehaviour
{

    /// <summary>
    /// Mirrors application focus through OnApplicationFocus; ShareTextInAnroid waits on it.
    /// </summary>
    bool isFocus = false;
    /// <summary>
    /// True while a coroutine share is running; ShareAppNow ignores calls during that time.
    /// </summary>
    bool isProcessing = false;

    #region Unity lifecycle
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // The event goes to Share, not to the guarded ShareAppNow path.
        EventManager.StartListening("ShareApp", Share);
    }
    void OnDisable()
    {
        EventManager.StopListening("ShareApp", Share);
    }
    void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }
    #endregion

    public void ShareAppNow(object value)
    {
        Debug.Log("Share App");
        if (!isProcessing)
            StartCoroutine(ShareTextInAnroid());
    }

    public IEnumerator ShareTextInAnroid()
    {
        string shareText = Constants.RateAppURL("shareheading");
        string shareMessage = Constants.RateAppURL("sharemsg");
        isProcessing = true;
        // In the editor no Java objects are built, but the flag is still cleared once focus is
        // true.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), shareText);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // The chooser title is fixed, whatever text is being shared.
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your high score");
            currentActivity.Call("startActivity", jChooser);
        }
        // Resumes once the app has focus again after the chooser, and only then allows another
        // share.
        yield return new WaitUntil(() => isFocus);
        isProcessing = false;
    }

    public void Share(object obj)
    {
        string shareText = Constants.RateAppURL("shareheading");
        string shareMessage = Constants.RateAppURL("sharemsg");
        string shareWebsite = Constants.RateAppURL("website");
        // Builds the same ACTION_SEND intent as ShareTextInAnroid, with no editor check and no
        // isProcessing guard.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), shareText);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your high score");
        currentActivity.Call("startActivity", jChooser);
    }

}
