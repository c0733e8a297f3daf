/*
 * Mouse callbacks on this object's collider drag objToControl sideways: a press records the grab
 * offset, a drag moves only x, and a release stops tracking.
 */
using UnityEngine;

public class MoveOBJMouse : MonoBehaviour 
{
	public bool canControl; 
	bool moving;
	public GameObject objToControl;  
	   
	Vector3 screenPoint;  
	Vector3 offset;

	void OnMouseDown()  
	{         
		moving = true;
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.localPosition);
		// The offset keeps the grabbed point under the cursor instead of snapping the object's
		// origin to it, and screenPoint.z supplies the depth for the screen-to-world conversion.
		offset = objToControl.transform.localPosition -Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));  	
	}
	
	void OnMouseDrag()  
	{  		
		if(moving)
		{
			Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y , screenPoint.z);  
			Vector3 posVect3 = Camera.main.ScreenToWorldPoint(newPosition) + offset;  
			objToControl.transform.localPosition = new Vector2(posVect3.x, objToControl.transform.localPosition.y) ; 
		}
	}

	void OnMouseUp()  
	{  		
		moving = false; 
	}
}
