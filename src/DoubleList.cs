using System;
using System.Collections.Generic;

/// <summary>
/// Nested lists for the serializer: a List of List&lt;bool&gt; is stored through a named list type.
/// </summary>
public static class DoubleList
{
	[Serializable]
	public class BoolList : List<bool> { }
}
