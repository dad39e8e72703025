// Stand-in for Unity's engine (ParticleSystem, Canvas, Gizmos): the state the scripts set, with nothing drawn.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public sealed class Canvas : Behaviour
	{
		[SerializeField] bool m_OverrideSorting;

		public bool overrideSorting { get { return m_OverrideSorting; } set { m_OverrideSorting = value; } }
	}

	/// <summary>Editor drawing; nothing is drawn here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
