using UnityEngine;

/// <summary>
/// Выход из под меню в главное меню
/// </summary>
public class Return : MonoBehaviour
{
	/// <summary>
	/// Устанавливает финфо
	/// </summary>
	void Start ()
	{
		// SceneHelper is told that a level has started when this object first runs.
		SceneHelper.LevelStarted();
	}
	
	/// <summary>
	/// Возвращает в главное
	/// </summary>
	void Update () 
    {
        // Pressing Escape loads the Ammunition scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneHelper.LoadLevel("Ammunition");
        }
    }
}
