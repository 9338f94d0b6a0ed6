/*
 * xUnit tests that drive the real main window in a fresh temporary documents folder, press its
 * buttons and answer the message boxes and input boxes they open. Answer runs an action while a
 * timer finds each new modal dialog, fills its text fields and clicks the named button. It then
 * asserts that exactly the given number of dialogs appeared. Tests run one at a time because they
 * share the static form instance and Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Data_Tracking_App;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Form1Tests : IDisposable
{
	/// <summary>
	/// A random folder under the temp path; Dispose deletes it with everything in it.
	/// </summary>
	private readonly string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";

	private Form1 form;

	public void Dispose()
	{
		form.Dispose();
		Directory.Delete(home, true);
	}

	// Starts the program's main window as Program.Main does, on a documents folder of its own.
	private void Start(params string[] answers)
	{
		// Disposing first makes MyProject hand out a new Form1, so each Start loads from scratch.
		form?.Dispose();
		form = Data_Tracking_App.My.MyProject.Forms.Form1;
		// dir must be set before Show, since Form1_Load builds the data root from it.
		form.dir = home;
		Answer(() => { form.Show(); Application.DoEvents(); }, answers);
	}

	/// <summary>
	/// Every control under control, depth first, each parent before its children.
	/// </summary>
	private static IEnumerable<Control> All(Control control)
	{
		return control.Controls.Cast<Control>().SelectMany(child => All(child).Prepend(child));
	}

	// Runs the action and answers the dialogs that it opens, in order: "Button" or "text>Button".
	private static void Answer(Action action, params string[] answers)
	{
		Queue<string> queue = new Queue<string>(answers);
		List<Form> answered = new List<Form>();
		// A WinForms timer ticks through the message loop, which keeps running inside a modal
		// dialog. It can therefore answer dialogs that the action opens on the same thread.
		Timer timer = new Timer { Interval = 50 };
		timer.Tick += (sender, e) =>
		{
			// Takes the newest visible modal form that has not been answered yet.
			Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
			if (dialog != null)
			{
				answered.Add(dialog);
				// A dialog beyond the expected answers is closed and still counted, so the final
				// assert fails.
				if (queue.Count == 0)
				{
					dialog.Close();
					return;
				}
				string[] answer = queue.Dequeue().Split('>');
				// Only "text>Button" answers fill fields; "secret>OK" types secret and then clicks
				// OK.
				if (answer.Length > 1)
				{
					foreach (Control field in All(dialog).Where(c => c is TextBox || c is ComboBox || c is ListBox))
					{
						field.Text = answer[0];
					}
				}
				All(dialog).OfType<Button>().First(b => b.Text == answer.Last()).PerformClick();
			}
		};
		timer.Start();
		try
		{
			action();
		}
		finally
		{
			timer.Stop();
		}
		// Fails when an expected dialog never opened or an extra one appeared.
		Assert.Equal(answers.Length, answered.Count);
	}

	private void Fill(params string[] values)
	{
		for (int i = 0; i < values.Length; i++)
		{
			// Values go to the odd indices, the value of each label/value pair.
			form.tlp_detail.Controls[i * 2 + 1].Text = values[i];
		}
	}

	private void Save(params string[] values)
	{
		Fill(values);
		// The single OK answers the one message a save shows, whether it reports success or a
		// refusal.
		Answer(form.ButtonSave.PerformClick, "OK");
	}

	private ListViewItem Row(string name)
	{
		return form.ListView1.Items.Cast<ListViewItem>().First(i => i.Text.StartsWith(name));
	}

	/// <summary>
	/// Selecting a row does not raise Click, so the private handler is invoked by reflection.
	/// </summary>
	private void Click(string name)
	{
		Row(name).Selected = true;
		typeof(Form1).GetMethod("ListView1_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form.ListView1, EventArgs.Empty });
	}

	private void Check(params string[] names)
	{
		foreach (string name in names)
		{
			Row(name).Checked = true;
		}
	}

	private string Text(string name)
	{
		return File.ReadAllText(form.maindirprint + name);
	}

	[Fact]
	public void Start_installs_the_data_root_and_opens_the_first_App()
	{
		Start();
		Assert.True(Directory.Exists(form.maindirprint + "key_number"));
		// The bundled data holds three Apps, named 1 to 3 in sorted order.
		Assert.Equal(new[] { "1 Books", "2 Contacts", "3 Home Inventory" }, form.TreeView1.Nodes.Cast<TreeNode>().Select(n => n.Name + " " + n.Text));
		Assert.Equal("Books", form.LabelApp.Text);
		Assert.Equal("Title", form.tlp_detail.Controls[0].Text);
		// 8 controls are 4 label/value pairs: Title, Author, Year and Notes.
		Assert.Equal(8, form.tlp_detail.Controls.Count);
		Assert.IsType<WebBrowser>(form.SplitContainer4.Panel2.Controls[0]);
	}

	[Fact]
	public void Tree_and_List_of_Apps_open_an_App()
	{
		Start();
		form.TreeView1.SelectedNode = form.GetNode("2", form.TreeView1.Nodes);
		Assert.Equal("2 - Contacts", form.main_app);
		Assert.Equal(10, form.tlp_detail.Controls.Count);
		// Picks the third App in List of Apps; the handler parses "3" back out of the item.
		Answer(form.Buttonback.PerformClick, "3 - Home Inventory>OK");
		Assert.Equal("Home Inventory", form.LabelApp.Text);
		Assert.Equal("Serial Number", form.tlp_detail.Controls[4].Text);
	}

	[Fact]
	public void App_without_template_goes_back_to_List_of_Apps()
	{
		Start();
		Directory.CreateDirectory(form.maindirprint + "Notes");
		Start();
		// Two dialogs appear: an OK for the new App, then a choice in List of Apps.
		Answer(() => form.TreeView1.SelectedNode = form.TreeView1.Nodes[3], "OK", "2 - Contacts>OK");
		Assert.Equal("Contacts", form.LabelApp.Text);
		Assert.Equal(form.maindirprint + "Contacts/", form.subdir);
	}

	[Fact]
	public void Record_list_searches_shows_all_checks_all_and_sorts()
	{
		Start();
		File.WriteAllText(form.subdir + "b b b.xml", "<Books />");
		File.WriteAllText(form.subdir + "a a a.xml", "<Books />");
		File.WriteAllText(form.subdir + "t1_tg_c c c note.txt", "");
		form.ButtonShowAll.PerformClick();
		// The default sort is column 0, the file name, and the tag t1 moves to the tag column.
		Assert.Equal(new[] { "a a a.xml Record ", "b b b.xml Record ", "c c c note.txt Attachment t1" }, form.ListView1.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text + " " + i.SubItems[2].Text));
		form.TextBoxSearch.Text = "B B";
		form.ButtonGo.PerformClick();
		// The search ignores case.
		Assert.Equal("b b b.xml", form.ListView1.Items.Cast<ListViewItem>().Single().Text);
		form.ButtonShowAll.PerformClick();
		Assert.Equal(3, form.ListView1.Items.Count);
		form.CheckBox2.Checked = true;
		Assert.Equal(3, form.ListView1.CheckedItems.Count);
		form.CheckBox2.Checked = false;
		Assert.Empty(form.ListView1.CheckedItems);
	}

	[Fact]
	public void Save_writes_the_record_and_asks_before_overwriting()
	{
		Start();
		Save("Dune", "Frank Herbert", "1965", "sci-fi");
		string path = form.subdir + "Dune Frank Herbert 1965.xml";
		Assert.Contains("<Notes>sci-fi</Notes>", File.ReadAllText(path));
		Assert.Equal("Dune Frank Herbert 1965.xml", form.ListView1.Items[0].Text);
		Fill("Dune", "Frank Herbert", "1965", "changed");
		// Cancel at the overwrite prompt keeps the old file.
		Answer(form.ButtonSave.PerformClick, "Cancel");
		Assert.Contains("sci-fi", File.ReadAllText(path));
		// An empty first field is refused, so there is still only one file.
		Save("", "Frank Herbert", "1965");
		Assert.Single(Directory.GetFiles(form.subdir));
	}

	[Fact]
	public void Trial_limit_refuses_wrong_keys()
	{
		Start();
		for (int i = 0; i < 10; i++)
		{
			File.WriteAllText(form.subdir + i + ".xml", "<Books />");
		}
		File.WriteAllText(form.subdirkey + "key.txt", "12345678901");
		Fill("Dune", "Frank Herbert", "1965");
		// Answers the limit message, enters a wrong key in the unlock prompt, then answers
		// "Invalid key."; nothing is saved.
		Answer(form.ButtonSave.PerformClick, "OK", "12345999999>OK", "OK");
		Assert.Equal(10, Directory.GetFiles(form.subdir).Length);
		Answer(form.Buttonlimit.PerformClick, "abc>OK", "OK");
		Assert.False(File.Exists(form.maindirprint + "key_number/key_number.txt"));
		// The key is saved even though it is wrong, so max_allowed stays 10.
		Answer(form.Buttonlimit.PerformClick, "12345678901>OK", "OK");
		Assert.True(File.Exists(form.maindirprint + "key_number/key_number.txt"));
		Assert.Equal(10, form.max_allowed);
	}

	[Fact]
	public void Clicking_a_record_shows_it_and_reading_mode_writes_it()
	{
		Start();
		Save("Dune", "Frank Herbert", "1965", "sci-fi");
		Click("D");
		Assert.Equal("sci-fi", form.tlp_detail.Controls[7].Text);
		Assert.True(form.ButtonCopy.Visible);
		Answer(form.ButtonCopy.PerformClick);
		// Reading mode holds one "Label: value" line per field.
		Assert.Equal("Title: Dune\r\nAuthor: Frank Herbert\r\nYear: 1965\r\nNotes: sci-fi\r\n", Text("Reading_mode.txt"));
	}

	[Fact]
	public void Attach_copies_the_file_beside_the_record_and_a_click_opens_it()
	{
		Start();
		string file = home + "cover.txt";
		File.WriteAllText(file, "cover");
		Fill("Dune", "Frank Herbert", "1965");
		// The file dialog gets the path and is opened, then the success message is answered.
		Answer(form.ButtonAttach.PerformClick, file + ">Open", "OK");
		Assert.Equal("cover", File.ReadAllText(form.subdir + "Dune Frank Herbert 1965 cover.txt"));
		Assert.Equal("Attachment", form.ListView1.Items[0].SubItems[1].Text);
		// The only row is the attachment, so the click opens it instead of loading fields.
		Click("D");
	}

	[Fact]
	public void Delete_removes_the_checked_records()
	{
		Start();
		Save("Dune", "Frank Herbert", "1965");
		Save("Emma", "Jane Austen", "1815");
		Check("Dune");
		Answer(form.ButtonDelete.PerformClick, "Yes");
		Assert.Equal(new[] { "Emma Jane Austen 1815.xml" }, Directory.GetFiles(form.subdir).Select(Path.GetFileName));
	}

	[Fact]
	public void Print_writes_the_checked_records()
	{
		Start();
		Save("Dune", "Frank Herbert", "1965");
		Save("Emma", "Jane Austen", "1815");
		Check("Dune", "Emma");
		Answer(form.PrintCurrentRecordToolStripMenuItem.PerformClick);
		// Newlines are normalized so the assertions hold on any platform.
		string text = Text("Print_Selections.txt").Replace(Environment.NewLine, "\r\n");
		Assert.StartsWith("Books", text);
		Assert.Contains("Title: Dune\r\nAuthor: Frank Herbert\r\nYear: 1965\r\nNotes: \r\n", text);
		Assert.Contains("Title: Emma\r\n", text);
	}

	[Fact]
	public void Print_All_Records_shows_every_record_and_deletes_nothing()
	{
		Start();
		Save("Dune", "Frank Herbert", "1965");
		Save("Emma", "Jane Austen", "1815");
		Check("Dune");
		Answer(form.PrintAllRecordsToolStripMenuItem.PerformClick);
		string html = Text("showall.html");
		Assert.Contains("<tr><th>Title</th><th>Author</th><th>Year</th><th>Notes</th></tr>", html);
		Assert.Contains(">Dune<", html);
		Assert.Contains(">Emma<", html);
		Assert.Equal(2, Directory.GetFiles(form.subdir).Length);
	}

	[Fact]
	public void Export_writes_the_checked_records_only()
	{
		Start();
		Save("Dune", "Frank Herbert", "1965");
		Save("Emma", "Jane Austen", "1815");
		Check("Emma");
		Answer(form.ButtonAllData.PerformClick);
		string html = Text("exportall.html");
		Assert.Contains(">Emma<", html);
		Assert.DoesNotContain(">Dune<", html);
	}

	[Fact]
	public void Email_attaches_the_checked_records_to_an_Outlook_mail()
	{
		Start();
		Save("Dune", "Frank Herbert", "1965");
		Check("Dune");
		StringWriter output = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetOut(output);
		Answer(form.ButtonEmail.PerformClick, "Yes");
		Console.SetOut(stdout);
		Assert.Contains("Title: Dune", File.ReadAllText(form.subdirkey + "Books.txt"));
		Assert.Contains("Attachment: " + form.subdirkey + "Books.txt", output.ToString());
	}

	[Fact]
	public void Checked_item_buttons_want_a_checked_item()
	{
		Start();
		Save("Dune", "Frank Herbert", "1965");
		foreach (Button button in new[] { form.ButtonPrint, form.ButtonAllData, form.ButtonEmail, form.ButtonDelete })
		{
			// Each button shows only the message asking for a checked item.
			Answer(button.PerformClick, "OK");
		}
		Assert.False(File.Exists(form.maindirprint + "Print_Selections.txt") || File.Exists(form.maindirprint + "exportall.html") || File.Exists(form.subdirkey + "Books.txt"));
		Assert.Single(Directory.GetFiles(form.subdir));
	}

	[Fact]
	public void Encryption_needs_a_password()
	{
		Start();
		form.chkbox_enc.Checked = true;
		Save("Dune", "Frank Herbert", "1965");
		// Encryption without a password writes nothing.
		Assert.Empty(Directory.GetFiles(form.subdir));
	}

	[Fact]
	public void Password_encrypts_records_and_guards_the_start()
	{
		Start();
		Answer(form.SetPasswordToolStripMenuItem.PerformClick, "secret>OK", "OK");
		form.chkbox_enc.Checked = true;
		Save("Dune", "Frank Herbert", "1965");
		form.chkbox_enc.Checked = false;
		Save("Emma", "Jane Austen", "1815");
		// The encrypted record holds Base64 in place of the title.
		Assert.DoesNotContain("Dune", File.ReadAllText(form.subdir + "Dune Frank Herbert 1965.xml"));
		Assert.Contains("<Title>Emma</Title>", File.ReadAllText(form.subdir + "Emma Jane Austen 1815.xml"));
		Check("Dune");
		Answer(form.ButtonAllData.PerformClick);
		// Export decrypts it because the marker exists and the password is set.
		Assert.Contains(">Dune<", Text("exportall.html"));
		// A wrong password is refused with a message and the form closes.
		Start("wrong>OK", "OK");
		Assert.False(form.Visible);
		Start("secret>OK");
		Click("D");
		Assert.Equal("Dune", form.tlp_detail.Controls[1].Text);
	}

	[Fact]
	public void Exit_asks_first()
	{
		Start();
		// Cancel keeps the window open; OK closes and disposes it.
		Answer(form.ExitToolStripMenuItem.PerformClick, "Cancel");
		Assert.True(form.Visible);
		Answer(form.ExitToolStripMenuItem.PerformClick, "OK");
		Assert.True(form.IsDisposed);
	}
}
