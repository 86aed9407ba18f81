/*
 * Captures a rigidbody's linear and angular velocity when constructed; as Vector3 values they do
 * not follow later changes.
 */
using UnityEngine;

public class RigidbodyVelocity{
	public 	Vector3	velocity;	//	velocity.
	public 	Vector3	angularVeloccity;	//	velocity.
	
	public RigidbodyVelocity( Rigidbody rigidbody )
	{
		velocity 		= rigidbody.velocity;
		angularVeloccity = rigidbody.angularVelocity;
	}
}
