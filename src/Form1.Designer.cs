namespace Data_Tracking_App
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.ApplicationServices;
    using Microsoft.VisualBasic.CompilerServices;
    using Microsoft.VisualBasic.Devices;
    using Microsoft.VisualBasic.FileIO;
    using Microsoft.VisualBasic.MyServices;
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml;

    public partial class Form1 : Form
    {
        internal MenuStrip MenuStrip1;
        internal ToolStripMenuItem PrintCurrentRecordToolStripMenuItem;
        internal ToolStripMenuItem PrintAllRecordsToolStripMenuItem;
        internal ToolStripMenuItem ExitToolStripMenuItem;
        internal ToolStripMenuItem SetPasswordToolStripMenuItem;
        internal TreeView TreeView1;
        internal SplitContainer SplitContainer4;
        internal FlowLayoutPanel FlowLayoutPanel1;
        internal FlowLayoutPanel FlowLayoutPanel2;
        internal System.Windows.Forms.Label LabelApp;
        internal Button Buttonback;
        internal Button ButtonSave;
        internal CheckBox chkbox_enc;
        internal Button ButtonAttach;
        internal Button ButtonCopy;
        internal Button Buttonlimit;
        internal TableLayoutPanel tlp_detail;
        internal TextBox TextBoxSearch;
        internal Button ButtonGo;
        internal Button ButtonShowAll;
        internal CheckBox CheckBox2;
        internal Button ButtonDelete;
        internal Button ButtonPrint;
        internal Button ButtonAllData;
        internal Button ButtonEmail;
        internal ListView ListView1;

        private void InitializeComponent()
        {
            PrintCurrentRecordToolStripMenuItem = new ToolStripMenuItem("Print Current Record", null, PrintCurrentRecordToolStripMenuItem_Click);
            PrintAllRecordsToolStripMenuItem = new ToolStripMenuItem("Print All Records", null, PrintAllRecordsToolStripMenuItem_Click);
            ExitToolStripMenuItem = new ToolStripMenuItem("Exit", null, ExitToolStripMenuItem_Click);
            SetPasswordToolStripMenuItem = new ToolStripMenuItem("Set Password", null, SetPasswordToolStripMenuItem_Click);
            MenuStrip1 = new MenuStrip();
            MenuStrip1.Items.Add(new ToolStripMenuItem("File", null, PrintCurrentRecordToolStripMenuItem, PrintAllRecordsToolStripMenuItem, ExitToolStripMenuItem));
            MenuStrip1.Items.Add(new ToolStripMenuItem("Settings", null, SetPasswordToolStripMenuItem));
            TreeView1 = new TreeView { Dock = DockStyle.Left, Width = 170, HideSelection = false };
            TreeView1.AfterSelect += TreeView1_AfterSelect;

            LabelApp = new System.Windows.Forms.Label { AutoSize = true, Font = new System.Drawing.Font("Arial", 12.0f, System.Drawing.FontStyle.Bold), Margin = new Padding(3, 8, 3, 3) };
            Buttonback = new Button { Text = "List of Apps", AutoSize = true };
            Buttonback.Click += Buttonback_Click;
            ButtonSave = new Button { Text = "Save", AutoSize = true };
            ButtonSave.Click += ButtonSave_Click;
            chkbox_enc = new CheckBox { Text = "Encrypt", AutoSize = true };
            ButtonAttach = new Button { Text = "Attach File", AutoSize = true };
            ButtonAttach.Click += ButtonAttach_Click;
            ButtonCopy = new Button { Text = "Reading Mode", AutoSize = true, Visible = false };
            ButtonCopy.Click += ButtonCopy_Click;
            Buttonlimit = new Button { Text = "Increase Limit", AutoSize = true };
            Buttonlimit.Click += Buttonlimit_Click;
            FlowLayoutPanel1 = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            FlowLayoutPanel1.Controls.AddRange(new Control[] { LabelApp, Buttonback, ButtonSave, chkbox_enc, ButtonAttach, ButtonCopy, Buttonlimit });
            tlp_detail = new TableLayoutPanel { Dock = DockStyle.Top, Height = 240, AutoScroll = true, ColumnCount = 2 };

            TextBoxSearch = new TextBox { Width = 150 };
            ButtonGo = new Button { Text = "Go", AutoSize = true };
            ButtonGo.Click += ButtonGo_Click;
            ButtonShowAll = new Button { Text = "Show All", AutoSize = true };
            ButtonShowAll.Click += ButtonShowAll_Click;
            CheckBox2 = new CheckBox { Text = "Check All", AutoSize = true };
            CheckBox2.CheckedChanged += CheckBox2_CheckedChanged;
            ButtonDelete = new Button { Text = "Delete Checked", AutoSize = true };
            ButtonDelete.Click += ButtonDelete_Click;
            ButtonPrint = new Button { Text = "Print Checked", AutoSize = true };
            ButtonPrint.Click += ButtonPrint_Click;
            ButtonAllData = new Button { Text = "Export Checked", AutoSize = true };
            ButtonAllData.Click += ButtonAllData_Click;
            ButtonEmail = new Button { Text = "Email Checked", AutoSize = true };
            ButtonEmail.Click += ButtonEmail_Click;
            FlowLayoutPanel2 = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            FlowLayoutPanel2.Controls.AddRange(new Control[] { TextBoxSearch, ButtonGo, ButtonShowAll, CheckBox2, ButtonDelete, ButtonPrint, ButtonAllData, ButtonEmail });

            ListView1 = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, MultiSelect = false };
            ListView1.Columns.Add("Name", 260);
            ListView1.Columns.Add("Type", 80);
            ListView1.Columns.Add("Tag", 60);
            ListView1.Columns.Add("Modified", 140);
            ListView1.Click += ListView1_Click;

            SplitContainer4 = new SplitContainer { Dock = DockStyle.Fill };
            SplitContainer4.Panel1.Controls.AddRange(new Control[] { ListView1, FlowLayoutPanel2, tlp_detail, FlowLayoutPanel1 });
            Controls.AddRange(new Control[] { SplitContainer4, TreeView1, MenuStrip1 });
            MainMenuStrip = MenuStrip1;
            ClientSize = new System.Drawing.Size(1200, 700);
            SplitContainer4.SplitterDistance = 760;
            Text = "Data Tracking Apps";
            Load += Form1_Load;
        }

        private void show_empty_form()
        {
            Control[] old_controls = new Control[tlp_detail.Controls.Count];
            tlp_detail.Controls.CopyTo(old_controls, 0);
            tlp_detail.Controls.Clear();
            foreach (Control old_control in old_controls)
            {
                old_control.Dispose();
                old_control.Font.Dispose();
            }
            ButtonCopy.Visible = false;
            string template_path = subdirkey + "temp.xml";
            if (File.Exists(template_path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(template_path);
                XmlNode root = doc.DocumentElement;
                for (int i = 0; i < root.ChildNodes.Count; i++)
                {
                    var label1 = new System.Windows.Forms.Label();
                    label1.Size = new System.Drawing.Size(180, 40);
                    label1.Font = new System.Drawing.Font("Arial", 10.0f, System.Drawing.FontStyle.Regular);
                    label1.Name = "label_" + i.ToString();
                    label1.Text = Strings.Replace(root.ChildNodes[i].Name, "_", " ", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary);
                    tlp_detail.Controls.Add(label1, 0, i);

                    var TB_1 = new System.Windows.Forms.TextBox();
                    TB_1.Size = new System.Drawing.Size(300, 40);
                    TB_1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                    TB_1.WordWrap = true;
                    TB_1.Multiline = true;
                    TB_1.AutoSize = true;
                    TB_1.Font = new System.Drawing.Font("Arial", 10.0f, System.Drawing.FontStyle.Regular);
                    TB_1.Name = "TB_" + i.ToString();
                    TB_1.Text = "";
                    tlp_detail.Controls.Add(TB_1, 1, i);
                    if (i == 0)
                    {
                        TB_1.Focus();
                        TB_1.SelectAll();
                        TB_1.TabIndex = 0;
                    }
                }
            }
            else
            {
                Interaction.MsgBox("No template exists for this selection. Click Ok to go back to List of Apps and select again.", MsgBoxStyle.OkOnly);
                Data_Tracking_App.My.MyProject.Forms.Form2.ShowDialog();
                main_LabelApp = main_app.ToString().Substring(checked(main_app.ToString().IndexOf("-") + 1));
                default_node = main_app.ToString().Substring(0, checked(main_app.ToString().IndexOf("-") - 1));
                TreeView1.SelectedNode = GetNode(default_node, TreeView1.Nodes);
                TreeView1.Select();
            }
        }
        public void display_wb1()
        {
            Control[] old_browsers = new Control[SplitContainer4.Panel2.Controls.Count];
            SplitContainer4.Panel2.Controls.CopyTo(old_browsers, 0);
            SplitContainer4.Panel2.Controls.Clear();
            foreach (Control old_browser in old_browsers)
            {
                old_browser.Dispose();
            }
            var WebBrowser1 = new System.Windows.Forms.WebBrowser();
            WebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            WebBrowser1.ScrollBarsEnabled = true;
            if (Operators.CompareString(main_LabelApp, "", false) > 0)
            {
                WebBrowser1.Navigate("http://www.vendor-products.example/products/default40.aspx?id="
                    + Strings.Replace(main_LabelApp, " ", "_", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary) + cust_info);
            }
            else
            {
                WebBrowser1.Navigate("http://www.vendor-products.example/products/default40.aspx?id=" + cust_info);
            }
            SplitContainer4.Panel2.Controls.Add(WebBrowser1);
            cust_info = "";
        }
    }
}
