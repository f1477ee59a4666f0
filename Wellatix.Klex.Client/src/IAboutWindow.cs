namespace Wellatix.Klex.Client
{
	/// <summary>
	/// The about view, shown in a popup.
	/// </summary>
	public interface IAboutWindow
	{
	}
}
