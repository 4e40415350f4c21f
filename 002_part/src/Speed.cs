/// <summary>
/// Click rate of a scope turret dragged by the finger (HorizontalCorrect, VarticalCorrect).
/// </summary>
public enum Speed
{
    Speed1x,
    Speed2x,
    Speed4x
}
