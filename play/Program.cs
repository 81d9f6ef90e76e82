using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The part of Unity's player that loads the levels and hands the player's input in. Commands, one a
// line: click OBJECT METHOD [ARG], key NAME VALUE, wait SECONDS, show.
Scenes.Register ();
Application.LoadLevel (0);
string line;
while (!Application.quit && (line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	try {
		switch (words [0]) {
		case "click":
			Click (words [1], words [2], words.Length > 3 ? words [3] : null);
			break;
		case "key":
			Input.Set (words [1], float.Parse (words [2]));
			break;
		case "wait":
			Engine.Run (float.Parse (words [1]));
			break;
		case "show":
			Console.Write (Engine.Show ());
			break;
		default:
			Console.WriteLine ("commands: click OBJECT METHOD [ARG], key NAME VALUE, wait SECONDS, show");
			break;
		}
	} catch (Exception e) {
		Console.WriteLine ((e.InnerException ?? e).Message);
	}
}

// What a UI button does: calls the public method on a component of the active object of that name,
// with the argument as a string or a bool.
static void Click (string name, string method, string arg) {
	foreach (MonoBehaviour b in GameObject.Find (name).GetComponents<MonoBehaviour> ()) {
		MethodInfo m = b.GetType ().GetMethod (method);
		if (m == null)
			continue;
		m.Invoke (b, m.GetParameters ().Select (p => p.ParameterType == typeof (bool) ? (object)bool.Parse (arg) : arg).ToArray ());
		return;
	}
}
