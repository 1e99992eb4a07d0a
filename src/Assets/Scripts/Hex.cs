using System;
using UnityEngine;

public class Hex : MonoBehaviour
{
	public float rotation_speed;

	private Vector3 eulerAngleVelocity;

	public Rigidbody rb;

	private void Start()
	{
		this.rb = base.GetComponent<Rigidbody>();
		int num = UnityEngine.Random.Range(0, 2);
		int num2 = 1;
		if (num == 0)
		{
			num2 = -1;
		}
		this.eulerAngleVelocity = new Vector3(0f, UnityEngine.Random.Range(0.7f, 2f) * (float)num2, 0f);
	}

	private void FixedUpdate()
	{
		this.rb.angularVelocity = this.eulerAngleVelocity;
	}
}
