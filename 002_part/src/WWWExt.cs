using System;
using System.Collections;
using UnityEngine;

public static class WWWExt
{
    public static IEnumerator WWWContinueWith(this IEnumerator request, Action<WWW> resp)
    {
        while (request.MoveNext())
        {
            yield return request;
        }

        WWW w = request.Current as WWW;
        resp(w);
        yield return w;
    }
}
