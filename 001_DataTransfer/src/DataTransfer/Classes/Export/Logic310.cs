using System;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;
using Terminal = CommLogic310.Logic310;

namespace DataTransfer.Classes.Export
{
    /// <summary>
    /// Export kariet a času do terminálu Logic 310.
    /// </summary>
    public class Logic310 : IExport
    {
        public Logic310()
        {
        }

        /// <summary>
        /// Čas (<see cref="DateTime"/>) nastaví terminálu; karty osôb (<see cref="PersonCardCollection"/>)
        /// nahrajú sa do terminálu (pôvodné sa vymažú, ak je terminál vyčítaný), saldo len ak to úloha chce.
        /// </summary>
        public bool Export(DataImportEventArgs e)
        {
            Task task = e.TaskManager.Task;
            Terminal logic = Import.Logic310.Connect(task.DeviceDestination);
            try
            {
                if (e.Data is DateTime)
                    return logic.SetDateTime((DateTime)e.Data);
                Terminal.CardCollection cards = new Terminal.CardCollection();
                foreach (PersonCard pc in (PersonCardCollection)e.Data)
                {
                    foreach (PersonCode code in pc.PersonCodeCollection)
                    {
                        Terminal.Card card = cards.Add(new Terminal.Card(code.Code, pc.PersonId, pc.Name ?? "", (Terminal.Access)(int)pc.Access, 0));
                        if (task.ExportSaldoAndMessage && pc.SaldoType != SaldoType.None)
                            card.Info = new Terminal.Card.CardInfo(pc.Saldo, code.Code, pc.Updated,
                                pc.SaldoType != SaldoType.Actual || pc.Updated < DateTime.Today.AddDays(-task.DaysForShowSaldo));
                    }
                }
                logic.AddCards(cards);
                return true;
            }
            finally
            {
                Import.Logic310.Close(logic);
            }
        }

        public bool EndExport(DataImportEventArgs e)
        {
            return true;
        }
    }
}
