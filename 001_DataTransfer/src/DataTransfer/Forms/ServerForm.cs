/*
 * Runs as a hidden window whose only visible presence is a tray icon, and that icon's menu has one
 * item, which exits the application. The constructor, Load and Shown each force the form
 * invisible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataTransfer.Forms
{
  public class ServerForm : Form
  {
    private IContainer components;
    private NotifyIcon ntfIcon;
    private ContextMenuStrip cmnuMenu;
    private ToolStripMenuItem mnuExitApp;

    protected override void Dispose(bool disposing)
    {
      // The container owns the tray icon and its menu, so disposing it also removes the icon from
      // the tray.
      if (disposing && (this.components != null))
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ServerForm));
      this.ntfIcon = new NotifyIcon(this.components);
      this.cmnuMenu = new ContextMenuStrip(this.components);
      this.mnuExitApp = new ToolStripMenuItem();
      this.cmnuMenu.SuspendLayout();
      base.SuspendLayout();
      this.ntfIcon.ContextMenuStrip = this.cmnuMenu;
      this.ntfIcon.Icon = (Icon)resources.GetObject("ntfIcon.Icon");
      this.ntfIcon.Text = "DataReader Server";
      this.ntfIcon.Visible = true;
      this.cmnuMenu.Items.AddRange(new ToolStripItem[]{this.mnuExitApp});
      this.cmnuMenu.Name = "cmnuMenu";
      this.cmnuMenu.Size = new Size(127, 28);
      this.mnuExitApp.Name = "mnuExitApp";
      this.mnuExitApp.Size = new Size(126, 24);
      this.mnuExitApp.Text = "Ukončiť";
      this.mnuExitApp.Click += mnuExitApp_Click;
      base.AutoScaleDimensions = new SizeF(6f, 13f);
      base.AutoScaleMode = AutoScaleMode.Font;
      base.ClientSize = new Size(273, 8);
      base.Icon = (Icon)resources.GetObject("$this.Icon");
      this.Name = "ServerForm";
      base.ShowInTaskbar = false;
      this.Text = "DataReader Server";
      base.Load += ServerForm_Load;
      base.Shown += ServerForm_Shown;
      this.VisibleChanged += ServerForm_VisibleChanged;
      this.cmnuMenu.ResumeLayout(false);
      base.ResumeLayout(false);
    }

    public ServerForm()
    {
      this.InitializeComponent();
      this.Visible = false;
    }

    private void mnuExitApp_Click(object sender, EventArgs e)
    {
      Application.Exit();
    }

    private void ServerForm_Load(object sender, EventArgs e)
    {
      this.Visible = false;
    }

    private void ServerForm_Shown(object sender, EventArgs e)
    {
      this.Visible = false;
    }

    private void ServerForm_VisibleChanged(object sender, EventArgs e)
    {
    }
  }
}
