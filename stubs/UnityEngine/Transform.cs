// Stand-in for Unity's Transform: the object hierarchy (parent, children, Find by relative path, enumeration) and
// position/scale/euler angles. World position = parent position + parent scale * local position (rotation not applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 localScl = Vector3.one;

		internal Transform() {}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		internal Vector3 lossyScale
		{
			get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
		}

		public Vector3 position
		{
			get { return parentT == null ? localPos : Vector3.Add(parentT.position, Vector3.Scale(parentT.lossyScale, localPos)); }
			set { localPos = parentT == null ? value : Vector3.Unscale(Vector3.Add(value, parentT.position * -1f), parentT.lossyScale); }
		}

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				bool was = gameObject.activeInHierarchy;
				if(parentT != null) parentT.children.Remove(this);
				parentT = value;
				if(value != null) value.children.Add(this);
				position = world;
				if(was && !gameObject.activeInHierarchy) Runtime.Deactivated(gameObject);
				else if(!was && gameObject.activeInHierarchy) Runtime.Activated(gameObject);
			}
		}

		internal Transform root { get { return parentT == null ? this : parentT.root; } }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A descendant by relative path, inactive ones included; where nothing matches, the missing part is made as a
		// placeholder under the deepest match (rule 1).
		public Transform Find(string name)
		{
			string[] parts = name.Split('/');
			foreach(Transform t in Runtime.Matches(this, parts, 0)) return t;
			return Runtime.MakePath(this, parts, 0);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
