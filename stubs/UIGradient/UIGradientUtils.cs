// Stand-in for the UI Gradient asset's helpers (UIGradientUtils): maps a point of a rect to gradient space, where y runs 0..1 along the angle's direction.
using System;
using UnityEngine;

public static class UIGradientUtils
{
    // Affine map: x' = m00 x + m01 y + m02, y' = m10 x + m11 y + m12.
    public struct Matrix2x3
    {
        public float m00, m01, m02, m10, m11, m12;

        public Matrix2x3(float m00, float m01, float m02, float m10, float m11, float m12)
        {
            this.m00 = m00; this.m01 = m01; this.m02 = m02;
            this.m10 = m10; this.m11 = m11; this.m12 = m12;
        }

        public static Vector2 operator *(Matrix2x3 m, Vector2 v)
        {
            return new Vector2(m.m00 * v.x + m.m01 * v.y + m.m02, m.m10 * v.x + m.m11 * v.y + m.m12);
        }
    }

    // The corners of one glyph quad in the order a Text mesh gives its four vertices:
    // top-left, top-right, bottom-right, bottom-left.
    public static readonly Vector2[] VerticePositions =
    {
        new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f), new Vector2(0f, 0f)
    };

    // The gradient's direction: up at angle 0, turned counter-clockwise by the angle in degrees.
    public static Vector2 RotationDir(float angle)
    {
        float radians = angle * (float)Math.PI / 180f;
        return new Vector2(-(float)Math.Sin(radians), (float)Math.Cos(radians));
    }

    // Maps a point of the rect so that y' is its distance along dir from the rect's centre, the rect's
    // height (and width across) counting as 1, plus 0.5: at dir up the bottom edge gives 0 and the top 1.
    public static Matrix2x3 LocalPositionMatrix(Rect rect, Vector2 dir)
    {
        // Across the gradient: dir turned clockwise, so right at angle 0.
        Vector2 across = new Vector2(dir.y, -dir.x);
        // Normalized rect coordinates u, v (0..1) centred: u - 0.5, v - 0.5.
        float ux = 1f / rect.width, uc = -rect.x / rect.width - 0.5f;
        float vy = 1f / rect.height, vc = -rect.y / rect.height - 0.5f;
        return new Matrix2x3(
            across.x * ux, across.y * vy, across.x * uc + across.y * vc + 0.5f,
            dir.x * ux, dir.y * vy, dir.x * uc + dir.y * vc + 0.5f);
    }
}
