// Stand-in for the VK social network's page that hosts the game and its script bridge (the VK JavaScript API and the
// game's jslib): it answers by SendMessage to the named object and callback; the page address and the file the user
// picks are set by the host.
using UnityEngine;

namespace VK
{
    public static class Page
    {
        public static string Url { get; set; }
        public static string PickedFile { get; set; }

        /// <summary>The VK API starts only inside the VK page, that is with a page address.</summary>
        public static void Init(string gameObjectName, string callback, string error)
        {
            Send(gameObjectName, Url != null ? callback : error, "");
        }

        /// <summary>Answers with the user id (viewer_id) of the page address.</summary>
        public static void LoadParams(string gameObjectName, string callback)
        {
            string id = null;
            foreach (var pair in Url.Substring(Url.IndexOf('?') + 1).Split('&'))
                if (pair.StartsWith("viewer_id=")) id = pair.Substring("viewer_id=".Length);
            Send(gameObjectName, callback, id);
        }

        /// <summary>Opens the file dialog; answers with the picked file, nothing when none was picked.</summary>
        public static void CaptureImage(string gameObjectName, string callback)
        {
            if (PickedFile != null) Send(gameObjectName, callback, PickedFile);
        }

        static void Send(string gameObjectName, string method, string value)
        {
            var target = GameObject.Find(gameObjectName);
            if (target == null) Debug.LogError("SendMessage: object " + gameObjectName + " not found!");
            else target.SendMessage(method, value);
        }
    }
}
