/*
 * Relays 2D trigger contacts upward: enter, stay and exit each send OnItemEnter with the collider,
 * skipping any object whose name matches this one's.
 */
using UnityEngine;

public class AISlingShotRadar : MonoBehaviour 
{
	void OnTriggerEnter2D( Collider2D collision ) 
	{
		if(collision.transform.name != transform.name)
		{
			SendMessageUpwards("OnItemEnter", collision);
		}
	}
	
	void OnTriggerStay2D( Collider2D collision ) 
	{
		if(collision.transform.name != transform.name)
		{
			SendMessageUpwards("OnItemEnter", collision);
		}
	}
	
	void OnTriggerExit2D( Collider2D collision ) 
	{
		if(collision.transform.name != transform.name)
		{
			SendMessageUpwards("OnItemEnter", collision);
		}
	}
}
