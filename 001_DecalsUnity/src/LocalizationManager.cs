/*
 * Picks a language once from the system language and loads text resources for it. The single
 * instance is created on first access through Instance. The constructor sets both the language
 * suffix and the matching localization object.
 */
using UnityEngine;

public class LocalizationManager
{
    private static LocalizationManager instance;
    
    //Properties
    public static LocalizationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalizationManager();
            }
            return instance;
        }
    }

    public ILocalization LocalizationCollection { get; private set; }

    public string LanguageCode { get; private set; }

    #region Localization Loading
    /// <summary>
    /// Appends the code to the name, e.g. "Levels" with "Ru" becomes "LevelsRu".
    /// </summary>
    private string LocalizeResourceName(string resourceName)
    {
        return resourceName + LanguageCode;
    }

    public TextAsset LoadResource(string resourceName)
    {
        // The as cast yields null when no TextAsset exists under the localized name.
        return Resources.Load(LocalizeResourceName(resourceName), typeof(TextAsset)) as TextAsset;
    }
    #endregion

    #region Constructor
    private LocalizationManager() 
    {
        // Any system language other than Russian falls back to English.
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            LanguageCode = "Ru";
            LocalizationCollection = new RuLocalization();
        }
        else
        {
            LanguageCode = "En";
            LocalizationCollection = new EngLocalization();
        }
    }
    #endregion
}
