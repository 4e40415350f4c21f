/*
 * Static wrappers hand VK page calls to VK.Page, passing a receiver object name and callback names
 * rather than returning results. The two instance coroutines post fixed WWWForm requests to the VK
 * users.get method and to the OAuth authorize endpoint. Each coroutine waits for its request to
 * finish, then disposes it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;

/// <summary>
/// Calls to the VK social network through the page's script bridge. Only the calls the game makes
/// reach the bridge; the other VK and uploader methods have empty bodies and do nothing.
/// </summary>
public class WWWManager
{

    public static void Message(string s)
    {
        
    }
    public static void VKInit (string GameObjName, string Callback, string Error)
    {
        VK.Page.Init(GameObjName, Callback, Error);
    }

    public static void VKLoad(string url, string gameObjName, string callback)
    {
        
    }


    public static void VKGetParams(string gameObjName, string callback)
    {
        
    }

    public static void VKLoadParams(string gameObjName, string callback)
    {
        VK.Page.LoadParams(gameObjName, callback);
    }

    public static void VKGetProfile(string gameObjName, string callback, int viewer_id)
    {
        
    }

    public static void ImageUploaderInit(string gameObjName, string callback)
    {
       
    }
    public static void ImageUploaderCaptureClick(string gameObjName, string callback)
    {
        VK.Page.CaptureImage(gameObjName, callback);
    }

    public static void VKStorageSet(string gameObjName, string callback, int viewer_id, string key, string value)
    {
        
    }

    public static void VKStorageGet(string gameObjName, string callback, int viewer_id, string key)
    {
       
    }

    public static void VKWalPost(string gameObjName, string callback, int viewer_id, string message)
    {
        
    }

    /// <summary>
    /// WWWManager is not a MonoBehaviour, so this coroutine runs only when some MonoBehaviour
    /// passes it to StartCoroutine or a caller drives MoveNext. The using block disposes the
    /// request once waiting ends.
    /// </summary>
    public IEnumerator Start()
    {
        
        WWWForm form = new WWWForm();
        form.AddField("user_id", "100000001");
        form.AddField("fields", "city, online, photo");
        // v selects the VK API version: this call asks for 5.8, while OAuth asks for 5.62.
        form.AddField("v", "5.8");
        using (WWW w = new WWW("https://api.vk.com/method/users.get", form))
        {
            // Yielding a WWW already suspends the coroutine until the request is done, so the loop
            // normally resumes once; the isDone check decides when it exits.
            while (!w.isDone) { yield return w; }
        }
    }

    public IEnumerator OAuth()
    {
        WWWForm form = new WWWForm();
        form.AddField("client_id", "YOUR_VK_APP_ID");
        form.AddField("redirect_uri", "https://oauth-redirect.example/callback");
        form.AddField("popup", "YOUR_VK_APP_ID");
        form.AddField("response_type", "code");
        form.AddField("v", "5.62");

        using (WWW w = new WWW("https://oauth.vk.com/authorize", form))
        {
            yield return w;
        }
    }
}
