/*
 * Holds one player's lifetime totals as plain settable properties. LevelResult loads them outside
 * arcade mode, clamps negative counters to zero, adds one battle's figures and saves them back.
 */
using System;

public class GlobalResult
{
    public int Experience
    {
        get;
        set;
    }

    public int WonBattles
    {
        get;
        set;
    }

    public int AllBattles
    {
        get;
        set;
    }

    public int TargetsDestroed
    {
        get;
        set;
    }

    public int HeadShots
    {
        get;
        set;
    }

    public int AllShots
    {
        get;
        set;
    }

    public TimeSpan GameTime
    {
        get;
        set;
    }

    public int HumanTargetsDestroed
    {
        get;
        set;
    }
}
