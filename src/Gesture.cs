using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A unistroke kept ready for matching as in the $1 recognizer (Wobbrock, Wilson and Li, 2007):
/// resampled to 64 points, scaled evenly and centred, wherever and however large it was drawn.
/// Recognize compares it with each template of a library by $1's mean point distance at the best
/// angle, or, with Protractor (Li, 2010), by the angle between the two strokes as vectors at the
/// closed-form best rotation. The rotation is held to a few degrees either way, so the stroke's
/// orientation counts: a six is not a turned nine.
/// </summary>
public class Gesture {
	const int pointCount = 64;
	const float squareSize = 250f;
	const double maxTurn = Math.PI / 12, turnStep = Math.PI / 90;
	// Scores run from 0 to 1; under its floor a stroke matches nothing.
	const float pathFloor = 0.8f, protractorFloor = 0.75f;

	readonly string name;
	Vector2[] points;

	public Gesture(List<Vector2> points, string name) {
		this.name = name;
		// A tap, or a stroke of fewer than two distinct points, is no gesture.
		if (points.FindIndex(p => p.x != points[0].x || p.y != points[0].y) < 0) {
			return;
		}
		this.points = Centre(Scale(Resample(points)));
	}

	public Result Recognize(GestureLibrary library, bool useProtractor) {
		string bestName = string.Empty;
		float bestScore = 0;
		foreach (Gesture t in library.templates) {
			if (points == null || t.points == null) {
				continue;
			}
			float score = useProtractor ? ProtractorScore(t.points) : PathScore(t.points);
			if (score > bestScore) {
				bestScore = score;
				bestName = t.name;
			}
		}
		if (bestScore < (useProtractor ? protractorFloor : pathFloor)) {
			return new Result(string.Empty, bestScore);
		}
		return new Result(bestName, bestScore);
	}

	static Vector2[] Resample(List<Vector2> stroke) {
		List<Vector2> p = new List<Vector2>(stroke);
		double interval = 0;
		for (int i = 1; i < p.Count; i++) {
			interval += Distance(p[i - 1], p[i]);
		}
		interval /= pointCount - 1;
		List<Vector2> result = new List<Vector2> { p[0] };
		double walked = 0;
		for (int i = 1; i < p.Count && result.Count < pointCount; i++) {
			double d = Distance(p[i - 1], p[i]);
			if (d > 0 && walked + d >= interval) {
				float k = (float)((interval - walked) / d);
				Vector2 q = new Vector2(p[i - 1].x + k * (p[i].x - p[i - 1].x), p[i - 1].y + k * (p[i].y - p[i - 1].y));
				result.Add(q);
				p.Insert(i, q);
				walked = 0;
			} else {
				walked += d;
			}
		}
		while (result.Count < pointCount) {
			result.Add(p[p.Count - 1]);
		}
		return result.ToArray();
	}

	static Vector2[] Scale(Vector2[] p) {
		float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
		foreach (Vector2 v in p) {
			minX = Math.Min(minX, v.x); maxX = Math.Max(maxX, v.x);
			minY = Math.Min(minY, v.y); maxY = Math.Max(maxY, v.y);
		}
		float k = squareSize / Math.Max(maxX - minX, maxY - minY);
		return Array.ConvertAll(p, v => new Vector2(v.x * k, v.y * k));
	}

	static Vector2[] Centre(Vector2[] p) {
		float cx = 0, cy = 0;
		foreach (Vector2 v in p) {
			cx += v.x / p.Length;
			cy += v.y / p.Length;
		}
		return Array.ConvertAll(p, v => new Vector2(v.x - cx, v.y - cy));
	}

	// $1: golden-section search of the angle within the turn limit.
	float PathScore(Vector2[] t) {
		double phi = (Math.Sqrt(5) - 1) / 2, a = -maxTurn, b = maxTurn;
		double x1 = phi * a + (1 - phi) * b, x2 = (1 - phi) * a + phi * b;
		double f1 = PathDistance(t, x1), f2 = PathDistance(t, x2);
		while (b - a > turnStep) {
			if (f1 < f2) {
				b = x2; x2 = x1; f2 = f1;
				x1 = phi * a + (1 - phi) * b; f1 = PathDistance(t, x1);
			} else {
				a = x1; x1 = x2; f1 = f2;
				x2 = (1 - phi) * a + phi * b; f2 = PathDistance(t, x2);
			}
		}
		return (float)(1 - Math.Min(f1, f2) / (0.5 * Math.Sqrt(2) * squareSize));
	}

	double PathDistance(Vector2[] t, double angle) {
		double cos = Math.Cos(angle), sin = Math.Sin(angle), sum = 0;
		for (int i = 0; i < points.Length; i++) {
			Vector2 v = points[i];
			sum += Distance(new Vector2((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos)), t[i]);
		}
		return sum / points.Length;
	}

	// Protractor: the best angle in closed form, held within the turn limit.
	float ProtractorScore(Vector2[] t) {
		double a = 0, b = 0, n1 = 0, n2 = 0;
		for (int i = 0; i < points.Length; i++) {
			a += points[i].x * t[i].x + points[i].y * t[i].y;
			b += points[i].x * t[i].y - points[i].y * t[i].x;
			n1 += points[i].x * points[i].x + points[i].y * points[i].y;
			n2 += t[i].x * t[i].x + t[i].y * t[i].y;
		}
		double angle = Math.Clamp(Math.Atan2(b, a), -maxTurn, maxTurn);
		double similarity = (a * Math.Cos(angle) + b * Math.Sin(angle)) / Math.Sqrt(n1 * n2);
		return (float)(1 - Math.Acos(Math.Clamp(similarity, -1, 1)) / (Math.PI / 2));
	}

	static double Distance(Vector2 p, Vector2 q) {
		return Math.Sqrt((p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y));
	}
}
