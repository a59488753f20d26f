/*
 * Spins and slides the object after GoBox. Each frame the Y angle grows by a shrinking step (30,
 * 28, ... 0) and position moves +1 x and +4 z. It stops after 16 frames.
 */
using UnityEngine;

[System.Serializable]
public class BoxControll : MonoBehaviour
{
  public void GoBox ()
	{
		mstate = 1;
		ry = 32;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (mstate > 0) {
		  transform.localRotation = Quaternion.identity;
			ry -= 2;
			rya+=ry;
			Quaternion rot = transform.localRotation;
			rot.eulerAngles = new Vector3(0, rya, 0);
			transform.localRotation = rot;
	      Vector3 pos = transform.localPosition;
	      pos.x+=1;
      pos.z+=4;
      transform.localPosition = pos;
      if (ry <= 0) mstate =-1;
		}
		
	}
  private int ry;
  
  private int rya;
  
  private int mstate;
		
}
