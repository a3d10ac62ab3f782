using Xunit;

public class MissionJobsTests
{
	[Fact]
	public void Scratch()
	{
		System.IO.StreamWriter w = new System.IO.StreamWriter("/tmp/mission/out.txt") { AutoFlush = true };
		System.Console.SetOut(w);
		using (new GameSession())
		{
			System.Console.WriteLine("=== HOME");
			System.Console.Write(Host.Show());
			foreach (string cmd in System.IO.File.ReadAllLines("/tmp/mission/cmds.txt"))
			{
				System.Console.WriteLine("> " + cmd);
				if (cmd.StartsWith("tmpl ")) { string[] a = cmd.Split(' '); var lf = typeof(UnityEngine.GameObject).Assembly.GetType("UnityEngine.Resources").GetMethod("LoadFrom", System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.NonPublic); UnityEngine.GameObject g = (UnityEngine.GameObject)lf.Invoke(null, new object[]{"/tmp/mission/res", a[1], typeof(UnityEngine.GameObject)}); foreach (UnityEngine.Component c in g.GetComponents<UnityEngine.Component>()) { System.Console.WriteLine("  comp " + c.GetType()); var fi = c.GetType().GetField(a[2]); if (fi != null) System.Console.WriteLine("  " + fi.GetValue(c) + " " + ((fi.GetValue(c) as System.Array)?.Length)); } continue; }
				if (cmd.StartsWith("fields ")) { var ser = typeof(UnityEngine.GameObject).Assembly.GetType("UnityEngine.Serialization"); foreach (var f in (System.Reflection.FieldInfo[])ser.GetMethod("Fields", System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[]{ System.Type.GetType(cmd.Substring(7) + ", Game") })) System.Console.WriteLine("  " + f.Name + " " + f.FieldType); continue; }
				if (cmd.StartsWith("field ")) { string[] a = cmd.Split(' '); UnityEngine.GameObject g = (UnityEngine.GameObject)UnityEngine.Resources.Load(a[1]); foreach (UnityEngine.Component c in g.GetComponents<UnityEngine.Component>()) { System.Console.WriteLine("  comp " + c.GetType()); var fi = c.GetType().GetField(a[2]); if (fi != null) System.Console.WriteLine("  " + fi.GetValue(c) + " " + ((fi.GetValue(c) as System.Array)?.Length)); } continue; }
				if (cmd.StartsWith("dumpres ")) { foreach (UnityEngine.Transform t in ((UnityEngine.GameObject)UnityEngine.Resources.Load(cmd.Substring(8))).GetComponentsInChildren<UnityEngine.Transform>(true)) System.Console.WriteLine("  " + t.name + " " + string.Join(",", System.Linq.Enumerable.Select(t.GetComponents<UnityEngine.Component>(), c => c.GetType().Name))); continue; }
				if (cmd.StartsWith("dump ")) { foreach (UnityEngine.Transform t in Host.Find(cmd.Substring(5)).GetComponentsInChildren<UnityEngine.Transform>(true)) System.Console.WriteLine("  " + t.name + " " + string.Join(",", System.Linq.Enumerable.Select(t.GetComponents<UnityEngine.Component>(), c => c.GetType().Name))); continue; }
				Host.Command(cmd);
			}
		}
	}
}
