// Stand-in for UnityEngine.WWW and WWWForm (Unity engine, not available here): no request leaves this machine, so each
// one is done at once with an error and no data, unless the host serves its address; the requested addresses are
// recorded for the host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : IEnumerator, IDisposable
    {
        public static readonly List<string> Requested = new List<string>();

        /// <summary>The addresses the host serves: a request to one is done with no error and an image.</summary>
        public static readonly HashSet<string> Served = new HashSet<string>();

        public WWW(string url, WWWForm form) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Requested.Add(url);
        }

        public string url { get; }
        public bool isDone { get { return true; } }
        public string error { get { return Served.Contains(url) ? null : "Cannot connect to destination host"; } }

        /// <summary>The served image, 64x64; when no image came, Unity's small question-mark texture.</summary>
        public Texture2D texture { get { return Served.Contains(url) ? new Texture2D(64, 64) : new Texture2D(8, 8); } }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            tex.width = texture.width;
            tex.height = texture.height;
        }

        public void Dispose() { }

        // A yield instruction that is done: the coroutine goes straight on.
        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return false; }
        void IEnumerator.Reset() { }
    }

    public class WWWForm
    {
        public void AddField(string fieldName, string value) { }
    }
}
