/*
 * Contract for objects that expose a target transform and a position.
 */
using UnityEngine;

public interface IFollowTarget
{
	Transform GetTargetPlatfrom();

	Vector3 GetPosition();
}
