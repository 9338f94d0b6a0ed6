/*
 * Starts the app with the shared Form1 instance as its main window.
 */
using System;
using System.Windows.Forms;

namespace Data_Tracking_App
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(My.MyProject.Forms.Form1);
		}
	}
}
