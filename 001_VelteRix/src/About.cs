/*
 * Builds the about window by hand: a label with Application.ProductName and ProductVersion, and an
 * OK button that is the AcceptButton and closes the window with DialogResult.OK. The title comes
 * from Language text 27.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VelteRix
{
	/// <summary>
	/// Okno informacji o programie: nazwa i wersja.
	/// </summary>
	public class About : Form
	{
		public About()
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(12, 15);
			label.Text = Application.ProductName + " v" + Application.ProductVersion;
			
			Button ok = new Button();
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(97, 45);
			ok.Text = "OK";
			
			this.AcceptButton = ok;
			this.ClientSize = new Size(270, 80);
			this.Controls.Add(label);
			this.Controls.Add(ok);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Language.GetText(27);
		}
	}
}
