// Missing art is a blank placeholder: the null texture, sound and material fields of a built component
// (and the null entries of its arrays, sized by the builder at the length the screen indexes) get blank
// placeholders named <Class>.<field>[i]; unnamed GUI styles get that name and styles without a background a
// placeholder background of that name, so a printed screen says which control is where.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace DFHost
{
	static class Art
	{
		public static void FillTree(GameObject root)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>()) Fill(c);
		}

		public static void Fill(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				string name = c.GetType().Name + "." + f.Name;
				Type t = f.FieldType;
				if (t.IsArray)
				{
					Array a = (Array)f.GetValue(c);
					if (a == null) continue;
					for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), a.GetValue(i), name + "[" + i + "]"), i);
				}
				else f.SetValue(c, Blank(t, f.GetValue(c), name));
			}
		}

		static object Blank(Type t, object value, string name)
		{
			if (t == typeof(GUIStyle))
			{
				GUIStyle style = value as GUIStyle ?? new GUIStyle();
				if (style.name == "") style.name = name;
				if (style.normal.background == null) style.normal.background = new Texture2D(64, 64) { name = name };
				return style;
			}
			if (value != null) return value;
			if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(64, 64) { name = name };
			if (t == typeof(AudioClip)) return new AudioClip { name = name };
			if (t == typeof(Material)) return new Material { name = name };
			return null;
		}
	}
}
