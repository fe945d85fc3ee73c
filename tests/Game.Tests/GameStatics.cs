using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Each test starts the game as a new run of the program would: the game's static fields go back to
/// the values they had before the first test (EngineHost.Reset raises Restarted).
/// </summary>
static class GameStatics
{
	static readonly List<KeyValuePair<FieldInfo, object>> first = new List<KeyValuePair<FieldInfo, object>>();

	[ModuleInitializer]
	internal static void Snapshot()
	{
		const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (Type t in typeof(Player).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(all))
				if (!f.IsLiteral && !f.IsInitOnly)
					first.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}
		EngineHost.Restarted += Restore;
	}

	static void Restore()
	{
		foreach (KeyValuePair<FieldInfo, object> p in first) p.Key.SetValue(null, Copy(p.Value));
	}

	// collections are copied so that what a test adds stays out of the next one
	static object Copy(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}
}
