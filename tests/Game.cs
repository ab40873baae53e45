/*
 * Gives the tests one fixed starting state and a text-command way to drive the program. Start sets
 * MainMenuSelector's private FIRST_RUN flag by reflection, resets time scale and input, seeds
 * Random with 7, calls Program.Start and, for level 1, loads scene 1. Do passes commands to
 * Program.Do and returns the console text that Output captured. Get, Field and Prefab reach
 * objects by name and private fields by reflection. Tests run one after another because
 * parallelization is off for the assembly, and Start and Output change static state.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's program and reaches into its scenes.
static class Game
{
	public static void Start(int level, bool firstRun = false)
	{
		typeof(MainMenuSelector).GetField("FIRST_RUN", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, firstRun);
		Time.timeScale = 1f;
		Input.button = false;
		Input.mousePosition = Vector3.zero;
		Input.touches = new Touch[0];
		Random.InitState(7);
		Program.Start();
		if (level == 1)
			Do("load 1", "wait 0.1");
	}

	// Runs the commands and gives what they printed.
	public static string Do(params string[] commands)
	{
		return Output(() =>
		{
			foreach (string c in commands)
				Program.Do(c);
		});
	}

	public static string Output(System.Action action)
	{
		TextWriter was = System.Console.Out;
		StringWriter text = new StringWriter();
		System.Console.SetOut(text);
		try
		{
			action();
		}
		finally
		{
			// Restored in finally, so an action that throws does not leave later tests writing
			// into this capture.
			System.Console.SetOut(was);
		}
		return text.ToString();
	}

	public static T Get<T>(string name)
	{
		return Program.Find(name).GetComponent<T>();
	}

	public static T Field<T>(object target, string name)
	{
		// Walks up the base types until one declares the field; if none does, t becomes null and
		// the loop throws NullReferenceException.
		for (System.Type t = target.GetType(); ; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
			if (f != null)
				return (T)f.GetValue(target);
		}
	}

	public static GameObject Prefab(int chance)
	{
		return Field<WaveSpawnWave[]>(Get<WaveSpawn>("WaveSpawn"), "_waves")[1].Enemies[chance].Prefab;
	}

	public static Humanoid Enemy(float x, float y)
	{
		GameObject enemy = Object.Instantiate(Prefab(0));
		enemy.transform.position = new Vector3(x, y);
		return enemy.GetComponent<Humanoid>();
	}

	public static int Count(string name)
	{
		return Engine.Roots.Count(g => g.name == name);
	}

	// The living enemies of the waves.
	public static Humanoid[] Enemies()
	{
		return Engine.Roots.Select(g => g.GetComponent<Humanoid>()).Where(h => h != null && h.name.EndsWith("(Clone)") && h.IsAlive).ToArray();
	}
}
