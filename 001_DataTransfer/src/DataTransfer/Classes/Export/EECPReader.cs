/*
 * Sends either a new clock time or a card list to an EECP terminal, over a connection that the
 * import-side EECPReader opens and closes. For a card export, each person becomes one Card per
 * card code, with saldo and relay values shaped by the task settings. The finally block closes the
 * connection even when a terminal call throws.
 */
using System;
using System.Collections.Generic;
using Comm;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Export
{
    /// <summary>
    /// Export kariet a času do terminálu CipherLab 5100 (EECP).
    /// </summary>
    public class EECPReader : IExport
    {
        public EECPReader()
        {
        }

        /// <summary>
        /// Čas (<see cref="DateTime"/>) nastaví terminálu; karty osôb (<see cref="PersonCardCollection"/>)
        /// nahrajú sa namiesto kariet spoločnosti úlohy. Saldo sa posiela, len ak to úloha chce
        /// (staršie ako tolerancia je neaktuálne), relé zamestnanca, len ak sa exportujú nastavenia relé.
        /// </summary>
        public bool Export(DataImportEventArgs e)
        {
            Task task = e.TaskManager.Task;
            EECP eecp = Import.EECPReader.Connect(task.DeviceDestination);
            try
            {
                bool result;
                // Any e.Data that is not a DateTime is cast to PersonCardCollection, and any other
                // type throws there.
                if (e.Data is DateTime)
                    result = eecp.SetDateTime((DateTime)e.Data);
                else
                {
                    List<Card> cards = new List<Card>();
                    foreach (PersonCard pc in (PersonCardCollection)e.Data)
                    {
                        // Saldo counts as Actual only if the person's saldo is Actual and Updated
                        // is no earlier than midnight DaysForShowSaldo days back. With 3, that
                        // covers today and the three days before it. Otherwise it is Unactual, or
                        // None if saldo is not exported.
                        Comm.SaldoType saldoType = Comm.SaldoType.None;
                        if (task.ExportSaldoAndMessage && pc.SaldoType != Data.SaldoType.None)
                            saldoType = pc.SaldoType == Data.SaldoType.Actual && pc.Updated >= DateTime.Today.AddDays(-task.DaysForShowSaldo) ? Comm.SaldoType.Actual : Comm.SaldoType.Unactual;
                        // A person with no codes adds no cards. Saldo is sent as 0 whenever the
                        // type is None.
                        foreach (PersonCode code in pc.PersonCodeCollection)
                            cards.Add(new Card()
                            {
                                Code = code.Code,
                                Name = Tools.Text.Text.ConvertNationalToBasic(pc.Name ?? ""),
                                CompanyId = task.CompanyId,
                                SaldoType = saldoType,
                                Saldo = saldoType == Comm.SaldoType.None ? 0 : pc.Saldo,
                                Relay = task.ExportEmployeeVirtualRelays ? pc.VirtualRelay : 0
                            });
                    }
                    result = eecp.AddCard(cards, task.CompanyId);
                }
                // Logout runs only when no call has thrown; the connection is still closed in
                // finally.
                eecp.Logout();
                return result;
            }
            finally
            {
                Import.EECPReader.Close(eecp);
            }
        }

        public bool EndExport(DataImportEventArgs e)
        {
            return true;
        }
    }
}
