// Stand-in for UnityEngine.WWW and WWWForm (Unity engine, not available here): no request leaves this machine, so each
// one is done at once with an error and no data; the requested addresses are recorded for the host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : IEnumerator, IDisposable
    {
        public static readonly List<string> Requested = new List<string>();

        public WWW(string url, WWWForm form) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Requested.Add(url);
        }

        public string url { get; }
        public bool isDone { get { return true; } }
        public string error { get { return "Cannot connect to destination host"; } }

        /// <summary>No image came: Unity's small question-mark texture.</summary>
        public Texture2D texture { get { return new Texture2D(8, 8); } }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            tex.width = 8;
            tex.height = 8;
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
