/*
 * Event data for a message box request. It holds title and detail texts with optional colours,
 * button captions, an icon, a timeout and whether the window is modal. It also holds the result
 * used by default and a callback that receives the user's DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENVEREN.Classes.Midelin
{
    public class ShowMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to 10000; the value's unit is set by whoever shows the message.
        /// </summary>
        private int timeout = 10000;
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        private string textTitle = "";
        public string TextTitle
        {
            get { return textTitle; }
            set { textTitle = value; }
        }
        private string textDetail = "";
        public string TextDetail
        {
            get { return textDetail; }
            set { textDetail = value; }
        }
        /// <summary>
        /// Null leaves the colour choice to the code showing the message.
        /// </summary>
        public Color? TextDetailColor { get; set; }
        public Color? TextTitleColor { get; set; }
        private string textBtnOk = "";
        public string TextBtnOk
        {
            get { return textBtnOk; }
            set { textBtnOk = value; }
        }
        private string textBtnCancel = "";
        public string TextBtnCancel
        {
            get { return textBtnCancel; }
            set { textBtnCancel = value; }
        }
        /// <summary>
        /// Cancel unless changed; this is the answer the request names as default.
        /// </summary>
        private DialogResult defaultDialogResult = DialogResult.Cancel;
        public DialogResult DefaultDialogResult
        {
            get { return defaultDialogResult; }
            set { defaultDialogResult = value; }
        }

        /// <summary>
        /// Invoked with the chosen DialogResult, so the caller can react to the answer without
        /// waiting on the dialog itself.
        /// </summary>
        private AnswerMethodHandler answerMethod;
        public delegate void AnswerMethodHandler(DialogResult dr);

        public AnswerMethodHandler AnswerMethod
        {
            get { return answerMethod; }
            set { answerMethod = value; }
        }
        private MessageBoxIcon msgType = MessageBoxIcon.Asterisk;
        public MessageBoxIcon MsgType
        {
            get { return msgType; }
            set { msgType = value; }
        }
        bool modalWindow = false;
        public bool ModalWindow
        {
            get { return modalWindow; }
            set { modalWindow = value; }
        }
    }
}
