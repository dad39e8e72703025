/*
 * UI mesh effect that tints text with a two-colour gradient at an angle set by m_angle. For each
 * vertex it takes a unit-square corner by i % 4, which assumes four vertices per glyph quad. It
 * rotates that corner into the gradient direction and uses the resulting height as the blend
 * factor. As a result, each glyph carries the whole gradient on its own rather than sharing one
 * across the rect.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Text Gradient")]
public class UITextGradient : BaseMeshEffect
{
	[Range(-180, 180)]
	public float m_angle = 0;
	public Color m_color1 = Color.white;
	public Color m_color2 = Color.white;

	public override void ModifyMesh(VertexHelper vh)
	{
		if (enabled)
		{
			var rectTransform = graphic.rectTransform;
			var rect = rectTransform.rect;

			Vector2 dir = UIGradientUtils.RotationDir(m_angle);
			var localPositionMatrix = UIGradientUtils.LocalPositionMatrix(new Rect(0, 0, 1, 1), dir);

			var vertex = default(UIVertex);
			for (var i = 0; i < vh.currentVertCount; i++)
			{
				vh.PopulateUIVertex(ref vertex, i);

				Vector2 position = UIGradientUtils.VerticePositions[i % 4];
				var localPosition = localPositionMatrix * position;

				// Multiplying keeps the text's own colour and alpha. With both gradient colours
				// white, the text is unchanged.
				vertex.color = vertex.color * Color.Lerp(m_color2, m_color1, localPosition.y);
				
				vh.SetUIVertex(vertex, i);
			}
		}
	}
}
