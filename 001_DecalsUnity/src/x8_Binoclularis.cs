/*
 * Binocular settings starting at magnification 8, with zoom and range detection on and speed
 * detection off. The constructor fills IncreaseRate with nine steps from 8 to 12 in half-unit
 * increments.
 */
using System.Collections.Generic;
public class x8_Binoclularis : IConcreteBinocularis   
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
    public bool IsSpeedDetector { get; set; }

    /// <summary>
    /// Matches the first IncreaseRate entry; the setter doesn't check values against the list.
    /// </summary>
    private float _currentIncreaseRate = 8;
    private bool _isRangeDetector = true;
    private readonly List<float> _increaseRate = new List<float>();
    private bool _isZoomedScope = true;

    public x8_Binoclularis()
    {
        InitIncrease();
    }

    /// <summary>
    /// Appends rather than replaces, so each call adds another nine entries; the constructor calls
    /// it once.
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
    }
}
