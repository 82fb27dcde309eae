/*
 * Export target that writes every imported record as one text line into a file on drive D. Export
 * expects e.Data to be a RecordCollection, and the cast throws for any other type. EndExport does
 * nothing and reports success.
 */
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DataTransfer.Classes.Export
{
    class DataImporter : IExport
    {
        public DataImporter()
        {
        }

        public bool EndExport(DataImportEventArgs e)
        {
            return true;
        }

        public bool Export(DataImportEventArgs e)
        {
            DataTransfer.Classes.Data.RecordCollection records = (DataTransfer.Classes.Data.RecordCollection)e.Data;
            string[] text = new string[records.Count];
            Int32 row = -1;
            // The file name holds the record count and the import time down to the second. Because
            // the file opens in append mode, two exports with the same count in the same second
            // write into the same file.
            System.IO.StreamWriter file = new StreamWriter("D:\\DataImporter " + text.Length + " " + e.TimeOfImport.ToString("ddMMyy_HHmmss") + ".txt", true);

            GlobalDataTransfer.HandleMessage(string.Format("Uloženie záznamov do súboru DataImporter-a. Počet: " + records.Count, new object[0]), TraceEventType.Information);


            foreach (Record record in records)
            {
                row++;
                // Each line is the code, the encrypted code, the direction name, the function
                // number and the time, separated by spaces. The time uses the current culture's
                // default format.
                text[row] = record.Code + " " + record.CryptedCode + " " + record.Direction.ToString() + " " + record.FunctionNo + " " + record.Time.ToString();
                file.WriteLine(text[row]);
            }
            GlobalDataTransfer.HandleMessage(string.Format("Uloženie záznamov do súboru DataImporter-a.", new object[0]), TraceEventType.Information);
            file.Close();
            return true;
        }
    }
}
