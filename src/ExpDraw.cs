/*
 * Loops a demonstration stroke. The object is tweened through posi with iTween, one segment per
 * moveTime. While drawing is true, Update appends the current position as a line vertex every
 * frame. After the last point it waits one second, clears the line and starts over.
 */
using UnityEngine;
using System.Collections;

public class ExpDraw : MonoBehaviour {
	public Transform[] posi;
	LineRenderer gestureLineRenderer;
	int vertexCount;	
	public float moveTime = 0.8f;
	private bool drawing;
	// Use this for initialization
	void Start () {
		gestureLineRenderer = GetComponent<LineRenderer>();
		StartCoroutine(takeDraw());
	}

	IEnumerator takeDraw() {
		transform.position = posi[0].position;
		gestureLineRenderer.SetVertexCount(0);		
		vertexCount=0;
		drawing = true;
		// Needs at least two positions, since each step moves towards the next one.
		for (int i = 0; i < posi.Length -1; i ++) {
			iTween.MoveTo (gameObject, posi [i + 1].position, moveTime);
			yield return new WaitForSeconds (moveTime);
		}
		drawing = false;
		yield return new WaitForSeconds (1);
		StartCoroutine (takeDraw ());
	}

	// Update is called once per frame
	void Update () {
		if (drawing) {
			// One vertex per frame, so a stroke's vertex count depends on the frame rate.
			gestureLineRenderer.SetVertexCount (++vertexCount);
			gestureLineRenderer.SetPosition(vertexCount -1, transform.position);		
		}
	}
}
