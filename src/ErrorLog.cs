/*
 * Appends one comma-separated line of the local timestamp, caption and message to a log file,
 * creating the file when it does not exist.
 */
using System;
using System.IO;

namespace ZallaRo
{
	public static class ErrorLog
	{
		public static void Write(string caption, string message)
		{
			DateTime dt = DateTime.Now;
			string s = dt.ToString() + "," + caption + "," + message;
			if(File.Exists(FileName))
			{
				using (StreamWriter sw = new StreamWriter(FileName, true))
				{
					sw.WriteLine(s);
				}
			}
			else
			{
				using (StreamWriter sw = File.CreateText(FileName))
				{
					sw.WriteLine(s);
					sw.Close();
				}
			}

		}

		/// <summary>
		/// A relative name resolves against the process's current working directory.
		/// </summary>
		private static string FileName = "bvsyferr.log";
	}
}
