using UnityEngine;

/// <summary>
/// The button that goes on ("MainButton"): on a map selection with a map chosen it loads that map;
/// otherwise it sets the game mode it stands for and opens that mode's selection.
/// </summary>
public class ButtonScript : MonoBehaviour
{
    [SerializeField]
    private SelectGameHelp.SelType _mode = SelectGameHelp.SelType.Realistic;

    public SelectGameHelp.SelType Mode
    {
        get { return _mode; }
    }

    public void Click()
    {
        if (SelectMap.LoadedScene != "")
        {
            SceneHelper.LoadLevel(SelectMap.LoadedScene);
            return;
        }

        GameSettings.IsArcade = Mode == SelectGameHelp.SelType.Arcade;
        GameSettings.IsNetwork = Mode == SelectGameHelp.SelType.Multiplayer;
        // Each mode opens the selection that its battles return to (LevelResult, FirstPersonSniper).
        switch (Mode)
        {
            case SelectGameHelp.SelType.Multiplayer:
                SceneHelper.LoadLevel("Multiplayer");
                break;
            case SelectGameHelp.SelType.Arcade:
            case SelectGameHelp.SelType.Exercises:
                SceneHelper.LoadLevel("SelectBattle");
                break;
            default:
                SceneHelper.LoadLevel("Battle");
                break;
        }
    }
}
