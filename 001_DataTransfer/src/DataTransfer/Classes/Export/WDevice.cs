/*
 * Sends imported data to the task's destination device through a Client and later closes that
 * export. For a RecordCollection, Export first rewrites each record. It sets the record's
 * direction from the source device's readers and swaps its function number for the destination
 * identificator found in the task's reader joins. It then hands the data to the client. EndExport
 * uses the client made by the last Export, so Export must run first on the same instance.
 */
using System;
using DataTransfer.Classes.Import;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Service;
using System.ServiceModel;

namespace DataTransfer.Classes.Export
{
    class WDevice : IExport
    {
        private Client client;

        public Client Client
        {
            get { return this.client; }
            set { this.client = value; }
        }

        #region IExport Members

        /// <summary>
        /// Metóda exportuje dáta.
        /// </summary>
        public bool Export(DataImportEventArgs e)
        {
            

            // Each call replaces the stored client, so EndExport always finishes the export opened
            // by the most recent Export call.
            this.client = new Client(e.TaskManager.Task.DeviceDestination);
            object data = e.Data;
            if (e.TypeOfData == typeof(RecordCollection))
            {
                RecordCollection records = (RecordCollection)data;
                foreach (Record r in records)
                {
                    r.Direction = e.TaskManager.Task.DeviceSource.DeviceReaders.GetDirection(r);
                    // The source reader found by FunctionNo is translated through the join table,
                    // and the cast below needs the result to be a boxed int. A missing reader or
                    // join gives null and aborts the whole export, with earlier records already
                    // changed in place.
                    object o = e.TaskManager.Task.ReaderJoinCollection.ConvertReader(e.TaskManager.Task.DeviceSource.DeviceReaders.GetReader(r.FunctionNo));
                    if (o != null)
                    {
                        r.FunctionNo = (int)o;
                    }
                    else
                        throw new Exception("Pri vyčítaní sa našiel záznam, ktorý nemá pridelenú funkciu tlačidla (snímača), vyčítavanie záznamov bolo prerušené.");
                }
                data = records;
            }
            // Data that is not a RecordCollection reaches the client unchanged.
            return client.ExportData(e.TaskManager.Task.WDeviceNameDestination, 
                new WDataImportEventArgs(data, e.TypeOfData, e.TimeOfImport));
        }

        public bool EndExport(DataImportEventArgs e)
        {
            if (this.client == null)
                throw new Exception("Export nie je možné ukončiť, pretože nebol začatý.");
            return this.client.EndExport(e.TaskManager.Task.WDeviceNameDestination, e.GetDataId());
        }

        #endregion
    }
}
