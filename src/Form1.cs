/*
 * Holds the main window's shared state and its core logic: opening the data root, listing an App's
 * files, the record limit and keys, and encryption. On load, the data root under the user's
 * documents folder is created from the bundled data folder and a stored password is checked. One
 * tree node is then added per App folder, and selecting a node sets subdir and subdirkey, which
 * every file operation uses. is_valid_key checks keys arithmetically, and record values are
 * encrypted with Triple DES keyed from the MD5 hash of password.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Data_Tracking_App
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Documents folder with a trailing slash. Every other path is built on it, and the tests
		/// replace it before the form loads.
		/// </summary>
		public string dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/";

		public string maindirprint;

		public string subdir;

		public string subdirkey;

		public string main_app = "";

		public string main_LabelApp = "";

		public string default_node;

		public string cust_info = "";

		/// <summary>
		/// The record file name a handler last worked on; each handler sets it before use.
		/// </summary>
		public string only_filename_data;

		public string for_clipboard = "";

		public string password = "";

		/// <summary>
		/// Multiplier and divisor used by is_valid_key.
		/// </summary>
		public int key_num = 7919;

		public int key_den = 1000;

		/// <summary>
		/// 10, or 20 when key_number.txt holds a valid key; set by set_max_allowed.
		/// </summary>
		public int max_allowed;

		public bool valid_key;

		/// <summary>
		/// Index of the ListView column that fill_list sorts by; 0 is the file name.
		/// </summary>
		public int sort_col = 0;

		public int sort_num;

		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Order matters here. The data root must exist before key_number is created, the password
		/// must match before anything is listed, and max_allowed must be set before the first node
		/// is selected, because that selection loads the first App.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			maindirprint = dir + "EvraNo Data Tracking Apps v3/";
			if (!Directory.Exists(maindirprint))
			{
				// The bundled data folder is copied only on first run, so an existing root is
				// never overwritten.
				Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), maindirprint);
			}
			Directory.CreateDirectory(maindirprint + "key_number");
			if (File.Exists(maindirprint + "key_number/password.txt"))
			{
				// The typed password stays in password and is used for decrypting. A wrong one
				// closes the form before any App loads.
				password = Interaction.InputBox("Please enter your password.", "Password");
				if (Operators.CompareString(password, File.ReadAllText(maindirprint + "key_number/password.txt"), TextCompare: false) != 0)
				{
					Interaction.MsgBox("Invalid password.");
					Close();
					return;
				}
			}
			set_max_allowed();
			string[] directories = Directory.GetDirectories(maindirprint);
			Array.Sort(directories);
			foreach (string path in directories)
			{
				if (Operators.CompareString(Path.GetFileName(path), "key_number", TextCompare: false) != 0)
				{
					// Nodes are named "1", "2" and so on in sorted folder order, and GetNode and
					// Form2 rely on these names. key_number holds settings, not records, so it
					// gets no node.
					TreeView1.Nodes.Add((TreeView1.Nodes.Count + 1).ToString(), Path.GetFileName(path));
				}
			}
			// Selecting the first node raises TreeView1_AfterSelect, which loads that App.
			TreeView1.SelectedNode = TreeView1.Nodes[0];
		}

		private void TreeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			main_app = e.Node.Name + " - " + e.Node.Text;
			main_LabelApp = e.Node.Text;
			LabelApp.Text = e.Node.Text;
			// subdir must be set before fill_list, which lists it.
			subdir = maindirprint + e.Node.Text + "/";
			subdirkey = subdir + "key/";
			show_empty_form();
			fill_list();
			display_wb1();
		}

		public TreeNode GetNode(string name, TreeNodeCollection nodes)
		{
			TreeNode[] found = nodes.Find(name, searchAllChildren: true);
			return (found.Length > 0) ? found[0] : null;
		}

		/// <summary>
		/// Lists every file directly in subdir, so the enc and key folders never become rows. The
		/// search is a case-insensitive substring match on the whole file name, tag included.
		/// Example: "t1_tg_c c c note.txt" becomes the name "c c c note.txt", type Attachment and
		/// tag "t1".
		/// </summary>
		public void fill_list()
		{
			List<ListViewItem> list = new List<ListViewItem>();
			foreach (string path in Directory.GetFiles(subdir))
			{
				string text = Path.GetFileName(path);
				if (text.IndexOf(TextBoxSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					string tag = "";
					int tag_end = text.IndexOf("_tg_");
					if (tag_end >= 0)
					{
						tag = text.Substring(0, tag_end);
						text = text.Substring(tag_end + 4);
					}
					list.Add(new ListViewItem(new string[4]
					{
						text,
						(Operators.CompareString(Path.GetExtension(path), ".xml", TextCompare: false) == 0) ? "Record" : "Attachment",
						tag,
						File.GetLastWriteTime(path).ToString("yyyy/MM/dd HH:mm:ss")
					}));
				}
			}
			// Ordinal comparison. For column 3, the timestamp format makes this order
			// chronological.
			list.Sort((ListViewItem a, ListViewItem b) => string.CompareOrdinal(a.SubItems[sort_col].Text, b.SubItems[sort_col].Text));
			ListView1.Items.Clear();
			ListView1.Items.AddRange(list.ToArray());
		}

		private bool is_valid_key(string value)
		{
			// Multiplies the first 5 digits by key_num, divides by key_den, rounds, and compares
			// the result with the last 6 digits. Example: "12345678901" gives 12345 * 7919 =
			// 97760055, then / 1000 = 97760.055, rounded 97760. That is not 678901, so the key is
			// rejected. The product stays below 800,000,000 and fits an int.
			return Versioned.IsNumeric(value) && value.Length == 11 && Math.Round((double)(Conversions.ToInteger(value.Substring(0, 5)) * key_num) / (double)key_den) == (double)Conversions.ToInteger(value.Substring(5, 6));
		}

		public void set_max_allowed()
		{
			string path = maindirprint + "key_number/key_number.txt";
			max_allowed = (File.Exists(path) && is_valid_key(File.ReadAllText(path).Trim())) ? 20 : 10;
		}

		private void check_key()
		{
			// The App may save while its XML count is below max_allowed. With 10 records and a
			// limit of 10, the test 10 < 10 fails, and a valid key.txt is then needed.
			valid_key = Directory.GetFiles(subdir, "*.xml").Length < max_allowed || (File.Exists(subdirkey + "key.txt") && is_valid_key(File.ReadAllText(subdirkey + "key.txt").Trim()));
			if (!valid_key)
			{
				Interaction.MsgBox("The limit of " + max_allowed.ToString() + " data records has been reached for this App. Please unlock this App to add more data records.");
				ButtonUnlock_Click();
			}
		}

		private void ListView1_Click(object sender, EventArgs e)
		{
			// Attachments open in their own program; records are loaded into the detail fields.
			ListViewItem listViewItem = ListView1.SelectedItems[0];
			string text = (Operators.CompareString(listViewItem.SubItems[2].Text, "", TextCompare: false) == 0) ? listViewItem.Text : (listViewItem.SubItems[2].Text + "_tg_" + listViewItem.Text);
			if (Operators.CompareString(listViewItem.SubItems[1].Text, "Record", TextCompare: false) != 0)
			{
				open_file(subdir + text);
				return;
			}
			show_empty_form();
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(subdir + text);
			XmlNode documentElement = xmlDocument.DocumentElement;
			// Values are decrypted only when the enc/ marker exists and a password is set;
			// otherwise they show as stored.
			bool decrypt = File.Exists(subdir + "enc/" + text) && Operators.CompareString(password, "", TextCompare: false) > 0;
			for_clipboard = "";
			for (int i = 0; i < documentElement.ChildNodes.Count; i++)
			{
				string value = documentElement.ChildNodes[i].InnerText;
				if (decrypt)
				{
					value = SymmetricDecryption(value);
				}
				// Value i goes into the value control of the i-th label/value pair.
				tlp_detail.Controls[i * 2 + 1].Text = value;
				for_clipboard = for_clipboard + Strings.Replace(documentElement.ChildNodes[i].Name, "_", " ") + ": " + value + "\r\n";
			}
			ButtonCopy.Visible = true;
		}

		private TripleDESCryptoServiceProvider triple_des()
		{
			TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
			// The MD5 hash gives a 16-byte key from a password of any length. The same password
			// always gives the same key, which decryption relies on.
			tripleDES.Key = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(password));
			tripleDES.Mode = CipherMode.ECB;
			tripleDES.Padding = PaddingMode.PKCS7;
			return tripleDES;
		}

		public string SymmetricEncryption(string text)
		{
			if (!chkbox_enc.Checked || Operators.CompareString(password, "", TextCompare: false) == 0)
			{
				return text;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			// Returns Base64 so the cipher bytes fit in XML text.
			return Convert.ToBase64String(triple_des().CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
		}

		public string SymmetricDecryption(string text)
		{
			// Throws FormatException on text that is not Base64.
			byte[] bytes = Convert.FromBase64String(text);
			return Encoding.UTF8.GetString(triple_des().CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
		}

		private void SetPasswordToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string value = Interaction.InputBox("Please enter a password.", "Set Password");
			// An empty answer, including a cancelled prompt, changes nothing. The password goes to
			// password.txt, so Form1_Load asks for it on every later start.
			if (Operators.CompareString(value, "", TextCompare: false) > 0)
			{
				password = value;
				File.WriteAllText(maindirprint + "key_number/password.txt", value);
				Interaction.MsgBox("Password has been set.");
			}
		}

		// Mono's shell-execute never opens a document, so on Unix the desktop's xdg-open is started instead.
		public static void open_file(string path)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				// The path is quoted so a path with spaces reaches xdg-open as one argument.
				Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
			}
			else
			{
				Process.Start(path);
			}
		}
	}
}
