// Stand-in for Microsoft.ExceptionMessageBox.dll (SQL Server client tools), which is not to be had
// here: only the members the project calls, showing the exception in a plain WinForms message box.
using System;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.NetEnterpriseServers
{
    public class ExceptionMessageBox
    {
        private readonly Exception exception;

        public ExceptionMessageBox(Exception exception)
        {
            this.exception = exception;
        }

        /// <summary>Shows the message of the exception and of each inner exception.</summary>
        public DialogResult Show(IWin32Window owner)
        {
            StringBuilder text = new StringBuilder();
            for (Exception ex = exception; ex != null; ex = ex.InnerException)
                text.AppendLine(ex.Message);
            return MessageBox.Show(owner, text.ToString().TrimEnd(), exception.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
