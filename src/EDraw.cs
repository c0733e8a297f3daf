/*
 * Replays a stored gesture as a line that grows over time. loadThePoint reads the points of the
 * gesture named nameOfGes from the "numbers" XML resource. takeTheDraw then adds one vertex every
 * addTime seconds. Each point is treated as a screen position, converted through the main camera,
 * mirrored on x and shifted by offsets taken from the first point. Points must be loaded before
 * the offsets are computed, because the offsets read points[0].
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;


public class EDraw: MonoBehaviour {
	LineRenderer gestureLineRenderer;
	int vertexCount;	
	List<Vector2> points;
	float offsetX,offsetY;
	public float addTime=0.2f;
	public string nameOfGes = "two";
	Vector3 virtualKeyPosition= Vector2.zero;

	// Use this for initialization
	void Start () {
		
		gestureLineRenderer = GetComponent<LineRenderer>();
		points = new List<Vector2> ();
		// nameOfGes must match a gesture with at least one point, because the next lines read
		// points[0].
		loadThePoint ();
		// Here points[0] becomes a Vector3 with z 0, so ScreenToWorldPoint projects it at zero
		// distance from the camera. The offset is the gap between that world point and this
		// object.
		offsetX = WorldCoordinateForGesturePoint(points[0]).x - transform.position.x;
		offsetY = WorldCoordinateForGesturePoint(points[0]).y - transform.position.y;
		
		StartCoroutine(takeTheDraw());
	}

	void loadThePoint(){
		var xmlText = Resources.Load<TextAsset>("numbers").text;
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.LoadXml (xmlText);
			XmlNodeList gestureList = xmlDoc.GetElementsByTagName ("gesture");
			for (int i=0; i<gestureList.Count; i++) {
				string nameGesture = ((XmlElement)gestureList [i]).Attributes.GetNamedItem ("name").Value;
				// Only the first gesture with a matching name is used, because of the break below.
				if(nameGesture.Equals(nameOfGes))	{
					XmlNodeList pointList = gestureList[i].ChildNodes;
					for (int j = 0; j < pointList.Count; j++) {
						Vector2 newPoint = new Vector2();
						newPoint.x = (float) Convert.ToDouble(((XmlElement)pointList [j]).Attributes.GetNamedItem ("x").Value);
						newPoint.y = (float) Convert.ToDouble(((XmlElement)pointList [j]).Attributes.GetNamedItem ("y").Value);
						points.Add(newPoint);
					}
					break;
				}
			}
	}

	IEnumerator takeTheDraw(){
		gestureLineRenderer.SetVertexCount(0);		
		vertexCount=0;
		for(int i=0;i<points.Count;i++)
		{
			virtualKeyPosition=new Vector3(points[i].x,points[i].y,transform.position.z);
			// The vertex count grows by one per step, so the line appears point by point rather
			// than all at once.
			gestureLineRenderer.SetVertexCount(++vertexCount);		
			Vector3 position =WorldCoordinateForGesturePoint(virtualKeyPosition);
			// Example with offsetX 2 and offsetY 1: a point at world (3, 4) is placed at x = -3 -
			// 2 = -5 and y = 4 - 1 = 3. So y is shifted while x is mirrored and shifted.
			position.x = 0 - position.x - offsetX;
			position.y = position.y - offsetY;
			position.z = transform.position.z;
			gestureLineRenderer.SetPosition(vertexCount-1,position);
			yield return new WaitForSeconds(addTime);
		}
	}

	Vector3 WorldCoordinateForGesturePoint(Vector3 gesturePoint)
	{
		return Camera.main.ScreenToWorldPoint(gesturePoint);
	}
}
