using System;

namespace Client_GUI
{
	/// <summary>
	/// The About box: the splash form's name and version, without the trial's days.
	/// </summary>
	public class frmAbout : frmSplash
	{
		public frmAbout()
		{
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
		}
	}
}
