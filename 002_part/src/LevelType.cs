/// <summary>
/// The map a selection card stands for. Stored by value in the scenes, so the order is fixed.
/// </summary>
public enum LevelType
{
    LevelOkop1,
    LevelOkop2,
    LevelRock,
    LevelRockFar,
    Tir,
    Training1,
    Ruin1,
    Ruin2,
    Ruin3,
    Ruin4,
    LevelKramatorsk,
    LevelMonino,
    LevelSlaviansk,
    LevelKanion,
    LevelAttack,
    LevelHillDefense,
    LevelForest,
    LevelRiver,
    LevelLake
}
