using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// The engine stand-in and the game's singletons are static, as in Unity: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new launch of the game through the example host, and the commands a player types.
/// </summary>
static class Play
{
	/// <summary>Clears the game's static state as a new process has it, then starts the host.</summary>
	public static Host Launch(int seed = 0)
	{
		foreach (Type type in typeof(GameController).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters || type.IsDefined(typeof(CompilerGeneratedAttribute)))
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsInitOnly && !field.IsLiteral)
				{
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
		}
		return new Host(seed);
	}

	/// <summary>Runs the commands, one a line, and returns what the program printed.</summary>
	public static string Run(this Host host, string commands)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string line in commands.Split('\n'))
			{
				host.Execute(line);
			}
		}
		finally
		{
			Console.SetOut(old);
		}
		return output.ToString();
	}

	/// <summary>The active scene object of that name, or null.</summary>
	public static GameObject Find(string name)
	{
		return Engine.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	/// <summary>The text of the active label of that name.</summary>
	public static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}
}
