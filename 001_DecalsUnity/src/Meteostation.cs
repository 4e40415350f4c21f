/// <summary>
/// Holds one flag, IsEnableBallisticCalculator, stored in a protected backing field.
/// </summary>
public class Meteostation : IConcreteMeteo
{
    protected bool _isEnableBallisticCalculator;
    public bool IsEnableBallisticCalculator
    {
        get { return _isEnableBallisticCalculator; }
        set { _isEnableBallisticCalculator = value; }
    }
}
