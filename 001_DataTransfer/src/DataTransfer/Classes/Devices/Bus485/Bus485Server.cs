/*
 * Serves RS-485 bus devices both as a task source and as a task destination. As a source,
 * ImportData attaches a handler and leaves the serial port open; each card read becomes a
 * one-record collection that passes through the save, export and end-export events and then drives
 * the reading device's activities. As a destination, Export clears each selected device and
 * reloads master cards and permitted person cards. Both paths share the static list of running
 * buses, so an export to a listening bus reuses it and leaves its port open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Devices.Bus485
{
    /// <summary>
    /// Server zbernice 485: vstup (snímania kariet) aj výstup (karty, výstupy) úloh.
    /// </summary>
    public class Bus485Server : IImport, IExport
    {
        /// <summary>
        /// Shared by every server instance and locked in GetBus; a bus is matched by the device
        /// GUID in its settings.
        /// </summary>
        static List<Bus485> runningDevices = new List<Bus485>();
        TaskManager taskManager;

        public Bus485Server()
        {
        }

        public Bus485Server(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        /// <summary>
        /// Zbernice, ktoré server práve obsluhuje.
        /// </summary>
        public static List<Bus485> RunningDevices
        {
            get { return runningDevices; }
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Spustí počúvanie zbernice vstupu úlohy: port zostane otvorený a každé snímanie karty
        /// sa uloží, exportuje a spustia sa aktivity zariadenia na zbernici.
        /// </summary>
        public bool ImportData()
        {
            // Registers the bus as running, so later exports find this instance instead of opening
            // a second one on the same port.
            Bus485 bus485 = GetBus(taskManager.Task.DeviceSource, true);
            bus485.ReadCode += Bus485_ReadCode;
            bus485.SerialPort.OpenPort();
            return true;
        }

        /// <summary>
        /// Vráti bežiacu zbernicu zariadenia, inak novú (pridá ju medzi bežiace, ak addRunning).
        /// </summary>
        static Bus485 GetBus(Device device, bool addRunning)
        {
            lock (runningDevices)
            {
                // Lookup and insertion happen under one lock, so two callers for the same device
                // get the same bus.
                Bus485 bus485 = runningDevices.Find(x => x.DeviceSettings != null && x.DeviceSettings.DeviceGuid == device.DeviceGuid);
                if (bus485 != null)
                    return bus485;
                bus485 = new Bus485(device.DeviceSettingBus485Config);
                bus485.Initialize(device);
                if (addRunning)
                    runningDevices.Add(bus485);
                return bus485;
            }
        }

        /// <summary>
        /// Vybrané zariadenia úlohy; prázdny zoznam = všetky.
        /// </summary>
        static bool Selected(Bus485TaskDevices selected, Bus485Device busDevice)
        {
            // Inactive devices are never selected; an empty selection means all active devices,
            // otherwise the GUID must be listed.
            return busDevice.Active && (selected.Count == 0 || selected.Exists(x => x.DeviceGuid == busDevice.DeviceGuid));
        }

        void Bus485_ReadCode(object sender, Bus485.ReadCodeEventArgs e)
        {
            try
            {
                Bus485 bus485 = (Bus485)sender;
                Task task = taskManager.Task;
                Bus485Device busDevice = bus485.Config.Bus485Devices.Find(x => x.Address == e.Address);
                // Reads from an unknown address or from a device this task does not serve are only
                // logged.
                if (busDevice == null || !Selected(task.SourceBus485Devices, busDevice))
                {
                    GlobalDataTransfer.HandleMessage(string.Format("Bus 485 - snímanie zo zariadenia s adresou {0}, ktoré úloha '{1}' neobsluhuje.", e.Address, task.Name), TraceEventType.Information);
                    return;
                }

                // Zone is the device's own zone when it defines one, else 0; the default
                // permission is the bus default zone when enabled, else 0.
                Record rec = new Record(e.Code, DateTime.Now, busDevice.Direction, busDevice.DefaultReader, busDevice.Text, DeviceType.Bus485,
                    busDevice.DefineZone ? busDevice.ZoneNo : 0, bus485.Config.DefaultZone ? bus485.Config.DefaultZoneNo : 0);
                rec.Parameters.Add("SourceDeviceReaderGuid", busDevice.DeviceGuid);
                RecordCollection records = new RecordCollection();
                records.Add(rec);
                DataImportEventArgs args = new DataImportEventArgs(records, typeof(RecordCollection), taskManager, DateTime.Now);

                // Each step runs only if the previous one returned true; an unset save or export
                // handler counts as success, while EndExport runs only when attached.
                if ((SaveDataToStorage == null || SaveDataToStorage(args)) && (ExportData == null || ExportData(args)) && EndExport != null)
                    EndExport(args);

                // Exportér označí známu kartu SCCResult = 1.
                ActivityCollection activities = rec.Parameters["SCCResult"] == "1" ? busDevice.Bus485Activities : busDevice.Bus485ActivitiesUnknown;
                // Every activity runs in its own try, so one failure is logged and the rest still
                // run.
                foreach (Activity activity in activities)
                {
                    try
                    {
                        if (activity.ActivitySetting is IActivity)
                            (activity.ActivitySetting as IActivity).RunActivity(activity);
                    }
                    catch (Exception ex)
                    {
                        GlobalDataTransfer.HandleException(ex, false, "Chyba pri vykonávaní aktivity " + activity.Name + ".");
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch keeps any error from leaving the bus event handler.
                GlobalDataTransfer.HandleException(ex, false, "Chyba pri spracovaní snímania zo zbernice 485.");
            }
        }

        /// <summary>
        /// Nahrá osoby do zariadení na zbernici výstupu úlohy: zmaže ich karty a pošle master karty
        /// konfigurácie a karty aktívnych osôb, ktoré majú prístup do zóny zariadenia.
        /// </summary>
        public bool Export(DataImportEventArgs e)
        {
            if (e.TypeOfData != typeof(PersonCardCollection))
                throw new Exception("Na zbernicu 485 je možné exportovať len osoby.");

            Task task = e.TaskManager.Task;
            Bus485Config config = task.DeviceDestination.DeviceSettingBus485Config;
            // Checked before GetBus, which does not register the bus here, so the finally block
            // knows whether the port belongs to a listening import.
            bool running = Bus485Server.RunningDevices.Exists(x => x.DeviceSettings != null && x.DeviceSettings.DeviceGuid == task.DeviceDestination.DeviceGuid);
            Bus485 bus485 = GetBus(task.DeviceDestination, false);
            try
            {
                foreach (Bus485Device busDevice in config.Bus485Devices)
                {
                    if (!Selected(task.DestinationBus485Devices, busDevice))
                        continue;
                    string password = busDevice.PasswordValue;
                    if (!bus485.ClearAllCards(busDevice.Address, password))
                        throw new Exception("Zo zariadenia " + busDevice.Text + " sa nepodarilo vymazať karty.");

                    // Item numbers restart at 0 for each device and run across master and person
                    // cards: with two master cards those take 0 and 1, and the first person code
                    // takes 2.
                    int itemNo = 0;
                    List<KeyValuePair<string, bool>> cards = new List<KeyValuePair<string, bool>>();
                    foreach (string master in GlobalClass.SplitToString(config.DefaultMasterCards))
                        cards.Add(new KeyValuePair<string, bool>(master, true));
                    foreach (PersonCard person in (PersonCardCollection)e.Data)
                    {
                        // Zones come from the person's VirtualRelay, else the bus default zone if
                        // enabled, else 0. Example: VirtualRelay 0 and default zone 2 with device
                        // ZoneNo 2 give 2 & 2 = 2, so the person is loaded; device ZoneNo 4 gives
                        // 0 and the person is skipped.
                        int zones = person.VirtualRelay > 0 ? person.VirtualRelay : config.DefaultZone ? config.DefaultZoneNo : 0;
                        // Inactive and denied persons are skipped on every device; the zone test
                        // applies only when the device defines a zone.
                        if (!person.Actived || person.Access == Access.Denied || (busDevice.DefineZone && (zones & busDevice.ZoneNo) == 0))
                            continue;
                        foreach (PersonCode code in person.PersonCodeCollection)
                            cards.Add(new KeyValuePair<string, bool>(code.Code, false));
                    }
                    foreach (KeyValuePair<string, bool> card in cards)
                    {
                        // The boolean in each pair marks master cards; a refused card stops the
                        // export with an exception.
                        if (!bus485.SendCard(busDevice.Address, card.Key, true, false, false, false, card.Value, false, itemNo++, password))
                            throw new Exception("Kartu " + card.Key + " sa nepodarilo nahrať do zariadenia " + busDevice.Text + ".");
                    }
                }
            }
            finally
            {
                // Closes the port only for a bus that was not already listening, so a running
                // import keeps its connection.
                if (!running)
                    bus485.SerialPort.ClosePort();
            }
            return true;
        }

        bool IExport.EndExport(DataImportEventArgs e)
        {
            return true;
        }
    }
}
