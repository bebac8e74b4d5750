/*
 * Changes one or two coordinates of a transform's world or local position, or reads one of them,
 * and leaves the other coordinates as they were.
 */
using UnityEngine;

/// <summary>
/// Transform extensions that change or read one coordinate of the position and keep the others.
/// </summary>
public static class ExMethods
{
	public static void SetPositionX(this Transform trans, float x)
	{
		// Transform.position returns a Vector3 copy, so the coordinate is changed on the copy and
		// the whole vector is written back; assigning to trans.position.x directly does not
		// compile.
		Vector3 pos = trans.position;
		pos.x = x;
		trans.position = pos;
	}

	public static void SetPositionY(this Transform trans, float y)
	{
		Vector3 pos = trans.position;
		pos.y = y;
		trans.position = pos;
	}

	public static void SetPositionZ(this Transform trans, float z)
	{
		Vector3 pos = trans.position;
		pos.z = z;
		trans.position = pos;
	}

	public static void SetPositionXY(this Transform trans, float x, float y)
	{
		// Both coordinates go in one write, so the transform is moved once rather than twice.
		Vector3 pos = trans.position;
		pos.x = x;
		pos.y = y;
		trans.position = pos;
	}

	public static float GetPositionZ(this Transform trans)
	{
		return trans.position.z;
	}

	/// <summary>
	/// The world position with z replaced; the transform itself is not moved.
	/// </summary>
	public static Vector3 GetPositionBySetZ(this Transform trans, float z)
	{
		Vector3 pos = trans.position;
		pos.z = z;
		return pos;
	}

	public static void SetLocalPositionX(this Transform trans, float x)
	{
		// Local positions are relative to the parent; with no parent they equal the world
		// position.
		Vector3 pos = trans.localPosition;
		pos.x = x;
		trans.localPosition = pos;
	}

	public static void SetLocalPositionY(this Transform trans, float y)
	{
		Vector3 pos = trans.localPosition;
		pos.y = y;
		trans.localPosition = pos;
	}

	public static void SetLocalPositionZ(this Transform trans, float z)
	{
		Vector3 pos = trans.localPosition;
		pos.z = z;
		trans.localPosition = pos;
	}

	public static void SetLocalPositionXY(this Transform trans, float x, float y)
	{
		Vector3 pos = trans.localPosition;
		pos.x = x;
		pos.y = y;
		trans.localPosition = pos;
	}

	public static float GetLocalPositionX(this Transform trans)
	{
		return trans.localPosition.x;
	}

	public static float GetLocalPositionY(this Transform trans)
	{
		return trans.localPosition.y;
	}
}
