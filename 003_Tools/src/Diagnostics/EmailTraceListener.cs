using System;
using System.Text;
using System.Diagnostics;
using System.Net.Mail;
using Tools;

namespace Tools.Diagnostics
{
    /// <summary>
    /// Zabezpečuje vytváranie diagnostických hlásení pomocou odosielania noviny na uvedenú adresu.<br/>
    /// EmailTraceListener u can put in initialize string with default trace listener semicolon separated.<br/>
    /// Pattern = [name tracer]="[value separated with ' chars]" DELIMITER<br/>
    /// E.g. E-mail Tracer="ToAddress='...' FromAddress='...' SubjectPrefix='...'" Delimiter<br/>
    /// E-mail Tracer="..." Test Tracer="..."
    /// </summary>
    public class EmailTraceListener : TraceListener
    {
        // char which separated mail address into strings of mail address <br/>
        // bude sa rozdeľovať reťazec podľa tohto znaku formát "to1;to2;to3"
        private const char EmailSeparator = ';';
        // email od koho ma prist mail <br/>
        // E-mail odosielateľa správy
        private string fromAddress;
        // email koma ma odist mail <br/>
        // e-mail na ktorý pôjde správa, môžu byť aj viacerí
        private string toAddress;
        /// <summary>
        /// umoznuje pridat Prefix k nadpisu maila <br/>
        /// Prefix môže obsahovať text prvý text Prefixu od nadpisu maila je oddelený entrou
        /// </summary>
        private string subjectPrefix;
        /// <summary>
        /// priorita emailu
        /// </summary>
        private MailPriority mailPriority;
        /// <summary>
        /// Zabezpečuje vytváranie diagnostických hlásení pomocou odosielania noviny na uvedenú adresu.
        /// </summary>
        /// <param name="initialize"> e.g. ToAddress='...' FromAddress='...' SubjectPrefix='...'</param>
        public EmailTraceListener(string initialize)
        {
            // Settings are read by reflection over every public property of the runtime type,
            // including those inherited from TraceListener, so a subclass property can also be set
            // from the string. initialize must not be null.
            System.Reflection.PropertyInfo[] propArr = this.GetType().GetProperties();
            int i;
            int openQuote;
            int closeQuote;
            string value;
            foreach (System.Reflection.PropertyInfo prop in propArr)
            {
                // The match is a plain substring search for the property name, and only its first
                // occurrence counts. Nothing has to stand before the name.
                i = initialize.IndexOf(prop.Name);
                if (i >= 0)
                {
                    // The value is the text between the first two single quotes after the name, so
                    // it cannot itself hold a quote. E.g. "ToAddress='a@x;b@x'" gives "a@x;b@x". A
                    // name with no quoted value after it makes Substring throw, and construction
                    // fails.
                    openQuote = initialize.IndexOf('\'', i);
                    closeQuote = initialize.IndexOf('\'', openQuote+1);
                    value = initialize.Substring(openQuote+1, closeQuote - openQuote-1);
                    // The value is always assigned as a string, so only string-typed properties
                    // accept it. MailPriority must be set through its property, not through the
                    // string.
                    prop.SetValue(this, value, null);
                }
            }
        }

        /// <summary>
        /// E-mail odosielateľa správy
        /// </summary>
        public string FromAddress
        {
            get { return fromAddress; }
            set { fromAddress = value; }
        }
        /// <summary>
        /// e-mail na ktorý pôjde správa, môžu byť aj viacerí
        /// </summary>
        public string ToAddress
        {
            get { return toAddress; }
            set { toAddress = value; }
        }
        /// <summary>
        /// Prefix môže obsahovať text prvý text Prefixu od nadpisu maila je oddelený entrou
        /// </summary>
        public string SubjectPrefix
        {
            get { return subjectPrefix; }
            set { subjectPrefix = value; }
        }

        /// <summary>
        /// priorita emailu
        /// </summary>
        public MailPriority MailPriority
        {
            get { return mailPriority; }
            set { mailPriority = value; }
        }

        /// <summary>
        /// Posiela správu
        /// </summary>
        /// <param name="message"></param>
        public override void Write(string message)
        {
            // The same text serves as body and subject. The subject is later flattened to one line
            // and cut to 253 characters.
            SendMail(message, message);
        }

        /// <summary>
        /// Posiela správu
        /// </summary>
        /// <param name="o"></param>
        public override void Write(object o)
        {
            // This resolves to the single-object overload, so the object is rendered into the body
            // and no trace block is added.
            SendMail("", "Výpis chyby", o);
        }

        /// <summary>
        /// Posiela správu
        /// </summary>
        /// <param name="o"></param>
        public override void Write(object o, string category)
        {
            SendMail("", "Výpis chyby kategórie:" + category, o);
        }

        /// <summary>
        /// Posiela správu
        /// </summary>
        /// <param name="message"></param>
        public override void Write(string message, string category)
        {
            // This goes straight to the sender, with no event cache and so no trace block.
            SendMail(message, "Výpis chyby kategórie:"+category);
        }



        /// <summary>
        /// Posiela správu
        /// </summary>
        /// <param name="message"></param>
        public override void WriteLine(string message)
        {
            SendMail(message, message);
        }

        /// <summary>
        /// Posiela správu
        /// </summary>
        /// <param name="o"></param>
        public override void WriteLine(object o)
        {
            SendMail("", "Výpis chyby", o);
        }

        /// <summary>
        /// Posiela správu
        /// </summary>
        /// <param name="o"></param>
        public override void WriteLine(object o, string category)
        {
            SendMail("", "Výpis chyby kategórie:"+category, o);
        }

        /// <summary>
        /// Posiela správu
        /// </summary>
        /// <param name="message"></param>
        public override void WriteLine(string message, string category)
        {
            SendMail(message, "Výpis chyby kategórie:" + category);
        }

        /// <summary>
        /// Writes trace information, a data object, and event information to the output file or stream.
        /// </summary>
        /// <param name="eventCache">A System.Diagnostics.TraceEventCache object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the System.Diagnostics.TraceEventType values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="data">The trace data to emit.</param>
        public override void TraceData(TraceEventCache eventCache,
            string source,
            TraceEventType eventType,
            int id,
            object data)
        {
            SendMail(eventCache, source, eventType, data, id);
        }

        /// <summary>
        /// Writes trace information, an array of data objects, and event information to the output file or stream.
        /// </summary>
        /// <param name="eventCache">A System.Diagnostics.TraceEventCache object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the System.Diagnostics.TraceEventType values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="data">An array of objects to emit as data.</param>
        public override void TraceData(TraceEventCache eventCache,
            string source,
            TraceEventType eventType,
            int id,
            params object[] data)
        {
            // With obj null, the first array item supplies the subject, and all items are appended
            // to the body.
            SendMail(eventCache, source, eventType, null, id, data);
        }

        /// <summary>
        /// Writes trace information, a message, and event information to the output file or stream.
        /// </summary>
        /// <param name="eventCache">A System.Diagnostics.TraceEventCache object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the System.Diagnostics.TraceEventType values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        public override void TraceEvent(TraceEventCache eventCache,
            string source,
            TraceEventType eventType,
            int id)
        {
            SendMail(eventCache, source, eventType, "Udalosť: " + eventType.ToString(), id);
        }

        /// <summary>
        /// Writes trace information, a formatted array of objects, and event information to the output file or stream.
        /// </summary>
        /// <param name="eventCache">A System.Diagnostics.TraceEventCache object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the System.Diagnostics.TraceEventType values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="format"> A format string that contains zero or more format items, which correspond to objects in the args array.</param>
        /// <param name="args">>An object array containing zero or more objects to format.</param>
        public override void TraceEvent(TraceEventCache eventCache,
            string source,
            TraceEventType eventType,
            int id,
            string format,
            params object[] args)
        {
            // The subject and body carry the formatted message, and the args are listed in the body.
            string message = (args == null || args.Length == 0) ? format : string.Format(format, args);
            SendMail(eventCache, source, eventType, message, id, args);
        }

        /// <summary>
        /// Writes trace information, a message, and event information to the output file or stream.
        /// </summary>
        /// <param name="eventCache">A System.Diagnostics.TraceEventCache object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the System.Diagnostics.TraceEventType values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">The trace message to emit.</param>
        public override void TraceEvent(TraceEventCache eventCache,
            string source,
            TraceEventType eventType,
            int id,
            string message)
        {
            SendMail(eventCache, source, eventType, message, id);
        }

        /// <summary>
        /// Writes trace and event information, including a correlation ID that indicates a logical operation, to the output file or stream.
        /// </summary>
        /// <param name="eventCache">A System.Diagnostics.TraceEventCache object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">The trace message to emit.</param>
        /// <param name="relatedActivityId">A System.Guid object that identifies a logical operation.</param>
        public override void TraceTransfer(TraceEventCache eventCache,
            string source,
            int id,
            string message,
            System.Guid relatedActivityId)
        {
            // The activity id travels in the extra array, so it appears in the body, not in the
            // subject.
            SendMail(eventCache, source, TraceEventType.Transfer, message, id, relatedActivityId);
        }

        /// <summary>
        /// Emits a failure message.
        /// </summary>
        /// <param name="message">The message that is output before displaying the call stack.</param>
        public override void Fail(string message)
        {
            // Fail gets no cache, so one is created here. It reflects the calling thread at this
            // moment.
            SendMail(new TraceEventCache(), string.Empty, TraceEventType.Error, message, 0);
        }

        /// <summary>
        /// Emits a failure message and a detailed error message.
        /// </summary>
        /// <param name="message">The message that is output before displaying the call stack.</param>
        /// <param name="detailMessage">The detailed message that is displayed after the message.</param>
        public override void Fail(string message, string detailMessage)
        {
            // The detail message travels in the extra array and is appended to the body.
            SendMail(new TraceEventCache(), string.Empty, TraceEventType.Error, message, 0, detailMessage);
        }


        /// <summary>
        /// odosle email s obsahom message, a predmetom subject
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="eventType"></param>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="o"></param>
        private void SendMail(TraceEventCache eventCache, string source, TraceEventType eventType, object obj, int id, params object[] o)
        {
            // The subject begins with the event type name. E.g. Error with message "Disk full"
            // gives "Error Disk full".
            string msg = "";
            string subject = eventType.ToString() + " ";
            if (obj != null)
            {
                // If ToString throws, the subject stays as the type name and the body stays empty.
                try
                {
                    subject += obj.ToString();
                    msg = obj.ToString();
                }
                catch { }
            }
            else if (o != null && o.Length > 0 && o[0] != null)
            {
                subject += o[0].ToString();
                msg += o[0].ToString();
            }

            // E.g. the body so far is "Disk full\nId = 5\n\n", before the object dump and the
            // trace block.
            msg = msg + "\nId = " + id;
            msg = msg + "\n" + "\n";
            SendMail(msg, eventCache, subject, o);
        }

        /// <summary>
        /// ovladac pre viazanie Listenrov, ktore nemaju v navratovej hodnote nemaju listOfCalls
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="o">pole parametrov</param>
        private void SendMail(string msg, string subject, params object[] o)
        {
            SendMail(msg, null, subject, o);
        }


        /// <summary>
        /// odosle email s obsahom message, a predmetom subject
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="eventCache"></param>
        /// <param name="subject"></param>
        /// <param name="o"></param>
        private void SendMail(string msg, TraceEventCache eventCache, string subject, params object[] o)
        {
            // Each object is rendered by GetAllObjectProperties, and the results are joined with
            // ", ".
            string objetcString = "";
            if (o != null)
            {
                foreach (object e in o)
                {
                    if (objetcString != "")
                        objetcString += ", ";
                    objetcString += GetAllObjectProperties(e);
                }
            }
            string traceInfo = "";
            // A null cache, or any failing member, stops the block at that point. Text added so
            // far is kept, so a null cache leaves only the heading.
            try
            {
                traceInfo += "\n\n\n-------------- TraceInfo ------------------";
                traceInfo = traceInfo + "\nTraceCallstack: " + eventCache.Callstack;
                traceInfo += "\nTraceDateTime: " + eventCache.DateTime;
                traceInfo += "\nServerDateTime: " + DateTime.Now;
                traceInfo += "\nTraceProcesId: " + eventCache.ProcessId;
                traceInfo = traceInfo + "\nTraceThreadId: " + eventCache.ThreadId;                
                traceInfo += "\nTraceTimestamp: " + eventCache.Timestamp;
                traceInfo += "\nTraceLogicalOperationStack: ";
                // Null entries on the logical operation stack are skipped.
                foreach (object traceStr in eventCache.LogicalOperationStack)
                {
                    if(traceStr!=null)
                        traceInfo = traceInfo + "\n\tItem: " + traceStr.ToString();
                }

            }
            catch { }

            SendMail(msg + objetcString + traceInfo, subject);
        }


        /// <summary>
        /// odosle email s obsahom message, a predmetom subject
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="subject"></param>
        /// <param name="o"></param>
        private void SendMail(string msg, string subject, object o)
        {
            SendMail(msg + GetAllObjectProperties(o), subject);
        }

        /// <summary>
        /// odosle email s obsahom message, a predmetom subject
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="subject"></param>
        private void SendMail(string msg, string subject)
        {
            // Every failure here is swallowed, including a null or malformed address. The mail is
            // then not sent and the caller is not told.
            try
            {
                MailMessage email = new MailMessage();
                email.Priority = mailPriority;
                email.From = new MailAddress(fromAddress);
                // Recipients are separated by ';' and empty entries are dropped. E.g. "a@x;;b@x;"
                // gives two recipients.
                string[] adr = toAddress.Split(new char[] { EmailSeparator }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string address in adr)
                {
                    email.To.Add(address);
                }
                // Local server time with six fractional-second digits.
                msg += "\n\nČas: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.ffffff");
                try
                {
                    // This is the version of the assembly that declares the runtime type, so a
                    // subclass reports its own assembly.
                    msg += "\n\nVerzia: " + (GetType().Assembly.GetName().Version.ToString());
                }
                catch (Exception) { }
                email.Body = msg;              
                // The prefix is followed by one space only when it is not an empty string.
                string subject2 = subjectPrefix + (subjectPrefix == "" ? "" : " ") + subject;
                if (subject2 == null)
                    subject2 = "Unknown error";
                // A mail subject must be a single line, so line breaks and tabs are removed.
                subject2 = subject2.Replace("\n", "").Replace("\r", "").Replace("\t", "");
                // A longer subject is cut to 250 characters plus "...", 253 in all.
                if (subject2.Length > 255)
                    subject2 = subject2.Substring(0, 250) + "...";
                email.Subject = subject2;
                // SmtpClient with no arguments takes its host, port and credentials from the
                // application configuration file.
                SmtpClient smtpClient = new SmtpClient();
                smtpClient.Send(email);
                Flush();                

            }
            catch (Exception ) { }//tu exception neni napriet tomu ak je URL zle nastavena tak to vyhodi exception na WriteEx, ktora vola tuto funkciu a dostane sa to do cyklu, ale asi aj tak tieto error logy cez email neplanujem
        }


        /// <summary>
        /// vrati do stringu hodnoty properties daneho ojektu
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private string GetAllObjectProperties(object o)
        {
            return GetAllObjectProperties(o, 0);
        }

        /// <summary>
        /// vrati do stringu hodnoty properties daneho ojektu
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private string GetAllObjectProperties(object o, int i)
        {
            try
            {
                // TraceListener.Write(object) writes the object's ToString text, so that text is
                // the result. A throwing ToString ends in the catch below.
                TextWriterTraceListener twtl = new TextWriterTraceListener();
                StringBuilder sb = new StringBuilder();
                twtl.Writer = new System.IO.StringWriter(sb);
                twtl.Write(o);
                return sb.ToString();
            }
            catch (Exception e)
            {
                // This fallback text names the error. o.ToString runs again here.
                string errStr = "Objekt je null.";
                if (o != null)
                    errStr = o.ToString();
                return "Chyba (" + e.Message + ") v module EmailTraceListener pri vyčítaní nasledovnej chyby: " + errStr;
            }
        }
    }
}
