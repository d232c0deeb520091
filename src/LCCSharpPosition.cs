using UnityEngine;

public class LCCSharpPosition
{
	public static void SetLocalPositionX (Transform transform, float x)
	{
		// Only x changes; y and z are carried over.
		transform.localPosition = new Vector3 (x, transform.localPosition.y, transform.localPosition.z);
	}
}
