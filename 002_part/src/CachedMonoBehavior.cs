/*
 * Base component that looks up sibling components on first use and then reuses them. Each getter
 * calls GetComponent while its field is null. Unity's == treats destroyed objects as null, so a
 * destroyed component is looked up again, and when the object has no such component the lookup
 * runs on every access. Setters let callers supply a component directly.
 */
using UnityEngine;

public class CachedMonoBehavior : MonoBehaviour
{
    private RectTransform _cachedTransform;
    private Renderer _cachedRenderer;
    private Light _cachedLigth;
    private Rigidbody _cachedRigidbody;
    private Animation _cachedAnimation;
    private AudioSource _cachedSource;

    // Properties
    public AudioSource CachedAudioSource
    {
        get
        {
            if (_cachedSource == null)
            {
                _cachedSource = GetComponent<AudioSource>();
            }

            return _cachedSource;
        }
        set { _cachedSource = value; }
    }

    public Animation CachedAnimation
    {
        get
        {
            if (_cachedAnimation == null)
            {
                _cachedAnimation = GetComponent<Animation>();
            }

            return _cachedAnimation;
        }
        set { _cachedAnimation = value; }
    }

    public Renderer CachedRenderer
    {
        get
        {
            if (_cachedRenderer == null)
            {
                _cachedRenderer = GetComponent<Renderer>();
            }

            return _cachedRenderer;
        }
        set { _cachedRenderer = value; }
    }

    public Rigidbody CachedRigidbody
    {
        get
        {
            if (_cachedRigidbody == null)
            {
                _cachedRigidbody = GetComponent<Rigidbody>();
            }

            return _cachedRigidbody;
        }
        set { _cachedRigidbody = value; }
    }


    public RectTransform CachedTransform
    {
        get
        {
            if (_cachedTransform == null)
            {
                // Asks for RectTransform, so on an object with a plain Transform this returns null
                // and the lookup repeats on each access. Only subclasses can set it.
                _cachedTransform = transform.GetComponent<RectTransform>();
            }

            return _cachedTransform;
        }
        protected set { _cachedTransform = value; }
    }

    public Light CachedLigth
    {
        get
        {
            if (_cachedLigth == null)
            {
                _cachedLigth = GetComponent<Light>();
            }

            return _cachedLigth;
        }
        set { _cachedLigth = value; }
    }
}
