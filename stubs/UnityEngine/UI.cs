// Stand-in for Unity's engine (UnityEngine.UI): Graphic, Text, Image, Button, Slider, the mesh effects and VertexHelper, without a renderer.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] int m_FontSize = 14;
		List<UIVertex> m_Vertices = new List<UIVertex>();

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; Rebuild(); } }

		public override Color color { get { return base.color; } set { base.color = value; Rebuild(); } }

		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

		/// <summary>The mesh of the last rebuild, after the mesh effects: nothing draws it.</summary>
		public List<UIVertex> vertices { get { return m_Vertices; } }

		void OnEnable()
		{
			Rebuild();
		}

		/// <summary>
		/// While active: one quad per visible character (top-left, top-right, bottom-right, bottom-left, a font size
		/// wide and high, lines going down), in the text's colour, then ModifyMesh of each enabled mesh effect on
		/// this object in order.
		/// </summary>
		void Rebuild()
		{
			if (!IsActive()) return;
			VertexHelper vh = new VertexHelper();
			float x = 0, y = 0, size = m_FontSize;
			foreach (char c in m_Text)
			{
				if (c == '\n') { x = 0; y -= size; continue; }
				if (!char.IsWhiteSpace(c))
				{
					foreach (Vector2 corner in new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) })
					{
						vh.AddVert(new UIVertex { position = new Vector3(x + corner.x * size, y + (corner.y - 1) * size, 0), color = color });
					}
				}
				x += size;
			}
			foreach (Component effect in gameObject.components)
			{
				if (effect is BaseMeshEffect && ((BaseMeshEffect)effect).enabled) ((BaseMeshEffect)effect).ModifyMesh(vh);
			}
			m_Vertices = vh.vertices;
		}
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

		/// <summary>Clamped to 0..1, as Unity does.</summary>
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		/// <summary>Sizes the rectangle to the sprite's pixel size.</summary>
		public void SetNativeSize()
		{
			if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_MinValue = 0f;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value;

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }

		/// <summary>Changing the bounds clamps the value again, as Unity does.</summary>
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }

		public float value { get { return m_Value; } set { Set(value); } }

		void Set(float input)
		{
			m_Value = Mathf.Clamp(input, m_MinValue, m_MaxValue);
		}
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	/// <summary>The vertices a Graphic hands its mesh effects.</summary>
	public class VertexHelper
	{
		internal readonly List<UIVertex> vertices = new List<UIVertex>();

		public VertexHelper() { }

		public int currentVertCount { get { return vertices.Count; } }

		public void AddVert(UIVertex v) { vertices.Add(v); }

		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }

		public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public Graphic graphic { get { return GetComponent<Graphic>(); } }

		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Outline : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);

		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }

		/// <summary>
		/// Puts four copies of the vertices under the originals, moved toward each corner by the
		/// effect distance and coloured in effectColor.
		/// </summary>
		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			float dx = m_EffectDistance.x, dy = m_EffectDistance.y;
			Vector2[] offsets = { new Vector2(dx, dy), new Vector2(dx, -dy), new Vector2(-dx, dy), new Vector2(-dx, -dy) };
			List<UIVertex> original = new List<UIVertex>(vh.vertices);
			vh.vertices.Clear();
			foreach (Vector2 offset in offsets)
			{
				foreach (UIVertex v in original)
				{
					UIVertex copy = v;
					copy.position = v.position + (Vector3)offset;
					Color c = m_EffectColor;
					// The outline fades with the text it surrounds.
					c.a *= ((Color)v.color).a;
					copy.color = c;
					vh.vertices.Add(copy);
				}
			}
			vh.vertices.AddRange(original);
		}
	}
}
