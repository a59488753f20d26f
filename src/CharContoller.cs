/*
 * Keeps runtype, one static number that all scripts share and change.
 */
using UnityEngine;

[System.Serializable]
public class CharContoller : MonoBehaviour
{
  public static int runtype;
}
