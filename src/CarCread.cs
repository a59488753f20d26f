/*
 * Destroys the grandparent object when any collider enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class CarCread : MonoBehaviour
{
  public void OnTriggerEnter (Collider other)
	{
		Destroy(transform.parent.parent.gameObject);
		return;
	}

}
