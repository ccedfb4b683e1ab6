using System.Windows.Forms;

namespace VelteRix
{
	/// <summary>
	/// The form's action buttons; they use only Button's own members.
	/// </summary>
	public class ButtonEx : Button
	{
	}
}
