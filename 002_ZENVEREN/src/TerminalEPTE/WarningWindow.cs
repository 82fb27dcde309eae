/*
 * Form that lists every message in a collection. Each message gets a header line with its
 * MessageType, its ErrorType name and its Count, followed by its texts indented by four spaces.
 * Building the list marks each message as read, so opening the window is enough to count them as
 * read.
 */
using System.Windows.Forms;
using ZENVEREN.ConfigEPTE.Messages;
using Message = ZENVEREN.ConfigEPTE.Messages.Message;

namespace ZENVEREN.TerminalEPTE
{
    /// <summary>
    /// Zoznam správ výstražného trojuholníka: každá správa s typom a jej výskytmi.
    /// </summary>
    public class WarningWindow : Form
    {
        public readonly ListBox LstMessages = new ListBox() { Dock = DockStyle.Fill, HorizontalScrollbar = true };

        public WarningWindow(MessageCollection messageCollection)
        {
            Text = "Upozornenia";
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(600, 300);
            foreach (Message message in messageCollection)
            {
                LstMessages.Items.Add(message.MessageType + " - " + message.ErrorType.ToString() + " (" + message.Count + ")");
                foreach (MessageText text in message.TextCollection)
                    LstMessages.Items.Add("    " + text.ToString());
                // This is set in the constructor, before the form is shown and whether or not the
                // user scrolls to the message.
                message.Readed = true;
            }
            Controls.Add(LstMessages);
        }
    }
}
