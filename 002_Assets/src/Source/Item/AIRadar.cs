/*
 * Reports each collider staying in its 2D trigger, except same-named ones, upward as OnItemEnter.
 */
using UnityEngine;

public class AIRadar : MonoBehaviour 
{
	void OnTriggerEnter2D( Collider2D collision ) 
	{
		
	}
	
	void OnTriggerStay2D( Collider2D collision ) 
	{
		if(collision.transform.name != transform.name){
			SendMessageUpwards("OnItemEnter", collision);
		}
	}
}
