using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's program and reaches into its scenes.
static class Game
{
	public static void Start(int level)
	{
		Time.timeScale = 1f;
		Input.button = false;
		Input.touches = new Touch[0];
		Random.InitState(7);
		Program.Start();
		if (level == 1)
			Do("load 1", "wait 0.1");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Program.Do(c);
	}

	public static T Get<T>(string name)
	{
		return Program.Find(name).GetComponent<T>();
	}

	public static T Field<T>(object target, string name)
	{
		for (System.Type t = target.GetType(); ; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
				return (T)f.GetValue(target);
		}
	}
}
