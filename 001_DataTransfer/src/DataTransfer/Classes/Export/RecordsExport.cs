/*
 * Writes the records of an import task to an XML file in the destination directory. Export first
 * rewrites each record's direction and function number from the source device's reader
 * configuration. It then serialises the whole collection and either saves it as a new file or
 * appends its elements to an existing file of the same name. EndExport does nothing.
 */
using System;
using System.Text;

using DataTransfer.Classes.Import;
using System.IO;

using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using System.Xml;
using Tools.Xml.Serialization;
using System.Xml.Serialization;

namespace DataTransfer.Classes.Export
{
    class RecordsExport : IExport
    {
        #region IExport Members

        public bool Export(DataImportEventArgs e)
        {
            // Only import tasks are accepted, and any other task type reaches the exception at the
            // end.
            if (e.TaskManager.Task.TaskType == TaskType.Import)
            {
                RecordCollection records = (RecordCollection)e.Data;

                foreach (Record rec in records)
                {
                    // Direction and FunctionNo are overwritten in place, so the file holds the
                    // converted function number, not the raw one.
                    rec.Direction = e.TaskManager.Task.DeviceSource.DeviceReaders.GetDirection(rec);
                    object o = e.TaskManager.Task.ReaderJoinCollection.ConvertReader(e.TaskManager.Task.DeviceSource.DeviceReaders.GetReader(rec.FunctionNo));
                    if (o != null)
                    {
                        rec.FunctionNo = (int)o;
                    }
                    else
                    {
                        // One record whose reader does not convert stops the export before any
                        // file is written.
                        throw new Exception("Pri vyčítaní sa našiel záznam, ktorý nemá pridelenú funkciu tlačidla (snímača), vyčítavanie záznamov bolo prerušené.");
                    }


                }

                // The name carries the import time down to the minute, so exports within the same
                // minute share one file.
                string fileName = Path.Combine(e.TaskManager.Task.DeviceDestination.DirOrFile.Path, "zaznamy_" + e.TimeOfImport.ToString("yyMMdd_HHmm") + ".xml");
                DirectoryInfo dir = new DirectoryInfo(e.TaskManager.Task.DeviceDestination.DirOrFile.Path);
                // The destination directory is created when it does not exist yet.
                if (!dir.Exists)
                {
                    dir.Create();
                }

                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("cfgRecords", "http://wellarex.com/schemas/EntryPoint/1.0/Records.xsd");
                XmlDocument newDoc = Serialization.Serialize(records, typeof(RecordCollection), ns);

                if (new FileInfo(fileName).Exists)
                {
                    // The new nodes belong to another document, so they are imported into the
                    // loaded one before being appended.
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, loading does not fetch external resources referenced by
                    // the file.
                    doc.XmlResolver = null;
                    StreamReader reader = new StreamReader(fileName, Encoding.ASCII);
                    doc.LoadXml(reader.ReadToEnd());
                    reader.Close();
                    // Every record of the new batch is appended to the existing file.
                    foreach (XmlNode node in newDoc.DocumentElement.ChildNodes)
                        doc.DocumentElement.AppendChild(doc.ImportNode(node, true));
                    doc.Save(fileName);
                }
                else
                {
                    newDoc.Save(fileName);
                }

                return true;
            }
            throw new Exception("Export záznamov bol volaný nesprávnym typom úlohy.");  
            
        }



        /// <summary>
        /// Nothing is held between calls, so finishing needs no work.
        /// </summary>
        public bool EndExport(DataImportEventArgs e)
        {
            return true;
        }

        #endregion
    }

}
