using System.Collections.Generic;

namespace unityTools
{
}

public class FuncTools
{
	/// <summary>
	/// The smallest id from 0 up that is not yet a key.
	/// </summary>
	public static int GetIntDictionaryEmptyId(Dictionary<int, int> ids)
	{
		int id = 0;
		while (ids.ContainsKey(id))
		{
			id++;
		}
		return id;
	}
}
