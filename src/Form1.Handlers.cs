/*
 * Button and menu handlers of the main window, all working on the files of the App folder held in
 * subdir. Each record is an XML file named from its first three field values, optionally prefixed
 * by a tag and "_tg_". List rows keep that tag in column 2, so every handler rebuilds the real
 * file name from the row before touching disk. An empty file of the same name under enc/ marks a
 * record as encrypted, and readers decrypt only when that marker exists and a password is set.
 * Saving runs check_key first, while print, email and export write text or HTML and then hand the
 * file to open_file or Outlook.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Data_Tracking_App
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Deletes the files behind the checked rows, with their enc/ markers, after a confirmation
		/// whose default button is No, then reloads the list.
		/// </summary>
		private void ButtonDelete_Click(object sender, EventArgs e)
		{
			if (ListView1.CheckedItems.Count > 0)
			{
				if (MessageBox.Show("Delete Checked Data records? Please Confirm.", "Delete data records", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					int num = 0;
					// The list is only refilled after the loop, so CheckedItems keeps the same
					// rows while their files are deleted.
					int num2 = ListView1.CheckedItems.Count - 1;
					for (int i = num; i <= num2; i = checked(i + 1))
					{
						string text;
						// An empty tag column means the file has no tag prefix. Example: tag "t1"
						// and name "c c c note.txt" give the file "t1_tg_c c c note.txt".
						if (Operators.CompareString(ListView1.CheckedItems[i].SubItems[2].Text, "", TextCompare: false) == 0)
						{
							text = ListView1.CheckedItems[i].Text;
						}
						else
						{
							text = ListView1.CheckedItems[i].SubItems[2].Text + "_tg_" + ListView1.CheckedItems[i].Text;
						}
						// only_filename_data is shared with the other handlers; here it names the
						// enc/ marker, which has the same file name as the record.
						only_filename_data = text;
						File.Delete(subdir + text);
						// Only records saved encrypted have a marker.
						if (File.Exists(subdir + "enc/" + only_filename_data))
						{
							File.Delete(subdir + "enc/" + only_filename_data);
						}
					}
					// Rebuilds the rows from disk so the deleted files disappear.
					fill_list();
				}
			}
			else
			{
				Interaction.MsgBox("Please check at least 1 item from the list below and try again.");
			}
		}

		/// <summary>
		/// Asks for a per-App key and sets valid_key. check_key calls this when the record limit is
		/// reached, and ButtonSave_Click reads valid_key right after check_key returns.
		/// </summary>
		private void ButtonUnlock_Click()
		{
			string value = Interaction.InputBox("Please enter your unlock key.\r\n\r\nKey can be purchased for a few dollars per App from http://www.EvraNo.com", "Unlock " + LabelApp.Text);
			// is_valid_key repeats this shape test; failing it here gives the same "Invalid key."
			// answer without any arithmetic.
			if (Versioned.IsNumeric(value) && value.Length == 11)
			{
				if (!is_valid_key(value))
				{
					Interaction.MsgBox("Invalid key.");
					valid_key = false;
				}
				else
				{
					// A key.txt that already exists is kept as it is, and valid_key still becomes
					// true for this save. subdir + "key/" is the same folder as subdirkey.
					if (!File.Exists(subdirkey + "key.txt"))
					{
						if (!Directory.Exists(subdir + "key/"))
						{
							Directory.CreateDirectory(subdir + "key/");
						}
						FileStream s = new FileStream(subdirkey + "key.txt", FileMode.OpenOrCreate, FileAccess.Write);
						StreamWriter streamWriter = new StreamWriter(s);
						streamWriter.WriteLine(value);
						streamWriter.Close();
						s.Close();
					}
					Interaction.MsgBox("Key Accepted.");
					valid_key = true;
				}
			}
			else
			{
				Interaction.MsgBox("Invalid key.");
				valid_key = false;
			}
		}

		/// <summary>
		/// Stores a key that raises the limit for every App, in key_number.txt under the data root.
		/// Only the 11-digit numeric shape is checked here. set_max_allowed then validates the
		/// stored text, so a wrong key is still saved but leaves max_allowed at 10.
		/// </summary>
		private void Buttonlimit_Click(object sender, EventArgs e)
		{
			string value = Interaction.InputBox("Increase limit for ALL Apps upto 20 data records each, Please enter your unlock key.\r\n\r\nKey can be purchased for a few dollars from http://www.EvraNo.com", "Increase limit for ALL Apps");
			if (Versioned.IsNumeric(value) && value.Length == 11)
			{
				// Deleting first makes the new key replace the old text outright.
				// FileMode.OpenOrCreate on its own writes over an existing file without truncating
				// it.
				if (File.Exists(dir + "EvraNo Data Tracking Apps v3/key_number/key_number.txt"))
				{
					File.Delete(dir + "EvraNo Data Tracking Apps v3/key_number/key_number.txt");
				}
				FileStream s = new FileStream(dir + "EvraNo Data Tracking Apps v3/key_number/key_number.txt", FileMode.OpenOrCreate, FileAccess.Write);
				StreamWriter streamWriter = new StreamWriter(s);
				streamWriter.WriteLine(value);
				streamWriter.Close();
				s.Close();
				Interaction.MsgBox("Key has been saved");
				// Recomputes max_allowed at once so the new limit applies to the next save.
				set_max_allowed();
			}
			else
			{
				Interaction.MsgBox("Key is invalid");
			}
		}

		/// <summary>
		/// Lets the user pick an App in Form2 and then selects its tree node. Form2 leaves its
		/// choice in main_app as "Name - Text", for example "3 - Home Inventory". The text after
		/// the dash is " Home Inventory", and the part before "- " is "3", the node's Name, which
		/// GetNode looks up. Closing Form2 without a choice leaves main_app on the current App.
		/// </summary>
		private void Buttonback_Click(object sender, EventArgs e)
		{
			My.MyProject.Forms.Form2.ShowDialog();
			main_LabelApp = main_app.ToString().Substring(checked(main_app.ToString().IndexOf("-") + 1));
			default_node = main_app.ToString().Substring(0, checked(main_app.ToString().IndexOf("-") - 1));
			// Selecting the node raises TreeView1_AfterSelect, which switches subdir and reloads
			// the form for that App.
			TreeView1.SelectedNode = GetNode(default_node, TreeView1.Nodes);
			TreeView1.Select();
		}

		/// <summary>
		/// Saves the detail fields as a record. check_key must run first, because it may open the
		/// unlock prompt and it sets valid_key. If encryption is checked but no password is set,
		/// only a message is shown; the next condition is then false, so nothing is written.
		/// </summary>
		private void ButtonSave_Click(object sender, EventArgs e)
		{
			// Every character outside A-Z, a-z and 0-9 becomes a space in the file name, so
			// "sci-fi" turns into "sci fi" and the first three parts never carry a dot or a path
			// separator.
			Regex regex = new Regex("[^A-Za-z0-9]");
			check_key();
			if (valid_key)
			{
				string text;
				if (chkbox_enc.Checked && Operators.CompareString(password, "", TextCompare: false) == 0)
				{
					Interaction.MsgBox("To use the encryption feature, Password protection has to be on. Please use the menu bar on top (Settings --> Set Password) to set Password protection on or you can use the Save non-encrypted button.\rNote that encrypted data will be lost if the password is lost.");
				}
				if ((chkbox_enc.Checked && Operators.CompareString(password, "", TextCompare: false) > 0) || !chkbox_enc.Checked)
				{
					// tlp_detail holds label/value pairs, so indices 1, 3 and 5 are the first
					// three values. Example: "Dune", "Frank Herbert" and "1965" total 4 + 13 + 4 =
					// 21 characters and pass.
					if (Operators.CompareString(tlp_detail.Controls[1].Text, "", TextCompare: false) == 0 || Operators.CompareString(tlp_detail.Controls[3].Text, "", TextCompare: false) == 0 || Operators.CompareString(tlp_detail.Controls[5].Text, "", TextCompare: false) == 0 || checked(tlp_detail.Controls[1].Text.Length + tlp_detail.Controls[3].Text.Length + tlp_detail.Controls[5].Text.Length) > 200)
					{
						Interaction.MsgBox("First 3 fields are required and total cumulative length of first 3 fields should be less than 200 characters.");
					}
					else
					{
						// Stays 1 unless the user cancels the overwrite prompt.
						int write_record = 1;
						// Those values give "Dune Frank Herbert 1965.xml". The name is the
						// record's identity, so saving the same three values again targets the
						// same file.
						text = regex.Replace(tlp_detail.Controls[1].Text, " ") + " " + regex.Replace(tlp_detail.Controls[3].Text, " ") + " " + regex.Replace(tlp_detail.Controls[5].Text, " ") + ".xml";
						only_filename_data = text;
						text = subdir + text;
						// Once the fields pass, the Cancel answer at the overwrite prompt is the
						// only way to skip writing.
						if (File.Exists(text) && MessageBox.Show("Data Record already exists, Overwrite?", "File Exists", MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
						{
							write_record = 0;
						}
						else
						{
							text = regex.Replace(tlp_detail.Controls[1].Text, " ") + " " + regex.Replace(tlp_detail.Controls[3].Text, " ") + " " + regex.Replace(tlp_detail.Controls[5].Text, " ") + ".xml";
							only_filename_data = text;
							text = subdir + text;
						}
						if (write_record == 1)
						{
							// The root element is the App name, and each child element is a label
							// with spaces turned into underscores, holding the value that follows
							// that label. SymmetricEncryption returns the value unchanged unless
							// encryption is checked and a password is set.
							XmlTextWriter xmlTextWriter = new XmlTextWriter(text, null);
							xmlTextWriter.Formatting = Formatting.Indented;
							xmlTextWriter.WriteStartDocument();
							xmlTextWriter.WriteStartElement(Strings.Replace(LabelApp.Text, " ", "_"));
							int num2 = 0;
							int num3 = checked(tlp_detail.Controls.Count - 1);
							// Steps by two from label to label; Controls[i + 1] is that label's
							// value.
							for (int i = num2; i <= num3; i = checked(i + 2))
							{
								xmlTextWriter.WriteStartElement(Strings.Replace(tlp_detail.Controls[i].Text, " ", "_"));
								xmlTextWriter.WriteString(SymmetricEncryption(tlp_detail.Controls[checked(i + 1)].Text));
								xmlTextWriter.WriteEndElement();
							}
							xmlTextWriter.WriteEndElement();
							xmlTextWriter.WriteEndDocument();
							xmlTextWriter.Close();
							// The marker is an empty file with the record's name under enc/.
							// Readers test for it to choose between decrypting and showing the
							// stored text.
							if (chkbox_enc.Checked)
							{
								if (!Directory.Exists(subdir + "enc"))
								{
									Directory.CreateDirectory(subdir + "enc");
								}
								if (!File.Exists(subdir + "enc/" + only_filename_data))
								{
									XmlTextWriter enc_marker = new XmlTextWriter(subdir + "enc/" + only_filename_data, null);
									enc_marker.Close();
								}
							}
							else
							{
								// Saving unencrypted removes any old marker, so a record that used
								// to be encrypted is no longer decrypted on reading.
								if (!Directory.Exists(subdir + "enc"))
								{
									Directory.CreateDirectory(subdir + "enc");
								}
								if (File.Exists(subdir + "enc/" + only_filename_data))
								{
									File.Delete(subdir + "enc/" + only_filename_data);
								}
							}
							Interaction.MsgBox("Record added successfully");
							// Column 3 holds the "yyyy/MM/dd HH:mm:ss" timestamp, which fill_list
							// sorts ordinally. The list therefore runs by write time, oldest
							// first.
							sort_col = 3;
							sort_num = 41;
							fill_list();
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the checked records to Print_Selections.txt in the data root as "Label: value"
		/// lines under the App name, with a blank line before each record, and then opens the file.
		/// </summary>
		private void ButtonPrint_Click(object sender, EventArgs e)
		{
			if (ListView1.CheckedItems.Count > 0)
			{
				// The StreamWriter replaces any earlier Print_Selections.txt.
				StreamWriter streamWriter = new StreamWriter(maindirprint + "Print_Selections.txt");
				streamWriter.Write(LabelApp.Text);
				int num = 0;
				int num2 = checked(ListView1.CheckedItems.Count - 1);
				for (int i = num; i <= num2; i = checked(i + 1))
				{
					// Only rows whose text after the first dot is "xml" are read as records.
					// Example: "Dune Frank Herbert 1965 cover.txt" gives "txt" and is skipped.
					if (Operators.CompareString(ListView1.CheckedItems[i].Text.Substring(checked(ListView1.CheckedItems[i].Text.IndexOf(".") + 1)), "xml", TextCompare: false) == 0)
					{
						streamWriter.WriteLine();
						streamWriter.WriteLine();
						string text;
						if (Operators.CompareString(ListView1.CheckedItems[i].SubItems[2].Text, "", TextCompare: false) == 0)
						{
							text = ListView1.CheckedItems[i].Text;
						}
						else
						{
							text = ListView1.CheckedItems[i].SubItems[2].Text + "_tg_" + ListView1.CheckedItems[i].Text;
						}
						XmlDocument xmlDocument = new XmlDocument();
						// With no resolver, loading does not fetch the external DTDs or entities a
						// file names.
						xmlDocument.XmlResolver = null;
						xmlDocument.Load(subdir + text);
						only_filename_data = text;
						XmlNode documentElement = xmlDocument.DocumentElement;
						int num3 = 0;
						int num4 = checked(documentElement.ChildNodes.Count - 1);
						for (int j = num3; j <= num4; j = checked(j + 1))
						{
							// Element names turn back into labels by replacing underscores with
							// spaces.
							streamWriter.Write(Strings.Replace(documentElement.ChildNodes.Item(j).Name.ToString(), "_", " ") + ": ");
							if (File.Exists(subdir + "enc/" + only_filename_data))
							{
								// An encrypted record read without a password is written as its
								// stored Base64 text.
								if (Operators.CompareString(password, "", TextCompare: false) > 0)
								{
									streamWriter.WriteLine(SymmetricDecryption(documentElement.ChildNodes.Item(j).InnerText.ToString()));
								}
								else
								{
									streamWriter.WriteLine(documentElement.ChildNodes.Item(j).InnerText.ToString());
								}
							}
							else
							{
								streamWriter.WriteLine(documentElement.ChildNodes.Item(j).InnerText.ToString());
							}
						}
					}
				}
				streamWriter.Close();
				// open_file hands the text file to the desktop's default program.
				open_file(maindirprint + "Print_Selections.txt");
			}
			else
			{
				Interaction.MsgBox("Please check at least 1 item from the list below and try again.");
			}
		}

		/// <summary>
		/// Builds the same text as ButtonPrint_Click, but into "&lt;App name&gt;.txt" in the App's
		/// key folder. When the user confirms Outlook is present, that file goes to
		/// send_outlook_msg as an attachment.
		/// </summary>
		private void ButtonEmail_Click(object sender, EventArgs e)
		{
			if (ListView1.CheckedItems.Count > 0)
			{
				StreamWriter streamWriter = new StreamWriter(subdirkey + LabelApp.Text + ".txt");
				streamWriter.Write(LabelApp.Text);
				int num = 0;
				int num2 = checked(ListView1.CheckedItems.Count - 1);
				for (int i = num; i <= num2; i = checked(i + 1))
				{
					if (Operators.CompareString(ListView1.CheckedItems[i].Text.Substring(checked(ListView1.CheckedItems[i].Text.IndexOf(".") + 1)), "xml", TextCompare: false) == 0)
					{
						streamWriter.WriteLine();
						streamWriter.WriteLine();
						string text;
						if (Operators.CompareString(ListView1.CheckedItems[i].SubItems[2].Text, "", TextCompare: false) == 0)
						{
							text = ListView1.CheckedItems[i].Text;
						}
						else
						{
							text = ListView1.CheckedItems[i].SubItems[2].Text + "_tg_" + ListView1.CheckedItems[i].Text;
						}
						XmlDocument xmlDocument = new XmlDocument();
						xmlDocument.XmlResolver = null;
						xmlDocument.Load(subdir + text);
						only_filename_data = text;
						XmlNode documentElement = xmlDocument.DocumentElement;
						int num3 = 0;
						int num4 = checked(documentElement.ChildNodes.Count - 1);
						for (int j = num3; j <= num4; j = checked(j + 1))
						{
							streamWriter.Write(Strings.Replace(documentElement.ChildNodes.Item(j).Name.ToString(), "_", " ") + ": ");
							if (File.Exists(subdir + "enc/" + only_filename_data))
							{
								if (Operators.CompareString(password, "", TextCompare: false) > 0)
								{
									streamWriter.WriteLine(SymmetricDecryption(documentElement.ChildNodes.Item(j).InnerText.ToString()));
								}
								else
								{
									streamWriter.WriteLine(documentElement.ChildNodes.Item(j).InnerText.ToString());
								}
							}
							else
							{
								streamWriter.WriteLine(documentElement.ChildNodes.Item(j).InnerText.ToString());
							}
						}
					}
				}
				// Closing before send_outlook_msg makes the attached file complete.
				streamWriter.Close();
				if (Interaction.MsgBox("Outlook 2007 or greater exists on PC?", MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
				{
					send_outlook_msg();
				}
				else
				{
					Interaction.MsgBox("Email option is only available with Outlook 2007 or greater. Use the Print Checked button and then email the file generated.");
				}
			}
			else
			{
				Interaction.MsgBox("Please check at least 1 item from the list below and try again.");
			}
		}

		/// <summary>
		/// Opens a new Outlook mail with an empty subject and body and the exported file attached,
		/// and displays it for the user to address and send.
		/// </summary>
		public void send_outlook_msg()
		{
			Microsoft.Office.Interop.Outlook.ApplicationClass applicationClass = new Microsoft.Office.Interop.Outlook.ApplicationClass();
			Microsoft.Office.Interop.Outlook.MailItem mailItem = (Microsoft.Office.Interop.Outlook.MailItem)applicationClass.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
			mailItem.Subject = "";
			mailItem.Attachments.Add(subdirkey + LabelApp.Text + ".txt");
			mailItem.Body = "";
			mailItem.Display();
		}

		/// <summary>
		/// Copies a chosen file next to the record named by the first three fields, so the
		/// attachment shares the record's base name. Example: those fields and a chosen cover.txt
		/// give "Dune Frank Herbert 1965 cover.txt".
		/// </summary>
		private void ButtonAttach_Click(object sender, EventArgs e)
		{
			if (Operators.CompareString(tlp_detail.Controls[1].Text, "", TextCompare: false) == 0 || Operators.CompareString(tlp_detail.Controls[3].Text, "", TextCompare: false) == 0 || Operators.CompareString(tlp_detail.Controls[5].Text, "", TextCompare: false) == 0)
			{
				Interaction.MsgBox("First 3 fields are required");
				return;
			}
			Regex regex = new Regex("[^A-Za-z0-9]");
			string attachment_path = subdir + regex.Replace(tlp_detail.Controls[1].Text, " ") + " " + regex.Replace(tlp_detail.Controls[3].Text, " ") + " " + regex.Replace(tlp_detail.Controls[5].Text, " ");
			OpenFileDialog openFileDialog = new OpenFileDialog();
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// .xml is refused because fill_list lists every .xml file as a Record, and the
				// other handlers would then load it as one.
				if (Operators.CompareString(openFileDialog.FileName.Substring(checked(openFileDialog.FileName.LastIndexOf(".") + 1)), "xml", TextCompare: false) == 0)
				{
					Interaction.MsgBox("Attachments cannot be .xml files.");
					return;
				}
				// Keeps only the chosen file's own name, after its last directory separator.
				attachment_path = attachment_path + " " + openFileDialog.FileName.Substring(checked(openFileDialog.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1));
				// An existing file of the same name is never overwritten; the user is told
				// instead.
				if (!File.Exists(attachment_path))
				{
					File.Copy(openFileDialog.FileName, attachment_path);
					fill_list();
					Interaction.MsgBox("File Attached successfully");
				}
				else
				{
					Interaction.MsgBox("File Already exists as an attachment to this record, please select a different data record if needed.");
				}
			}
		}

		/// <summary>
		/// Writes every record of the App, checked or not, as one HTML table in showall.html and
		/// opens it. The header row comes from the element names of the first record found. It
		/// lines up with later records only when they hold the same fields in the same order.
		/// </summary>
		private void buttonall_click()
		{
			int first_record = 1;
			if (ListView1.Items.Count > 0)
			{
				StreamWriter streamWriter = new StreamWriter(maindirprint + "showall.html");
				int num2 = 0;
				int num3 = checked(ListView1.Items.Count - 1);
				for (int i = num2; i <= num3; i = checked(i + 1))
				{
					if (Operators.CompareString(ListView1.Items[i].Text.Substring(checked(ListView1.Items[i].Text.IndexOf(".") + 1)), "xml", TextCompare: false) == 0)
					{
						string text;
						if (Operators.CompareString(ListView1.Items[i].SubItems[2].Text, "", TextCompare: false) == 0)
						{
							text = ListView1.Items[i].Text;
						}
						else
						{
							text = ListView1.Items[i].SubItems[2].Text + "_tg_" + ListView1.Items[i].Text;
						}
						XmlDocument xmlDocument = new XmlDocument();
						xmlDocument.XmlResolver = null;
						xmlDocument.Load(subdir + text);
						only_filename_data = text;
						XmlNode documentElement = xmlDocument.DocumentElement;
						// first_record starts at 1 and becomes 2 after the header, so the page
						// head and header row are written only once.
						if (first_record == 1)
						{
							streamWriter.Write("<html><head><title>" + LabelApp.Text + "</title></head><body><table border=1>");
							streamWriter.Write(LabelApp.Text);
							streamWriter.WriteLine();
							streamWriter.Write("<tr>");
							int num4 = 0;
							int num5 = checked(documentElement.ChildNodes.Count - 1);
							for (int j = num4; j <= num5; j = checked(j + 1))
							{
								streamWriter.Write("<th>" + Strings.Replace(documentElement.ChildNodes.Item(j).Name.ToString(), "_", " ") + "</th>");
							}
							streamWriter.Write("</tr>");
							first_record = checked(first_record + 1);
						}
						streamWriter.Write("<tr>");
						int num6 = 0;
						int num7 = checked(documentElement.ChildNodes.Count - 1);
						for (int k = num6; k <= num7; k = checked(k + 1))
						{
							// Each cell follows the same marker and password rule as the text
							// print.
							if (File.Exists(subdir + "enc/" + only_filename_data))
							{
								if (Operators.CompareString(password, "", TextCompare: false) > 0)
								{
									streamWriter.WriteLine("<td valign=top>" + SymmetricDecryption(documentElement.ChildNodes.Item(k).InnerText.ToString()) + "</td>");
								}
								else
								{
									streamWriter.WriteLine("<td valign=top>" + documentElement.ChildNodes.Item(k).InnerText.ToString() + "</td>");
								}
							}
							else
							{
								streamWriter.WriteLine("<td valign=top>" + documentElement.ChildNodes.Item(k).InnerText.ToString() + "</td>");
							}
						}
						streamWriter.Write("</tr>");
					}
				}
				streamWriter.Write("</table></body></html>");
				streamWriter.Close();
				open_file(maindirprint + "showall.html");
			}
			else
			{
				Interaction.MsgBox("No data records available for this App.");
			}
		}

		/// <summary>
		/// Works like buttonall_click, but only for the checked rows and into exportall.html.
		/// </summary>
		private void ButtonAllData_Click(object sender, EventArgs e)
		{
			int first_record = 1;
			if (ListView1.CheckedItems.Count > 0)
			{
				StreamWriter streamWriter = new StreamWriter(maindirprint + "exportall.html");
				int num2 = 0;
				int num3 = checked(ListView1.CheckedItems.Count - 1);
				for (int i = num2; i <= num3; i = checked(i + 1))
				{
					if (Operators.CompareString(ListView1.CheckedItems[i].Text.Substring(checked(ListView1.CheckedItems[i].Text.IndexOf(".") + 1)), "xml", TextCompare: false) == 0)
					{
						string text;
						if (Operators.CompareString(ListView1.CheckedItems[i].SubItems[2].Text, "", TextCompare: false) == 0)
						{
							text = ListView1.CheckedItems[i].Text;
						}
						else
						{
							text = ListView1.CheckedItems[i].SubItems[2].Text + "_tg_" + ListView1.CheckedItems[i].Text;
						}
						XmlDocument xmlDocument = new XmlDocument();
						xmlDocument.XmlResolver = null;
						xmlDocument.Load(subdir + text);
						only_filename_data = text;
						XmlNode documentElement = xmlDocument.DocumentElement;
						if (first_record == 1)
						{
							streamWriter.Write("<html><head><title>" + LabelApp.Text + "</title></head><body><table border=1>");
							streamWriter.Write(LabelApp.Text);
							streamWriter.WriteLine();
							streamWriter.Write("<tr>");
							int num4 = 0;
							int num5 = checked(documentElement.ChildNodes.Count - 1);
							for (int j = num4; j <= num5; j = checked(j + 1))
							{
								streamWriter.Write("<th>" + Strings.Replace(documentElement.ChildNodes.Item(j).Name.ToString(), "_", " ") + "</th>");
							}
							streamWriter.Write("</tr>");
							first_record = checked(first_record + 1);
						}
						streamWriter.Write("<tr>");
						int num6 = 0;
						int num7 = checked(documentElement.ChildNodes.Count - 1);
						for (int k = num6; k <= num7; k = checked(k + 1))
						{
							if (File.Exists(subdir + "enc/" + only_filename_data))
							{
								if (Operators.CompareString(password, "", TextCompare: false) > 0)
								{
									streamWriter.WriteLine("<td valign=top>" + SymmetricDecryption(documentElement.ChildNodes.Item(k).InnerText.ToString()) + "</td>");
								}
								else
								{
									streamWriter.WriteLine("<td valign=top>" + documentElement.ChildNodes.Item(k).InnerText.ToString() + "</td>");
								}
							}
							else
							{
								streamWriter.WriteLine("<td valign=top>" + documentElement.ChildNodes.Item(k).InnerText.ToString() + "</td>");
							}
						}
						streamWriter.Write("</tr>");
					}
				}
				streamWriter.Write("</table></body></html>");
				streamWriter.Close();
				open_file(maindirprint + "exportall.html");
			}
			else
			{
				Interaction.MsgBox("Please check at least 1 item from the list below and try again.");
			}
		}

		/// <summary>
		/// Writes for_clipboard, the text that ListView1_Click built for the last clicked record,
		/// to Reading_mode.txt and opens it.
		/// </summary>
		private void ButtonCopy_Click(object sender, EventArgs e)
		{
			StreamWriter streamWriter = new StreamWriter(maindirprint + "Reading_mode.txt");
			streamWriter.Write(for_clipboard);
			streamWriter.Close();
			open_file(maindirprint + "Reading_mode.txt");
		}

		private void ButtonGo_Click(object sender, EventArgs e)
		{
			fill_list();
		}

		/// <summary>
		/// Checks or unchecks every row by late binding on the item's Checked property.
		/// </summary>
		private void CheckBox2_CheckedChanged(object sender, EventArgs e)
		{
			if (CheckBox2.Checked)
			{
				IEnumerator enumerator = default(IEnumerator);
				try
				{
					enumerator = ListView1.Items.GetEnumerator();
					while (enumerator.MoveNext())
					{
						object current = enumerator.Current;
						NewLateBinding.LateSet(RuntimeHelpers.GetObjectValue(current), null, "checked", new object[1]
						{
							true
						}, null, null);
					}
					// Returning inside try still runs the finally, and it keeps the unchecking
					// loop below from running.
					return;
				}
				finally
				{
					if (enumerator is IDisposable)
					{
						(enumerator as IDisposable).Dispose();
					}
				}
			}
			IEnumerator enumerator2 = default(IEnumerator);
			try
			{
				enumerator2 = ListView1.Items.GetEnumerator();
				while (enumerator2.MoveNext())
				{
					object current2 = enumerator2.Current;
					NewLateBinding.LateSet(RuntimeHelpers.GetObjectValue(current2), null, "checked", new object[1]
					{
						false
					}, null, null);
				}
			}
			finally
			{
				if (enumerator2 is IDisposable)
				{
					(enumerator2 as IDisposable).Dispose();
				}
			}
		}

		/// <summary>
		/// Clears the search text and unchecks every row before reloading, so fill_list lists every
		/// file again.
		/// </summary>
		private void ButtonShowAll_Click(object sender, EventArgs e)
		{
			TextBoxSearch.Text = "";
			IEnumerator enumerator = default(IEnumerator);
			try
			{
				enumerator = ListView1.Items.GetEnumerator();
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					NewLateBinding.LateSet(RuntimeHelpers.GetObjectValue(current), null, "checked", new object[1]
					{
						false
					}, null, null);
				}
			}
			finally
			{
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
			}
			fill_list();
		}

		private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Quits only after the user answers OK; Cancel leaves the window open.
			if (Interaction.MsgBox("If all data has been saved, please click ok to quit", MsgBoxStyle.OkCancel, "Exit Data Tracking Apps") == MsgBoxResult.Ok)
			{
				Close();
				Application.Exit();
			}
		}

		private void PrintCurrentRecordToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The menu item reuses the checked-rows print.
			ButtonPrint_Click(sender, e);
		}

		private void PrintAllRecordsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The menu item prints all rows, checked or not.
			buttonall_click();
		}
	}
}
