// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad service is reached, so an ad shows nothing; an
// ad request reports its load on the next frame, and what the game showed or hid is held.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { BottomLeft }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        /// <summary>Held for the host: a loaded banner is on the screen until hidden.</summary>
        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request) { IsShown = true; }
        public void Show() { IsShown = true; }
        public void Hide() { IsShown = false; }
        public void Destroy() { IsShown = false; }
    }

    public class InterstitialAd
    {
        bool m_Loaded;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>Held for the host.</summary>
        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request)
        {
            AdEvents.Later(() =>
            {
                m_Loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return m_Loaded; }
        public void Show() { IsShown = true; }
        public void Destroy() { IsShown = false; }
    }

    // As the SDK's, its events reach the game on the main thread through an object of its own, in the next Update.
    internal class AdEvents : MonoBehaviour
    {
        static AdEvents s_Instance;
        readonly List<Action> m_Pending = new List<Action>();

        internal static void Later(Action action)
        {
            if (s_Instance == null)
            {
                var go = new GameObject("AdEvents");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<AdEvents>();
            }
            s_Instance.m_Pending.Add(action);
        }

        void Update()
        {
            var pending = m_Pending.ToArray();
            m_Pending.Clear();
            foreach (var action in pending) action();
        }
    }
}
