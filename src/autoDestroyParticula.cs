using UnityEngine;

/// <summary>
/// Destroys the object 2 seconds after its particle system has no live particles.
/// </summary>
public class autoDestroyParticula : MonoBehaviour
{

	// Update is called once per frame
	void LateUpdate ()
	{
		// This runs every frame once the particles are dead, so Destroy gets scheduled again each
		// frame.
		if (!particleSystem.IsAlive ())
			Object.Destroy (gameObject, 2.0f);
	}
}
