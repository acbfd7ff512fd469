using UnityEngine;

public class FireCtrl : MonoBehaviour
{

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		// Resets world rotation each frame to one degree about Y, overriding any parent or other
		// rotation.
		transform.eulerAngles = Vector3.up;
       
	}
}
