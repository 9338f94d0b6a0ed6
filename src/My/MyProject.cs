/*
 * Lazily created shared instances of Form1 and Form2, so the two forms reach each other through
 * one object each.
 */
using System.Windows.Forms;

namespace Data_Tracking_App.My
{
	// The default form instances that Visual Basic gives through My.Forms.
	internal static class MyProject
	{
		internal static class Forms
		{
			private static Form1 m_Form1;

			private static Form2 m_Form2;

			public static Form1 Form1 => Create__Instance__(ref m_Form1);

			public static Form2 Form2 => Create__Instance__(ref m_Form2);

			/// <summary>
			/// A null or disposed form is replaced by a new one on the next access.
			/// </summary>
			private static T Create__Instance__<T>(ref T Instance) where T : Form, new()
			{
				if (Instance == null || Instance.IsDisposed)
				{
					Instance = new T();
				}
				return Instance;
			}
		}
	}
}
