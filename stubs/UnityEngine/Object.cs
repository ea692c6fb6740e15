// Stand-in for the engine's Object: names, flags, the engine's null for destroyed objects,
// Instantiate as a deep copy of a GameObject tree, Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Keeps an id, name and flags for every object, counts an object flagged destroyed as null in
	/// comparisons and truth tests, hands destruction to Engine, and on Instantiate first builds
	/// the whole copied tree with its components, then fills their fields, so that references into
	/// the tree already have copies to point at.
	/// </summary>
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		internal bool destroyed;
		string objectName = "";

		/// <summary>A component's name is its object's.</summary>
		public string name
		{
			get { return this is Component c && c.owner != null ? c.owner.name : objectName; }
			set { if (this is Component c && c.owner != null) c.owner.name = value; else objectName = value ?? ""; }
		}
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A component or child object marks its whole root here; Unity applies
			// DontDestroyOnLoad only to root objects and only warns for others.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}
	}

	/// <summary>Deep copy of a GameObject tree: components are made with their own constructors,
	/// public and [SerializeField] fields of scripts (every field of engine components) are copied,
	/// and references inside the copied tree are pointed at the copies.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceRoot == null)
			{
				Object copy = (Object)CopyPlain(original, new Dictionary<object, object>());
				copy.destroyed = false;
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(GameObject from, GameObject to)>();
			MakeObjects(sourceRoot, map, pairs);
			foreach (var (from, to) in pairs)
				for (int i = 0; i < from.components.Count; i++)
					CopyFields(from.components[i], to.components[i], map);
			GameObject rootCopy = (GameObject)map[sourceRoot];
			rootCopy.transform.parentTransform = null;
			rootCopy.name = sourceRoot.name + "(Clone)";
			Vector3 scale = sourceRoot.transform.localScale;
			rootCopy.transform.localPosition = position ?? sourceRoot.transform.position;
			rootCopy.transform.localRotation = rotation ?? sourceRoot.transform.rotation;
			rootCopy.transform.localScale = scale;
			Engine.Activate(rootCopy);
			return (Object)map[original];
		}

		static void MakeObjects(GameObject from, Dictionary<object, object> map, List<(GameObject, GameObject)> pairs)
		{
			GameObject to = new GameObject(from.name, true);
			to.tag = from.tag;
			to.layer = from.layer;
			to.activeSelfFlag = from.activeSelfFlag;
			to.hideFlags = from.hideFlags;
			map[from] = to;
			pairs.Add((from, to));
			Engine.Register(to);
			foreach (Component c in from.components)
			{
				Component copy = c is Transform ? to.transform : Component.Create(c.GetType());
				if (!(c is Transform)) to.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in from.transform.children)
				MakeObjects(child.gameObject, map, pairs);
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && !engine) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engine && (f.IsDefined(typeof(NonSerializedAttribute), false) || f.FieldType.IsSubclassOf(typeof(Delegate)))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is Object || value is Delegate) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false)) return CopyPlain(value, map);
			// An object of a class without [Serializable], such as a Dictionary, is shared by
			// reference with the original here; Unity does not copy such fields, so its clone
			// keeps its own initial value.
			return value;
		}

		static object CopyPlain(object value, Dictionary<object, object> map)
		{
			Type t = value.GetType();
			object copy = t.IsValueType ? value : RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[value] = copy;
			for (Type ty = t; ty != null && ty != typeof(object) && ty != typeof(ValueType); ty = ty.BaseType)
				foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, CopyValue(f.GetValue(value), map));
			return copy;
		}
	}
}
