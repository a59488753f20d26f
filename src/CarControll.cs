/*
 * Moves a car along x at one unit per frame. Tag "fwd" turns the child "car" to 180 degrees and
 * moves +x, and "bck" faces 0 and moves −x. Any other tag leaves speed 0, so the car stays put.
 */
using UnityEngine;

[System.Serializable]
public class CarControll : MonoBehaviour
{
  int spd;

	// Use this for initialization
	public void Start ()
	{
		if (transform.tag.Equals("fwd"))
		{
		var ang = 180;
	  Quaternion rot = transform.Find("car").transform.localRotation;
	  rot.eulerAngles = new Vector3(0, ang, 0);
	  transform.Find("car").transform.localRotation = rot;
	  spd = 1;
		}
		else if  (transform.tag.Equals("bck"))
		{
	  var ang = 0;
	  Quaternion rot = transform.Find("car").transform.localRotation;
	  rot.eulerAngles = new Vector3(0, ang, 0);
	  transform.Find("car").transform.localRotation = rot;
	  spd = -1;
		}
		
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
					
     Vector3 pos = transform.localPosition;
     pos.x+=spd;
     transform.localPosition = pos;

	}

}
