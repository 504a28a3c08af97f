/*
 * A fixed 520 by 340 dialog holding a text label, a don't-show-again box and an OK button. OK
 * writes ShowInstructions 0 through Save only when the box is ticked, then closes with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
	/// <summary>
	/// The dialog shown at start while the stored ShowInstructions is not 0: how the screens are
	/// used, OK, and a choice not to show it again.
	/// </summary>
	public class Instructions : Form
	{
		private Label Text1 = new Label();
		private CheckBox DontShow = new CheckBox();
		private Button Ok = new Button();

		public Instructions()
		{
			Text = "Instructions";
			ClientSize = new Size(520, 340);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			BackColor = Color.Khaki;

			Text1.SetBounds(20, 20, 480, 220);
			Text1.Font = new Font(FontFamily.GenericSansSerif, 11);
			Text1.Text = "The status screen lists the start-up steps, then the main menu opens.\n\n"
				+ "Choose an icon on the main menu to open its screen: spectrum, WiFi scan, GPS, "
				+ "data log, data process, system information or exit.\n\n"
				+ "On each screen the buttons on the right choose what to do; MAIN returns to the "
				+ "main menu and BACK to the screen before. Lamps along the bottom show the link, "
				+ "WiFi, spectrum, GPS and log activity.";
			DontShow.SetBounds(20, 255, 300, 30);
			DontShow.Text = "Don't show this again";
			Ok.SetBounds(400, 290, 100, 34);
			Ok.Text = "OK";
			Ok.Click += new EventHandler(Ok_Click);
			Controls.AddRange(new Control[] { Text1, DontShow, Ok });
			// With AcceptButton set, Enter runs Ok_Click, so the don't-show choice is saved on
			// that path too.
			AcceptButton = Ok;
		}

		private void Ok_Click(object sender, EventArgs e)
		{
			if (DontShow.Checked)
			{
				// Nothing is written when the box is clear, so the stored value stays as it was.
				Save.Write("ShowInstructions", 0);
			}
			// Setting DialogResult reports OK to the caller of ShowDialog, and Close ends the
			// form.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
