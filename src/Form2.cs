/*
 * A small modal picker that fills itself from Form1's tree and writes the chosen App back into
 * Form1.main_app.
 */
using System;
using System.Windows.Forms;

namespace Data_Tracking_App
{
	// List of Apps: the user picks the App that Form1 opens next.
	public class Form2 : Form
	{
		internal ListBox ListBox1;

		internal Button ButtonOK;

		public Form2()
		{
			ListBox1 = new ListBox { Dock = DockStyle.Fill };
			ButtonOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
			ButtonOK.Click += ButtonOK_Click;
			Controls.AddRange(new Control[] { ListBox1, ButtonOK });
			Text = "List of Apps";
			StartPosition = FormStartPosition.CenterParent;
			VisibleChanged += Form2_VisibleChanged;
		}

		/// <summary>
		/// The list is rebuilt each time the form is shown, in the same "Name - Text" form that
		/// Buttonback_Click splits.
		/// </summary>
		private void Form2_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				ListBox1.Items.Clear();
				foreach (TreeNode node in My.MyProject.Forms.Form1.TreeView1.Nodes)
				{
					ListBox1.Items.Add(node.Name + " - " + node.Text);
				}
			}
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			if (ListBox1.SelectedItem != null)
			{
				// With nothing selected, main_app keeps its value.
				My.MyProject.Forms.Form1.main_app = ListBox1.SelectedItem.ToString();
			}
			Close();
		}
	}
}
