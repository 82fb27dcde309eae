/*
 * Forwards export calls to the exporter registered in ExternDeviceManager, converting the
 * arguments to the extern type first.
 */
using System;
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Export
{
    /// <summary>
    /// Export do externého zariadenia: dáta prevezme exportér externého programu
    /// (<see cref="ExternDeviceManager.ExternExporter"/>).
    /// </summary>
    public class ExternDevice : IExport
    {
        public ExternDevice()
        {
        }

        static IExternExporter Exporter
        {
            get
            {
                // Every call fails with an exception while no external exporter is set.
                if (ExternDeviceManager.ExternExporter == null)
                    throw new Exception("Externý exportér nie je nastavený.");
                return ExternDeviceManager.ExternExporter;
            }
        }

        static ExternDataImportEventArgs ToExtern(DataImportEventArgs e)
        {
            // Null and arguments that are already ExternDataImportEventArgs pass through
            // unchanged; others are wrapped with the same data, type, import time and task
            // manager.
            if (e == null || e is ExternDataImportEventArgs)
                return e as ExternDataImportEventArgs;
            return new ExternDataImportEventArgs(e.Data, e.TypeOfData, e.TimeOfImport, e.TaskManager);
        }

        public bool Export(DataImportEventArgs e)
        {
            return Exporter.Export(ToExtern(e));
        }

        public bool EndExport(DataImportEventArgs e)
        {
            return Exporter.EndExport(ToExtern(e));
        }
    }
}
