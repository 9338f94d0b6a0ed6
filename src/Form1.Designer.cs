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
        private void show_empty_form()
        {
            tlp_detail.Controls.Clear();
            ButtonCopy.Visible = false;
            string picPath = subdirkey + "temp.xml";
            if (File.Exists(picPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(picPath);
                XmlNode root_Renamed = doc.DocumentElement;
                int i = 0;
                int loopTo = checked(root_Renamed.ChildNodes.Count - 1);
                for (i = 0; i <= loopTo; i++)
                {
                    var label1 = new System.Windows.Forms.Label();
                    label1.Size = new System.Drawing.Size(180, 40);
                    label1.Font = new System.Drawing.Font("Arial", 10.0f, System.Drawing.FontStyle.Regular);
                    label1.Name = "label_" + i.ToString();
                    label1.Text = (Strings.Replace((root_Renamed.ChildNodes[i].Name.ToString() ?? ""), "_", " ", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary)) ?? "";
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
                    if (i == 0)
                    {
                        TB_1.Focus();
                        TB_1.SelectAll();
                        TB_1.TabIndex = 0;
                    }
                    tlp_detail.Controls.Add(TB_1, 1, i);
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
            SplitContainer4.Panel2.Controls.Clear();
            var WebBrowser1 = new System.Windows.Forms.WebBrowser();
            WebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            WebBrowser1.ScrollBarsEnabled = true;
            if (Operators.CompareString(main_LabelApp, "", false) > 0)
            {
                WebBrowser1.Navigate("http://www.vendor-products.example/products/default40.aspx?id="
                    + Strings.Replace(main_LabelApp.ToString() ?? "", " ", "_", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary) + cust_info);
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
