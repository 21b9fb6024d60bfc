/*
 * Base of the test classes. It puts every static field of the game and of the stub engine back to
 * its first value before each test, and it collects everything written to Console so tests can
 * read it. Tests run one at a time because this state is shared.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	/// <summary>
	/// Taken once, when the class is first used. Constants and readonly fields are left out, so
	/// those are never restored.
	/// </summary>
	static readonly List<(FieldInfo field, object value)> start = typeof(Common).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

	readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Console.SetOut(output);
		foreach (var (field, value) in start)
		{
			// A collection is put back as the same instance, emptied, so it holds none of its
			// earlier contents, not even the ones it started with.
			value?.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(value, null);
			field.SetValue(null, value);
		}
		// Restoring the static reference to the same object does not undo changes to its fields,
		// so the connection state is reset by hand.
		UM_GameServiceManager.instance.ConnectionSate = UM_ConnectionState.UNDEFINED;
	}

	protected string Output => output.ToString();

	protected static void Open(string scene)
	{
		// Sound is turned on so that sound lines reach the output.
		PlayerPrefs.SetInt("Option_Sound", 1);
		Game.Open(scene);
	}

	protected string Run(params string[] commands)
	{
		// Only the text written while these commands run is returned, counted from the length of
		// the output before the first one.
		int start = output.GetStringBuilder().Length;
		foreach (var command in commands) Game.Do(command);
		return Output.Substring(start);
	}

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects.
	/// </summary>
	protected static GameObject Find(string name) => GameObject.scene.Find(o => o.name == name);

	/// <summary>
	/// Throws when no object in the scene has the component.
	/// </summary>
	protected static T Get<T>() => GameObject.scene.Select(o => o.GetComponent<T>()).First(c => c != null);

	protected static string Text(string name) => Find(name).GetComponent<UILabel>().text;

	/// <summary>
	/// An object counts as hidden if it or any of its parents is inactive.
	/// </summary>
	protected static bool Shown(string name) => Find(name).activeInHierarchy;

	protected static int Count(string text, string line) => text.Split('\n').Count(l => l.Trim() == line);
}
