/// <summary>
/// Two directions, Rigth and Left; Rigth is the zero default value.
/// </summary>
public enum DerivationDirection
{
	Rigth,
	Left
}
