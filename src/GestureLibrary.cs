using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// The templates of a gesture set: one Gesture per gesture element of the named XML resource,
/// read as EDraw reads it (a name, and child elements with x and y).
/// </summary>
public class GestureLibrary {
	internal List<Gesture> templates = new List<Gesture>();

	public GestureLibrary(string libraryName) {
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (Resources.Load<TextAsset>(libraryName).text);
		foreach (XmlElement gesture in xmlDoc.GetElementsByTagName ("gesture")) {
			List<Vector2> points = new List<Vector2>();
			foreach (XmlNode point in gesture.ChildNodes) {
				if (point is XmlElement p) {
					points.Add(new Vector2(float.Parse(p.GetAttribute("x"), CultureInfo.InvariantCulture),
						float.Parse(p.GetAttribute("y"), CultureInfo.InvariantCulture)));
				}
			}
			templates.Add(new Gesture(points, gesture.GetAttribute("name")));
		}
	}
}
