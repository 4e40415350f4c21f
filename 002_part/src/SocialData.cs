/*
 * Holds a social profile's id, names and photo, and builds a display name that is clipped to 20
 * characters and cached after its first non-empty result.
 */
using System;

public class SocialData
{
    public string ViewerId { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Photo { get; set; }

    private string _formatNameCache;

    public string FormatName
    {
        get
        {
            if (String.IsNullOrEmpty(_formatNameCache))
            {
                _formatNameCache = FirstName + " " + LastName;
                if (_formatNameCache.Length > 20)
                {
                    // A 25-character full name keeps its first 17 characters plus "...", exactly
                    // 20; later name changes are not seen while the cache holds a value.
                    _formatNameCache = _formatNameCache.Remove(17) + "...";
                }
            }

            return _formatNameCache;
        }
    }
}
