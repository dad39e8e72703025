// Stand-in for Unity's engine (UnityEngine.Transform, RectTransform): the parent/child hierarchy and local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// No matrix math: position is localPosition and rotation is localRotation, whatever the parents hold.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;
		Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 position { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion rotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 eulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		/// <summary>Turns about the axis in the object's own space, as Unity's default Space.Self.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>worldPositionStays changes nothing here, because world and local values are the same.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			SetParentQuiet(parent);
			EngineLoop.RefreshTree(gameObject);
		}

		/// <summary>Moves the transform without sending activation messages (used while cloning).</summary>
		internal void SetParentQuiet(Transform parent)
		{
			if ((object)m_Parent != null) RemoveRef(m_Parent.children, this);
			m_Parent = parent;
			if (parent != null) parent.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public int GetSiblingIndex()
		{
			if (m_Parent != null) return m_Parent.children.FindIndex(x => ReferenceEquals(x, this));
			int index = 0;
			foreach (GameObject go in EngineLoop.LiveObjects())
			{
				if (ReferenceEquals(go.transform, this)) return index;
				if (go.transform.parent == null) index++;
			}
			return 0;
		}

		/// <summary>A child by name, inactive ones too; "a/b" walks down a path.</summary>
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		/// <summary>Enumerates a copy of the children, so destroying or moving them in the loop is safe.</summary>
		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}

	public sealed class RectTransform : Transform
	{
		[SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
		[SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		/// <summary>The anchors are taken to sit on the parent's pivot, so this is localPosition's x and y.</summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		/// <summary>The rectangle in local space around the pivot.</summary>
		public Rect rect
		{
			get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
		}
	}
}
