using UnityEngine;

public partial class Soldier2AnimationScript
{
	private Vector3 _curretRunPoint;

	private Vector3 _movedir;

	/// <summary>
	/// The point a soldier in RunToVectorAlgoritm runs to when IsRunToVector is set.
	/// </summary>
	[SerializeField]
	public Vector3 RunToVector;

	/// <summary>
	/// Level.StopSniper ends the battle: the soldier stops where he is.
	/// </summary>
	private void Pause(bool isPause)
	{
		if (isPause)
		{
			StopAnimation = true;
			IsMove = false;
		}
	}
}
