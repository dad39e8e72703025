// Stand-in for Unity's engine (UnityEngine.EventSystems): UIBehaviour and the EventSystem that remembers the selected object.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	/// <summary>Like Unity's, a scene holds one; current is the one enabled last.</summary>
	public class EventSystem : UIBehaviour
	{
		GameObject m_Selected;

		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get { return m_Selected; } }

		/// <summary>The host sets this when it clicks a button.</summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			m_Selected = selected;
		}

		void OnEnable()
		{
			current = this;
		}

		void OnDisable()
		{
			if (current == this) current = null;
		}
	}
}
