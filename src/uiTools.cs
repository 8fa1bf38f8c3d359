/// <summary>
/// Holds Callback, the no-argument delegate that windows keep and run later.
/// </summary>
public class uiTools
{
	public delegate void Callback();
}
