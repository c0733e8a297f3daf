/*
 * Checks the digit recognizer against the "numbers" library. Each stored stroke is rebuilt as
 * points, enlarged and shifted, then recognized with the protractor flag off and on, and must
 * return its own key as the name. A tap and a closed loop must come back with an empty name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The recognizer behind job 8: Gesture, GestureLibrary and the "numbers" resource.
public class GestureTests
{
	// Each digit drawn again from a few points, y growing downward as GesReg stores it.
	internal static readonly Dictionary<string, int[]> Strokes = new Dictionary<string, int[]>
	{
		{ "v", new[] { 0, 10, 40, 130, 90, 0 } },
		{ "two", new[] { 10, 20, 30, 0, 55, 5, 60, 25, 40, 55, 5, 90, 65, 90 } },
		{ "three", new[] { 5, 10, 30, 0, 55, 10, 50, 35, 25, 45, 55, 55, 60, 80, 35, 95, 5, 85 } },
		{ "five", new[] { 60, 0, 10, 0, 8, 40, 35, 35, 58, 55, 55, 80, 30, 95, 3, 85 } },
		{ "six", new[] { 55, 5, 30, 0, 10, 25, 3, 60, 15, 90, 40, 95, 55, 75, 45, 55, 20, 55, 5, 70 } },
		{ "seven", new[] { 0, 0, 60, 0, 20, 100 } },
		{ "nine", new[] { 55, 20, 35, 0, 10, 8, 5, 30, 25, 45, 50, 35, 55, 20, 55, 60, 52, 100 } },
	};

	/// <summary>
	/// Turns a flat x,y list into points, scaling then shifting each; with scale 2.5, dx 300 and dy
	/// -700 the pair (0, 10) becomes (300, -675), and an odd trailing value is dropped by the
	/// halving.
	/// </summary>
	internal static List<Vector2> Points(int[] xy, float scale, float dx, float dy)
	{
		return Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i] * scale + dx, xy[2 * i + 1] * scale + dy)).ToList();
	}

	[Fact]
	public void EachDigitDrawnAgainAtAnotherSizeAndPlaceComesBackAsItself()
	{
		GestureLibrary library = new GestureLibrary("numbers");
		foreach (KeyValuePair<string, int[]> stroke in Strokes)
			foreach (bool protractor in new[] { false, true })
				Assert.Equal(stroke.Key, new Gesture(Points(stroke.Value, 2.5f, 300, -700), string.Empty).Recognize(library, protractor).Name);
	}

	[Fact]
	public void ATapAndAStrokeThatIsNoDigitMatchNothing()
	{
		GestureLibrary library = new GestureLibrary("numbers");
		// The tap repeats one point three times, and the circle ends where it began.
		int[] tap = { 40, 40, 40, 40, 40, 40 }, circle = { 50, 0, 85, 15, 100, 50, 85, 85, 50, 100, 15, 85, 0, 50, 15, 15, 50, 0 };
		foreach (bool protractor in new[] { false, true })
		{
			Assert.Equal(string.Empty, new Gesture(Points(tap, 1, 0, 0), string.Empty).Recognize(library, protractor).Name);
			Assert.Equal(string.Empty, new Gesture(Points(circle, 1, 0, 0), string.Empty).Recognize(library, protractor).Name);
		}
	}
}
