// Stand-in for what a Unity scene would have held: the public GameObject and component fields (not hidden from
// the inspector) that the placed components leave empty get a blank child named after the field (with the component, when the field
// asks for one); public arrays, lists and strings left null are empty, as Unity serialises them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Placeholders
	{
		const int MaxDepth = 3;

		internal static void Fill(Component owner)
		{
			int depth = owner.gameObject.m_PlaceholderDepth;
			if (owner.m_Destroyed || owner is Transform) return;
			for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(HideInInspector), false) || f.GetValue(owner) is object v && !(v is Object o && o == null)) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(owner, "");
					else if (ft.IsArray) f.SetValue(owner, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(owner, Activator.CreateInstance(ft));
					else if (depth < MaxDepth && (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
					{
						GameObject go = new GameObject(f.Name);
						go.m_Placeholder = true;
						go.m_PlaceholderDepth = depth + 1;
						go.transform.SetParent(owner.transform);
						if (ft == typeof(GameObject)) { f.SetValue(owner, go); continue; }
						f.SetValue(owner, ft == typeof(Transform) ? go.transform : go.GetComponent(ft));
					}
				}
		}
	}
}
