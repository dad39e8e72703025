/// <summary>
/// Marks every Singleton&lt;T&gt;, so AutoCreateInheritanceSubclass can find all of them by type.
/// </summary>
public interface ISingleton
{
	void AutoCreateInheritanceSubclass();
}
