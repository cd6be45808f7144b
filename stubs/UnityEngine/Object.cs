// Stand-in for the Unity engine: the base object with engine-style null checks, deferred Destroy,
// DontDestroyOnLoad and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// This stub compares references only, so a destroyed object is not Equals(null); Unity's
		/// Equals treats a destroyed object as null, as == does.
		/// </summary>
		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// This stub returns the bare name; Unity appends the type in parentheses.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>
		/// Takes effect at the end of the frame in which the delay runs out.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t <= 0 && obj is GameObject go) go.MarkPendingDestroy();
			Engine.ScheduleDestroy(obj, Time.time + t);
		}

		/// <summary>
		/// This stub marks the root of a child's hierarchy; Unity applies this only to root objects
		/// and warns for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>
		/// Copies the object with its children and components; references inside the copied
		/// hierarchy are pointed at the copy. Awake runs at once, Start before the first Update.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// A component passed here throws an invalid cast in this stub; Unity copies the
			// component's GameObject and returns the matching component.
			GameObject source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values) {
				if (o is Component c) RemapFields(c, map);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Register(copy);
			Engine.AwakeHierarchy(copy);
			Engine.OnInstantiated(copy);
			return copy;
		}

		static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			Transform t = copy.transform;
			map[source.transform] = t;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) t.SetParentLocal(parent);
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component cc = (Component)c.MemberwiseClone();
				cc.ResetForCopy(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				CloneHierarchy(child.gameObject, t, map);
			}
			return copy;
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					if (value is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object mapped)) {
						f.SetValue(c, mapped);
					}
					else if (value is Object[] array && f.FieldType.IsArray) {
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++) {
							if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
						}
						f.SetValue(c, copy);
					}
				}
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float waitUntil;
		internal int resumeFrame;
		internal bool done;
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
