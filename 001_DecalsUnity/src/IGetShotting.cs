/*
 * Receives a shot as start position and direction, SniperState mode changes, and an exit call.
 */
using UnityEngine;

public interface IGetShotting
{
	void Exit();
	void Shot(Vector3 bulletStartPosition, Vector3 bulletShotDirection);
	void ChangeMode(SniperState walkMode);
}
