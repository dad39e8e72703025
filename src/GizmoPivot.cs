/*
 * Draws a wire sphere of radius gizmoSize, in gizmoColor, at this object's position in the Scene
 * view.
 */
using UnityEngine;

public class GizmoPivot : MonoBehaviour
{
	public float gizmoSize = 0.75f;
	public Color gizmoColor = Color.yellow;

	private void OnDrawGizmos()
	{
		Gizmos.color = gizmoColor;
		Gizmos.DrawWireSphere(transform.position, gizmoSize);
	}
}
