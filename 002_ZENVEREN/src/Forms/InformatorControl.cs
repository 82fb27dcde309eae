/*
 * Edits the settings of a web informator toolbar button. The address box and identification check
 * box are two-way bound to the button's Setting object, and the panel is enabled only while the
 * inherited visibility check box is checked. A test button requests Login.aspx under the entered
 * address and shows the result in a message box.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.NetEnterpriseServers;
using ZENVEREN.ConfigEPTE;
using System.Net.Sockets;

namespace ZENVEREN.Forms
{
    /// <summary>
    /// Konfiguracny formular terminala
    /// </summary>
    public partial class InformatorControl : ToolBarConfigControl
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public InformatorControl()
        {
            InitializeComponent();
            // The identification option is still bound below but is hidden from the user.
            this.chbIdentify.Visible = false;
        }

        public override void SetToolBarButton(ConfigEPTE.ToolBarButton toolBarButton)
        {
            base.SetToolBarButton(toolBarButton);

            // Clearing first lets a later call rebind the controls to another button without
            // adding a duplicate binding.
            txtInformatorAdress.DataBindings.Clear();
            txtInformatorAdress.DataBindings.Add("Text", this.ToolBarButton.Setting, "UrlAdress");

            chbIdentify.DataBindings.Clear();
            chbIdentify.DataBindings.Add("Checked", this.ToolBarButton.Setting, "Identify");
        }

        private void InformatorControl_Load(object sender, EventArgs e)
        {
            pnlInformator.DataBindings.Clear();
            pnlInformator.DataBindings.Add("Enabled", this.ChbVisible, "Checked");
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            try
            {
                string url = "";
                if (this.txtInformatorAdress.Text.Substring(0, 5) != "http:"
                    && !this.txtInformatorAdress.Text.StartsWith("https:", StringComparison.Ordinal))
                    url = "http:";
                url = url + this.txtInformatorAdress.Text + "Login.aspx";
                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Timeout = 10000;
                webRequest.UseDefaultCredentials = true;
                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new System.Exception("Pri teste spojenia nastala chyba (" +
                        response.StatusCode.ToString() + " - " + response.StatusDescription + ").");
                }
                MessageBox.Show("Test spojenia prebehol úspešne.", "Test spojenia");
                response.Close();
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }

        }
    }
}
