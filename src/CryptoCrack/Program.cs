/*
 * Enables visual styles, loads the default option settings, then runs MainForm's message loop
 * until that window closes.
 */
using System;
using System.Windows.Forms;

namespace CryptoCrack
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Options.setDefaultOptionSettings();
			Application.Run(new MainForm());
		}
	}
}
