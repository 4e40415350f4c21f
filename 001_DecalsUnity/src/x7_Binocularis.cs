/*
 * Binocular settings with a current magnification of 7. The IncreaseRate list starts empty because
 * nothing in the class adds to it, and all three flags default to false.
 */
using System.Collections.Generic;
public class x7_Binocularis : IConcreteBinocularis
{
    public List<float> IncreaseRate => _increaseRate;
    public float CurrentIncreaseRate 
    { 
        get => _currentIncreaseRate;
        set => _currentIncreaseRate = value;
    }
    public bool IsZoomedScope { get; set; }
    public bool IsRangeDetector { get; set; }
    public bool IsSpeedDetector { get; set; }

    private float _currentIncreaseRate = 7;
    private readonly List<float> _increaseRate = new List<float>();
}
