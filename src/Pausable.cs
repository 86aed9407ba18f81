/*
 * Freezes a subtree while pausing is true. Pausing disables every enabled script below except this
 * one and zeroes each 3D and 2D rigidbody's velocity, recording what it changed. Resuming
 * re-enables only those scripts, restores the recorded velocities, then empties the lists. Setting
 * the same value again does nothing, so pauses do not nest.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pauses everything under this object: its scripts are disabled and its rigidbodies stilled, then
/// given back as they were.
/// </summary>
public class Pausable : MonoBehaviour {

	bool _pausing;
	List<MonoBehaviour> pausedBehaviours = new List<MonoBehaviour>();
	List<Rigidbody> pausedBodies = new List<Rigidbody>();
	List<RigidbodyVelocity> velocities = new List<RigidbodyVelocity>();
	List<Rigidbody2D> pausedBodies2D = new List<Rigidbody2D>();
	List<Vector2> velocities2D = new List<Vector2>();

	public bool pausing {
		get { return _pausing; }
		set {
			if (_pausing == value) return;
			_pausing = value;
			if (value) Pause(); else Resume();
		}
	}

	void Pause()
	{
		foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
		{
			// Scripts that were already disabled are not recorded, so Resume leaves them off.
			if (behaviour == this || !behaviour.enabled) continue;
			behaviour.enabled = false;
			pausedBehaviours.Add(behaviour);
		}
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>())
		{
			pausedBodies.Add(body);
			velocities.Add(new RigidbodyVelocity(body));
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}
		foreach (Rigidbody2D body in GetComponentsInChildren<Rigidbody2D>())
		{
			pausedBodies2D.Add(body);
			velocities2D.Add(body.velocity);
			body.velocity = Vector2.zero;
		}
	}

	void Resume()
	{
		foreach (MonoBehaviour behaviour in pausedBehaviours)
		{
			// Objects destroyed while paused test false and are skipped. Index i still matches in
			// the parallel lists until they are cleared.
			if (behaviour) behaviour.enabled = true;
		}
		for (int i = 0; i < pausedBodies.Count; i++)
		{
			if (!pausedBodies[i]) continue;
			pausedBodies[i].velocity = velocities[i].velocity;
			pausedBodies[i].angularVelocity = velocities[i].angularVeloccity;
		}
		for (int i = 0; i < pausedBodies2D.Count; i++)
		{
			if (pausedBodies2D[i]) pausedBodies2D[i].velocity = velocities2D[i];
		}
		pausedBehaviours.Clear();
		pausedBodies.Clear();
		velocities.Clear();
		pausedBodies2D.Clear();
		velocities2D.Clear();
	}
}
