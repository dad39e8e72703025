/// <summary>
/// Placed in a scene, unlike the other singletons. Waking it creates every Singleton class once,
/// so they exist from the first scene on.
/// </summary>
public sealed class SingletonAuto : Singleton<SingletonAuto>
{
	private void Awake()
	{
		AutoCreateInheritanceSubclass();
	}
}
