/*
 * Shows a save or open file dialog that offers one extension plus all files. Each method returns
 * true with the chosen path, or false with an empty path if the dialog is not confirmed.
 */
using System.Windows.Forms;

namespace ZallaRo
{
	public static class Utilities
	{
		public static bool SaveFile(string caption, string filetype, string ext, out string filename)
		{
			SaveFileDialog save = new SaveFileDialog();

			save.AddExtension = true;
			save.DefaultExt = ext;

			// For example, filetype "Data" and ext "dat" give "Data|*.dat|All Files|*.*".
			save.Filter = filetype + "|*." + ext + "|All Files|*.*";

			if ( save.ShowDialog() == DialogResult.OK )
			{
				filename = save.FileName;
				return true;
			}
			else
			{
				filename = "";
				return false;
			}
		}

		public static bool RestoreFile(string caption, string filetype, string ext, out string filename)
		{
			OpenFileDialog restore = new OpenFileDialog();

			restore.AddExtension = true;
			restore.DefaultExt = ext;

			restore.Filter = filetype + "|*." + ext + "|All Files|*.*";

			if ( restore.ShowDialog() == DialogResult.OK )
			{
				filename = restore.FileName;
				return true;
			}
			else
			{
				filename = "";
				return false;
			}
		}
	}
}
