// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): a device stand-in.
// The activity's package manager lists the packages named in the setting GAME_INSTALLED_PACKAGES
// (comma-separated, none by default); an Intent keeps its action, type and extras; startActivity
// prints the intent; Uri.parse keeps its text. Anything else throws, as a missing Java method does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		readonly List<object> items = new List<object>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Get<T>(string fieldName) { return (T)fields[fieldName]; }

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

		public T Call<T>(string methodName, params object[] args)
		{
			switch (className + "." + methodName)
			{
				case "android.app.Activity.getPackageManager": return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
				case "android.content.pm.PackageManager.getInstalledPackages":
					AndroidJavaObject list = new AndroidJavaObject("java.util.List");
					string installed = Environment.GetEnvironmentVariable("GAME_INSTALLED_PACKAGES") ?? "";
					foreach (string name in installed.Split(',').Select(p => p.Trim()).Where(p => p != ""))
					{
						AndroidJavaObject info = new AndroidJavaObject("android.content.pm.PackageInfo");
						info.fields["packageName"] = name;
						list.items.Add(info);
					}
					return (T)(object)list;
				case "java.util.List.size": return (T)(object)items.Count;
				case "java.util.List.get": return (T)items[(int)args[0]];
				case "android.content.Intent.setAction": fields["act"] = args[0]; return (T)(object)this;
				case "android.content.Intent.setType": fields["type"] = args[0]; return (T)(object)this;
				case "android.content.Intent.putExtra": fields[(string)args[0]] = args[1]; return (T)(object)this;
				case "android.app.Activity.startActivity":
					Console.WriteLine("startActivity " + args[0]);
					return default(T);
			}
			throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		public override string ToString()
		{
			if (className == "android.net.Uri") return (string)fields["text"];
			return "Intent { " + string.Join(" ", fields.Select(f => f.Key + "=" + f.Value.ToString().Replace("\n", "\\n"))) + " }";
		}

		internal static AndroidJavaObject Uri(string text)
		{
			AndroidJavaObject uri = new AndroidJavaObject("android.net.Uri");
			uri.fields["text"] = text;
			return uri;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string name;

		public AndroidJavaClass(string className) : base(className) { name = className; }

		public T GetStatic<T>(string fieldName)
		{
			switch (name + "." + fieldName)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity": return (T)(object)new AndroidJavaObject("android.app.Activity");
				case "android.content.Intent.ACTION_SEND": return (T)(object)"android.intent.action.SEND";
				case "android.content.Intent.EXTRA_STREAM": return (T)(object)"android.intent.extra.STREAM";
				case "android.content.Intent.EXTRA_TEXT": return (T)(object)"android.intent.extra.TEXT";
				case "android.content.Intent.EXTRA_SUBJECT": return (T)(object)"android.intent.extra.SUBJECT";
			}
			throw new InvalidOperationException("java.lang.NoSuchFieldError: " + name + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (name == "android.net.Uri" && methodName == "parse") return (T)(object)Uri((string)args[0]);
			throw new InvalidOperationException("java.lang.NoSuchMethodError: " + name + "." + methodName);
		}
	}
}
