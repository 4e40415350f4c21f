/*
 * Binocular settings with zoom, range and speed detection all on. Magnification starts at 8, and
 * the constructor fills IncreaseRate with 25 half-unit steps from 8 to 20.
 */
using System.Collections.Generic;
public class x8_Binocularis_Speed : IConcreteBinocularis
{
    public bool IsZoomedScope 
    {
        get => _isZoomedScope;
        set => _isZoomedScope = value;
    } 

    public List<float> IncreaseRate => _increaseRate;

    public float CurrentIncreaseRate 
    {
        get => _currentIncreaseRate;
        set => _currentIncreaseRate = value;
    }
    public bool IsRangeDetector
    {
        get => _isRangeDetector;
        set => _isRangeDetector = value;
    }
    public bool IsSpeedDetector
    {
        get => _isSpeedDetector;
        set => _isSpeedDetector = value;
    }

    /// <summary>
    /// Equals IncreaseRate[0]; setting CurrentIncreaseRate doesn't check the value against the
    /// list.
    /// </summary>
    private float _currentIncreaseRate = 8;
    private bool _isRangeDetector = true;
    private bool _isSpeedDetector = true;
    private readonly List<float> _increaseRate = new List<float>();
    private bool _isZoomedScope = true;

    public x8_Binocularis_Speed()
    {
        InitIncrease();
    }

    /// <summary>
    /// Appends to the list, which starts empty, so after construction index 0 holds 8 and index 24
    /// holds 20. A second call would leave 50 entries, with each value twice.
    /// </summary>
    protected void InitIncrease()
    {
        IncreaseRate.Add(8);
        IncreaseRate.Add(8.5f);
        IncreaseRate.Add(9);
        IncreaseRate.Add(9.5f);
        IncreaseRate.Add(10);
        IncreaseRate.Add(10.5f);
        IncreaseRate.Add(11);
        IncreaseRate.Add(11.5f);
        IncreaseRate.Add(12);
        IncreaseRate.Add(12.5f);
        IncreaseRate.Add(13);
        IncreaseRate.Add(13.5f);
        IncreaseRate.Add(14);
        IncreaseRate.Add(14.5f);
        IncreaseRate.Add(15);
        IncreaseRate.Add(15.5f);
        IncreaseRate.Add(16);
        IncreaseRate.Add(16.5f);
        IncreaseRate.Add(17);
        IncreaseRate.Add(17.5f);
        IncreaseRate.Add(18);
        IncreaseRate.Add(18.5f);
        IncreaseRate.Add(19);
        IncreaseRate.Add(19.5f);
        IncreaseRate.Add(20);
    }
}
