using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a social profile photo on the Photo image.
/// </summary>
public class VKInfo : MonoBehaviour
{
    [SerializeField]
    public Image Photo;
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetInfo(SocialData data)
    {
        // Nothing loads for a null profile or an empty photo address, leaving the current sprite.
        if(data != null && !string.IsNullOrEmpty(data.Photo))
            StartCoroutine("LoadImage", data.Photo);
    }

    IEnumerator LoadImage(string url)
    {
        VKAdapter.Instance.Write("LoadImage " + url);
        var url2 = "http://photos.example/sample/photo.jpg";
        VKAdapter .Instance.Write("Равны " + (url2 == url).ToString());
        var headers = new Dictionary<string, string>();
        // Cross-origin headers sent with the request for the photo.
        headers.Add("Access-Control-Allow-Origin", "*");
        headers.Add("Origin", "*");

        // Fetched through a proxy that takes the photo address as the url query parameter, escaped
        // so that its own query stays in it.
        var www =  new WWW("http://proxy.example/host/proxy.php?url=" + System.Uri.EscapeDataString(url), null, headers);
        yield return www;
        VKAdapter.Instance.Write("LoadImage " + www.error);
        // A failed download leaves the photo as it was.
        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            yield break;
        }
        // The texture is created at the downloaded size, then filled by LoadImageIntoTexture.
        var texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
        www.LoadImageIntoTexture(texture);

        Rect rec = new Rect(0, 0, texture.width, texture.height);
        // Pivot at the centre, 100 pixels per unit.
        Photo.sprite = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100f);
        www.Dispose();
    }
}
