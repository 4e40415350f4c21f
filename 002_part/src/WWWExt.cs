using System;
using System.Collections;
using UnityEngine;

public static class WWWExt
{
    public static IEnumerator WWWContinueWith(this IEnumerator request, Action<WWW> resp)
    {
        // Each step's yield is waited on here; the callback gets the request itself, or the last
        // request it yielded.
        WWW w = request as WWW;
        while (request.MoveNext())
        {
            w = request.Current as WWW ?? w;
            yield return request.Current;
        }

        resp(w);
        yield return w;
    }
}
