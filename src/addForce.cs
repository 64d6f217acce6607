/*
 * At spawn, applies a local force and a random local torque up to ±torque on each axis, then
 * destroys the object after tempoMorte seconds if that is positive.
 */
using UnityEngine;

public class addForce : MonoBehaviour
{
  public Vector3 force;
  public Vector3 torque;
  public float tempoMorte;

  void Start ()
  {
    rigidbody.AddRelativeForce (force);
    rigidbody.AddRelativeTorque (Random.Range(-torque.x, torque.x), Random.Range(-torque.y, torque.y), Random.Range(-torque.z, torque.z));
    if(tempoMorte > 0f)
    {
      Destroy (gameObject, tempoMorte);
    }
  }
}
