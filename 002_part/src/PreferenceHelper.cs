using UnityEngine;

/// <summary>
/// Скрипт работы с файлом предпочтений
/// </summary>
public class PreferenceHelper : MonoBehaviour
{
    protected int native_width = 1280;

	protected int native_height = 720;

	/// <summary>
	/// Матрица в которой хранится актуальная
	/// информация о отображении элементов гуя (UI)
	/// </summary>
	protected Matrix4x4 _matrix;	

	/// <summary>
	/// Combined with the device identifier to form the key for string values, so saved strings are
	/// tied to this device.
	/// </summary>
	protected const string codestring = "SAVE_KEY_PLACEHOLDER";	//Дополнительный ключ для шифрования данных сохранений

    public const string Experience = "experience";

    public const string ExperienceForResearchWeapon = "experienceforresearchweapon";

    public const string CurrentResearchWeapon = "currentresearchweapon";

    /// <summary>
    /// The first letter of this key differs from plain Latin "c", and stored data is looked up
    /// under the string exactly as written, so changing it loses saved values.
    /// </summary>
    public const string CurrentWeapon = "сurrentweapon";
    public const string CurrentBinoculars = "currentbinoculars";
    public const string CurrentMeteostation = "currentmeteostation";

	/// <summary>
	/// Scales UI from a 1280x720 layout by screen width and shifts it down by the leftover height.
	/// On 1920x1200, mult is 1.5 and the offset is 1200 - 1080 = 120.
	/// </summary>
	protected void PrepareMatrix()
	{
		float mult = (float)Screen.width / (float)native_width;

		Vector3 scale = new Vector3(mult, mult, 1f);

		float height = Screen.height - native_height * mult;

		_matrix = Matrix4x4.TRS(new Vector3(0f, height, 0f), 
									Quaternion.identity, 
									scale);			
	}

	public string GetGlobalVariable(string name)
	{
		string key = codestring + SystemInfo.deviceUniqueIdentifier;
        return SecurePlayerPrefs.GetString(name, key);
	}

	/// <summary>
	/// Int values are read and written without the device key used for strings; a missing int reads
	/// as 0.
	/// </summary>
	public int GetGlobalVariableAsInt(string name)
	{
        return SecurePlayerPrefs.GetInt (name, 0);
	}

	public void SaveGlobalVariable(string name, string value)
	{
		string key = codestring + SystemInfo.deviceUniqueIdentifier;
        SecurePlayerPrefs.SetString(name, value, key);
        PlayerPrefs.Save();
	}

	public void SaveGlobalVariableInt(string name, int value)
	{
        SecurePlayerPrefs.SetInt (name, value);
        PlayerPrefs.Save();
	}

    /// <summary>
    /// Points go to the weapon being researched, stored under its enum name plus the suffix, for
    /// example "&lt;weapon&gt;experienceforresearchweapon". With None, including the default 0 when
    /// nothing is stored, they go to global experience.
    /// </summary>
    public void UpdateExperience(int points)
    {
        RiflesEnum researchWeapon = (RiflesEnum)GetGlobalVariableAsInt(CurrentResearchWeapon);

        if (researchWeapon != RiflesEnum.None)
        {
            var exp = GetGlobalVariableAsInt(researchWeapon + ExperienceForResearchWeapon);
            SaveGlobalVariableInt(researchWeapon + ExperienceForResearchWeapon, exp + points);
        }
        else
        {
            var exp = GetGlobalVariableAsInt(Experience);
            SaveGlobalVariableInt(Experience, exp + points);
        }
    }

    public int GetClobalExperience()
    {
        return GetGlobalVariableAsInt(Experience);
    }
}
