/*
 * Turns one press-drag-release of the mouse into a gesture and forwards any match to the spawner.
 * While the button is held, each frame adds a point to the stroke and a vertex to the on-screen
 * line. On release, the points are checked against the "numbers" gesture library. A matched name
 * is mapped to its index in gName and sent to ZSpawn.aGestureMatch.
 */
using UnityEngine;
using System.Collections.Generic;

public class GesReg : MonoBehaviour {

	private GestureLibrary glib;
	private List<Vector2> points;
	
	public GameObject showGes;
	
	/// <summary>
	/// The index here is the gesture ID sent to the spawner; for example, "five" becomes 3.
	/// </summary>
	private string[] gName = {"v", "two", "three", "five", "six", "seven", "nine"};
	private string libName = "numbers";
	public GameObject ldraw;
	
	private LineRenderer gestureLineRenderer;
	private int vertexCount = 0;
	Vector3 virtualKeyPosition = Vector2.zero;
	
	public ZSpawn theSpawn;
	
	void Awake()
	{
		glib = new GestureLibrary(libName);
		
		points = new List<Vector2>();

		showGes.SetActive(false);
		
		gestureLineRenderer = ldraw.GetComponent<LineRenderer>();
		ldraw.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			// Each new press discards the previous stroke and its drawn line.
			points.Clear();
			gestureLineRenderer.SetVertexCount(0);
			vertexCount = 0;
			ldraw.SetActive(true);
		}
		
		if (Input.GetMouseButton(0))
		{
			
			// The point's y is negated for the recognizer, while the line below uses the unflipped
			// screen position.
			Vector2 p = new Vector2(Input.mousePosition.x, -Input.mousePosition.y);
			points.Add(p);
			virtualKeyPosition = new Vector3( Input.mousePosition.x, 
												Input.mousePosition.y, 
												0.0f);

			
			gestureLineRenderer.SetVertexCount(++vertexCount);
			gestureLineRenderer.SetPosition(vertexCount - 1, WorldCoordinateForGesturePoint(virtualKeyPosition));
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			ldraw.SetActive(false);
			Gesture g = new Gesture(points,string.Empty);
			
			Result result = g.Recognize(glib, true);
			// An empty name means the library produced no match, so nothing is sent.
			if (result.Name.Length > 0)
			{
				int gestureID = getGestureID(result.Name);
				if(gestureID < gName.Length)
				{
					theSpawn.aGestureMatch(gestureID);
				}
			}
		}
		
	}
	
	private int getGestureID(string gesname)
	{
		// 100 is the not-found value; the caller's gestureID < gName.Length check rejects it.
		int gID = 100;
		for(int i = 0; i < gName.Length; i++){
			if(gesname == gName[i]){
				gID = i;
				break;
			}
		}
		return gID;
	}

	Vector3 WorldCoordinateForGesturePoint (Vector3 gesturePoint)
	{
		// Uses this object's own z as the depth for the screen-to-world conversion.
		Vector3 pos = new Vector3( gesturePoint.x, 
									gesturePoint.y, 
									transform.position.z);
		
		// return the worldspace position        
		return Camera.main.ScreenToWorldPoint(pos);   
	}
}
