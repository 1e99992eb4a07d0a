/*
 * Spins a platform about y at a random 0.7 to 2 radians per second, in a random direction. The
 * spin is reapplied each physics step.
 */
using UnityEngine;

public class Hex : MonoBehaviour
{
	public float rotation_speed;

	private Vector3 eulerAngleVelocity;

	public Rigidbody rb;

	private void Start()
	{
		rb = GetComponent<Rigidbody>();
		int direction = 1;
		if (Random.Range(0, 2) == 0)
		{
			direction = -1;
		}
		eulerAngleVelocity = new Vector3(0f, Random.Range(0.7f, 2f) * direction, 0f);
	}

	private void FixedUpdate()
	{
		rb.angularVelocity = eulerAngleVelocity;
	}
}
