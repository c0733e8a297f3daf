/*
 * Exercises helpers that no scene flow reaches: array shuffling, word wrapping, file access, a
 * button scale pulse and a drag handle. Components are built through Scene, time advances one
 * Engine.Step per frame, and Engine.Press feeds a touch before the step that should see it. The
 * assembly runs these tests one at a time, because they all drive the static Engine.
 */
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs 14 to 18: the helpers that no scene calls.
public class HelperTests
{
	/// <summary>
	/// made keeps default(T) unless the builder has run by the time Engine.Begin returns.
	/// </summary>
	static T Scene<T>(System.Func<T> build)
	{
		T made = default(T);
		Engine.Begin(null, ("Test", () => { made = build(); }));
		return made;
	}

	static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

	[Fact]
	public void RandomizeArrayShufflesIntsStringsAndArrayLists()
	{
		randomizeArray r = Scene(() => new GameObject("R").AddComponent<randomizeArray>());
		// The fixed seed makes the shuffles repeat, so the NotEqual checks below give the same
		// result on every run.
		UnityEngine.Random.InitState(1);
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, r.creatAnSimpleIntArray(5));
		int[] ints = r.shuffleInt(r.creatAnSimpleIntArray(8));
		Assert.Equal(Enumerable.Range(0, 8), ints.OrderBy(i => i));
		Assert.NotEqual(Enumerable.Range(0, 8), ints);
		string[] words = r.shuffleStringArray(new[] { "a", "b", "c", "d" });
		Assert.Equal(new[] { "a", "b", "c", "d" }, words.OrderBy(w => w));
		Assert.NotEqual(new[] { "a", "b", "c", "d" }, words);
		ArrayList list = r.creatSimpleArrayListInt(6);
		Assert.Equal(new object[] { 0, 1, 2, 3, 4, 5 }, list.ToArray());
		ArrayList mixed = r.shuffleArrayList(r.creatSimpleArrayListInt(6));
		Assert.Equal(Enumerable.Range(0, 6), mixed.Cast<int>().OrderBy(i => i));
		Assert.NotEqual(Enumerable.Range(0, 6), mixed.Cast<int>());
		// Each of the six orders of three comes out, the given one too.
		System.Collections.Generic.HashSet<string> orders = new System.Collections.Generic.HashSet<string>();
		// Three kinds times six orders gives 18 keys. The prefix keeps an int result apart from
		// the same order of strings or list items.
		for (int i = 0; i < 200; i++)
		{
			orders.Add("int " + string.Join(",", r.shuffleInt(new[] { 0, 1, 2 })));
			orders.Add("string " + string.Join(",", r.shuffleStringArray(new[] { "0", "1", "2" })));
			orders.Add("list " + string.Join(",", r.shuffleArrayList(r.creatSimpleArrayListInt(3)).ToArray()));
		}
		Assert.Equal(18, orders.Count);
	}

	[Fact]
	public void ResolveTextSizeWrapsWordsIntoShortLines()
	{
		resizeTheText r = Scene(() => new GameObject("R").AddComponent<resizeTheText>());
		// Each expected line fits within 10 characters, while joining the next word would not:
		// "the quick brown" is 15.
		Assert.Equal("the quick\nbrown fox\njumps", r.ResolveTextSize("the quick brown fox jumps", 10));
	}

	[Fact]
	public void FileToolsWritesReadsAndSeesFiles()
	{
		// A random name in the temp folder keeps the file absent before the write.
		string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Assert.False(FileTools.Exists(path));
		FileTools.Write(path, "zombie");
		Assert.True(FileTools.Exists(path));
		Assert.Equal("zombie", FileTools.Read(path));
		File.Delete(path);
		Assert.Throws<FileNotFoundException>(() => FileTools.Read(path));
	}

	[Fact]
	public void ClickScaleEffGrowsTheButtonAndBringsItBack()
	{
		GameObject button = Scene(() => new GameObject("Button"));
		// After 30 frames x must lie between 1.18 and 1.2, and after 60 frames x and z are back at
		// 1.
		new GameObject("Effects").AddComponent<buttonClickEff>().clickScaleEff(button, 1f);
		Frames(30);
		Assert.InRange(button.transform.localScale.x, 1.18f, 1.2f);
		Frames(30);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Assert.Equal(1f, button.transform.localScale.z, 3);
	}

	[Fact]
	public void DraggingTheHandleMovesTheControlledObjectSideways()
	{
		MoveOBJMouse handle = Scene(() =>
		{
			new GameObject("Camera").AddComponent<Camera>();
			GameObject g = new GameObject("Handle");
			g.transform.position = new Vector3(0, 0, 10);
			g.AddComponent<BoxCollider>();
			MoveOBJMouse m = g.AddComponent<MoveOBJMouse>();
			m.objToControl = new GameObject("Paddle");
			m.objToControl.transform.position = new Vector3(0, -2, 10);
			return m;
		});
		// A 50-pixel move right moves the paddle from x 0 to 1, and y stays -2. Once Ended is
		// sent, a later move leaves x at 1.
		Engine.Press(new Vector2(400, 300), TouchPhase.Began);
		Engine.Step();
		Engine.Press(new Vector2(450, 310), TouchPhase.Moved);
		Engine.Step();
		Assert.Equal(1f, handle.objToControl.transform.position.x, 3);
		Assert.Equal(-2f, handle.objToControl.transform.position.y, 3);
		Engine.Press(new Vector2(450, 310), TouchPhase.Ended);
		Engine.Step();
		Engine.Press(new Vector2(500, 300), TouchPhase.Moved);
		Engine.Step();
		Assert.Equal(1f, handle.objToControl.transform.position.x, 3);
	}
}
