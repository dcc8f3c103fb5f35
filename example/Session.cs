/*
 * The host: loads a scene, steps the engine loop and takes typed commands one a line
 * (wait, aim, move, press, release, click, key, set, show, list); prints TextMesh changes.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Installs the scene loader and the text echo, then runs a scene by stepping Host and applying
/// typed commands to the stylus, the tracker and objects. The constructor must run before Start.
/// </summary>
public class Session
{
	readonly TextWriter _out;
	/// <summary>
	/// Set from the tracker pose in Start and kept across commands, so move changes only the place
	/// and aim only the turn.
	/// </summary>
	Vector3 _stylusAt;
	Quaternion _stylusTurn = Quaternion.identity;

	public Session(TextWriter output, string dataPath)
	{
		_out = output;
		// Application.dataPath is set to the Assets folder that Program found.
		Application.dataPath = dataPath;
		Host.SceneLoader = Scenes.Build;
		// Escapes newlines so each change prints on one line.
		Host.TextChanged = t => _out.WriteLine("text " + t.gameObject.name + ": " + t.text.Replace("\n", "\\n"));
	}

	public bool Quit { get { return Host.QuitRequested; } }

	public void Start(string scene)
	{
		Host.Reset();
		Host.LoadLevel(scene);
		// Reads back the pose the scene's Rig wrote. For "main" the origin maps to (0,0,−38).
		Matrix4x4 pose = Core().GetTrackerTargetWorldPose(ZSCore.TrackerTargetType.Primary);
		_stylusAt = pose.MultiplyPoint3x4(Vector3.zero);
		Host.Step();
	}

	/// <summary>
	/// Looked up again on each call, so it finds the current scene's core.
	/// </summary>
	static ZSCore Core() { return (ZSCore)UnityEngine.Object.FindObjectOfType(typeof(ZSCore)); }

	void Pose()
	{
		// The whole pose is rebuilt from both fields, with scale one.
		Core().SetTrackerTargetWorldPose(ZSCore.TrackerTargetType.Primary, Matrix4x4.TRS(_stylusAt, _stylusTurn, Vector3.one));
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same in every locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Named(string name)
	{
		GameObject go = GameObject.Find(name);
		// The ArgumentException is caught and printed by Execute.
		if (go == null) throw new ArgumentException("no active object named " + name);
		return go;
	}

	/// <summary>Runs one command line; unknown commands and missing objects are reported, not thrown.</summary>
	public void Execute(string line)
	{
		int hash = line.IndexOf('#');
		// Anything after '#' is dropped as a comment.
		if (hash >= 0) line = line.Substring(0, hash);
		// A null separator splits on any whitespace. Empty entries are dropped, so blank lines
		// return early.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "wait": Host.Run(F(w[1])); break;
				case "aim":
					// Three numbers name a point, as in "aim 0 0 -30". Any other word count aims
					// at the named object.
					Vector3 target = w.Length == 4 ? new Vector3(F(w[1]), F(w[2]), F(w[3])) : Named(w[1]).transform.position;
					_stylusTurn = Quaternion.LookRotation(target - _stylusAt);
					Pose();
					break;
				case "move": _stylusAt = new Vector3(F(w[1]), F(w[2]), F(w[3])); Pose(); break;
				case "press": Core().SetTrackerTargetButtonPressed(ZSCore.TrackerTargetType.Primary, int.Parse(w[1]), true); break;
				case "release": Core().SetTrackerTargetButtonPressed(ZSCore.TrackerTargetType.Primary, int.Parse(w[1]), false); break;
				case "click":
					// The inner aim always gets one word, so click can only target an object by
					// name. Press and release each get a step, so the press lasts a frame.
					Execute("aim " + w[1]);
					Execute("press 0");
					Host.Step();
					Execute("release 0");
					Host.Step();
					break;
				// The key name must match a KeyCode member exactly.
				case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Host.Step(); break;
				// The value is every word after the member, rejoined with single spaces.
				case "set": Set(Named(w[1]), w[2], w[3], string.Join(" ", w.Skip(4))); break;
				case "show": Show(Named(w[1])); break;
				case "list":
					foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
						_out.WriteLine(t.gameObject.name + " [" + t.gameObject.tag + "]");
					break;
				default: _out.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is OverflowException || e is InvalidCastException)
		{
			_out.WriteLine("error: " + e.Message);
		}
	}

	static object Parse(Type type, string text)
	{
		if (type == typeof(string)) return text;
		if (type == typeof(bool)) return bool.Parse(text);
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(Vector3))
		{
			// A Vector3 is written "x,y,z". With fewer than three parts it throws
			// IndexOutOfRangeException, which Execute reports.
			float[] v = text.Split(',').Select(F).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		// Other types, such as int and float, go through Convert with the invariant culture.
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	void Set(GameObject go, string componentName, string member, string value)
	{
		// The component is looked up by type name. Public fields are tried before public
		// properties.
		Component c = go.GetComponent(componentName);
		if (c == null) throw new ArgumentException(go.name + " has no " + componentName);
		FieldInfo f = c.GetType().GetField(member);
		if (f != null) { f.SetValue(c, Parse(f.FieldType, value)); return; }
		PropertyInfo p = c.GetType().GetProperty(member);
		if (p == null) throw new ArgumentException(componentName + " has no " + member);
		p.SetValue(c, Parse(p.PropertyType, value));
	}

	void Show(GameObject go)
	{
		_out.WriteLine(go.name + " [" + go.tag + "] position " + go.transform.position + " rotation " + go.transform.eulerAngles + " active " + go.activeInHierarchy);
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			_out.WriteLine("  " + c.GetType().Name);
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
			{
				// Skips members declared on Component or UnityEngine.Object themselves. Members
				// declared on other base types are still shown.
				if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object)) continue;
				object v;
				if (m is FieldInfo f) v = f.GetValue(c);
				else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.CanRead) v = p.GetValue(c);
				else continue;
				_out.WriteLine("    " + m.Name + " = " + Text(v, 1));
			}
		}
	}

	static string Text(object v, int depth)
	{
		// Depth 1 lets top-level class values show their public fields one level deep. Elements
		// and nested fields print at depth 0.
		if (v == null) return "null";
		if (v is Material m) return m.ToString();
		// A destroyed Unity object tests false and prints "null".
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		if (v is string s) return "\"" + s.Replace("\n", "\\n") + "\"";
		// This check comes after the string case because strings are also enumerable.
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(x => Text(x, 0))) + "]";
		Type t = v.GetType();
		if (depth > 0 && t.IsClass)
			return "{ " + string.Join(", ", t.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + " = " + Text(f.GetValue(v), 0))) + " }";
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
