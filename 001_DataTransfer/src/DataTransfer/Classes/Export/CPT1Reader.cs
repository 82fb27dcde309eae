/*
 * Writes a collection of records into a text file for the destination device, one fixed-layout
 * line per record. Export opens a file named cpt1Reader_yyMMdd_HHmmss.dat in the task's
 * destination directory. It renumbers each record through the task's reader mapping, then writes
 * its time, part of its code, a direction digit and a two-digit function number. EndExport does
 * nothing and returns true.
 */
using System;
using System.Text;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;
using System.IO;
using DataTransfer.Classes.Data;
using System.Diagnostics;

namespace DataTransfer.Classes.Export
{
    class CPT1Reader : IExport
    {
        public CPT1Reader()
        {
        }

        public bool EndExport(DataImportEventArgs e)
        {
            return true;
        }

        public bool Export(DataImportEventArgs e)
        {
            bool result = false;
            // The file is opened for appending, so a second export with the same timestamp extends
            // the same file. The finally block closes it even when a record aborts the export, and
            // rows written before the failure stay in the file.
            StreamWriter sw = new StreamWriter(Path.Combine(e.TaskManager.Task.DeviceDestination.DirOrFile.GetDirectoryInfo().FullName, 
                "cpt1Reader" + "_" + e.TimeOfImport.ToString("yyMMdd_HHmmss") + ".dat"), true, Encoding.ASCII);
            try
            {
                RecordCollection coll = (RecordCollection)e.Data;

                GlobalDataTransfer.HandleMessage(string.Format("Uloženie záznamov do súboru CPT1Reader-a. Počet: " + coll.Count), TraceEventType.Information);

                foreach (Record rec in coll)
                {
                    // The reader is looked up by the record's original function number, before
                    // that number is overwritten below.
                    Reader rd = e.TaskManager.Task.DeviceSource.DeviceReaders.GetReader(rec.FunctionNo);
                    var convFunNo = e.TaskManager.Task.ReaderJoinCollection.ConvertReader(rd);
                    // prepise sa hodnota snimaca v zazname
                    if (convFunNo == null)
                    {
                        // A single record without a mapped reader stops the whole export at that
                        // record.
                        throw new Exception("Pri vyčítaní sa našiel záznam, ktorý nemá pridelenú funkciu tlačidla (snímača), vyčítavanie záznamov bolo prerušené.");
                    }
                    else
                    {
                        try
                        {
                            rec.FunctionNo = (int)convFunNo;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Nepodarilo sa konvertovať identifikátor snímača pre export do súboru CPT1.", ex);
                        }
                    }
                    
                    string dir = "";
                    // Direction comes from the record first: Into writes "1" and OutOf writes "2".
                    // Any other value falls back to the reader's direction, where Undefined also
                    // writes "2" and every other value writes its numeric enum value.
                    if (rec.Direction == Direction.Into)
                        dir = "1";
                    else
                        if (rec.Direction == Direction.OutOf)
                        dir = "2";
                    else if (rd.Direction == Direction.Undefined)
                        dir = "2";
                    else
                        dir = ((int)rd.Direction).ToString();

                    // Substring(2,10) takes the third to twelfth characters, so a code shorter
                    // than 12 characters throws. PadLeft only widens the number: function 5
                    // becomes "05", and 123 stays "123".
                    string row = rec.Time.ToString("yyMMddHHmmss") + rec.Code.Substring(2,10) + dir + rec.FunctionNo.ToString().PadLeft(2, '0');
                    sw.WriteLine(row);
                }
                GlobalDataTransfer.HandleMessage(string.Format("Ukoncene uloženie záznamov do súboru CPT1Reader-a."), TraceEventType.Information);

                result = true;
            }
            finally
            {
                sw.Close();
            }
            return result;
        }   
    }
}
