using UnityEngine;

public static class Global
{
	/// <summary>
	/// Loads the named level; the load takes effect at the end of the frame.
	/// </summary>
	public static void SetLevel(string level)
	{
		Application.LoadLevel(level);
	}
}
