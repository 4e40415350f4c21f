/*
 * Builds message dialogs from prefabs under Resources. The caller supplies the function that makes
 * the copy, and the MessageWND on the copy gets the texts and button callbacks.
 */
using System;
using UnityEngine;

public static class SniperWindwosMessage {
    public static void ShowYesCancel(string header, string content, Action yes, Action cancel, Func<GameObject, GameObject> instanciate) {
        // Without an instantiate function or a loadable prefab, nothing is shown and neither
        // callback can run.
        if (instanciate != null) {
            GameObject messageAssets = Resources.Load("Messages/Message") as GameObject;

            if (messageAssets != null) {
                GameObject viewGo = instanciate(messageAssets);

                MessageWND view = viewGo.GetComponent<MessageWND>();
                view.Capiton.text = header;
                view.Content.text = content;
                // Only this two-button dialog sets button captions, taken from the localization
                // collection. The OK-only dialog keeps the prefab's own caption.
                view.OkButton.text = LocalizationManager.Instance.LocalizationCollection.String4;
                view.CancelButton.text = LocalizationManager.Instance.LocalizationCollection.String5;
                view.ActionCancel = cancel;
                view.ActionOk = yes;
            }
        }
    }
    public static void ShowОк(string header, string content, Action ok, Func<GameObject, GameObject> instanciate) {
        if (instanciate != null) {
            GameObject messageAssets = Resources.Load("Messages/MessageOk") as GameObject;

            if (messageAssets != null) {
                GameObject viewGo = instanciate(messageAssets);

                MessageWND view = viewGo.GetComponent<MessageWND>();
                view.Capiton.text = header;
                view.Content.text = content;
                view.ActionOk = ok;
            }
        }
    }
}
