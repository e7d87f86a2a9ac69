using UnityEngine;

public class Cube : MonoBehaviour
{
	// Update is called once per frame
	private void Update ()
	{
		// localEulerAngles returns a copy, so the changed angles must be assigned back.
		Vector3 a = transform.localEulerAngles;
		a.y++;
		a.z++;
		transform.localEulerAngles = a;
	}
}
