using ZENVEREN.Classes;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENVEREN.ConfigEPTE
{
    /// <summary>
    /// TouchBar button class for XML and DB export and import,
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(InformatorObject))]
    [System.Xml.Serialization.XmlInclude(typeof(AttendanceObject))]
    [System.Xml.Serialization.XmlInclude(typeof(ToolBarButtonCollection))]
    public class ToolBarButton : INotifyPropertyChanged
    {
        /// <summary>
        /// Member numbers follow declaration order, with None as 0 and EatReleasing as 7, so
        /// inserting or reordering members changes the number of every later one. None has no
        /// Description.
        /// </summary>
        public enum Type
        {
            None,                   //0  Bez akcie
            [Description("Snimanie")]
            Reading,               //1  Snimanie
            [Description("Informator")]
            Informator,             //2  Informator
            [Description("Dochadzka")]
            Attendance,              //3  Dochadzka
            [Description("Nastavenia")]
            Settings,               //4  settings
            [Description("Kolekcia tlacidiel")]
            ButtonCollection,        //5  Kolekcia tlacidiel
            [Description("Objednavaci terminal pre jedalen")]
            EatOrdering,            //6 Objednavaci terminal pre jedalen
            [Description("Vydajovy terminal pre jedalen")]
            EatReleasing,           //7 Vydajovy terminal pre jedalen
            
        }

        /// <summary>
        /// Sracova klavesova kembinacia na vyvolanie dialogu zaloiek
        /// </summary>
        Keys shortcut;

        private string name = "Záložka";

        private bool isDefault;

        private bool visible;

        private int order;

        /// <summary>
        /// Stays None (0), meaning no action, unless set.
        /// </summary>
        Type toolBarType;

        /// <summary>
        /// Seconds. The 10 stays when a loaded record carries no value.
        /// </summary>
        int sessionTime = 10; //10 sekund

        object setting;

        bool controlSession;

        bool useLastPushed; //posledna pouzita zaloha

        /// <summary>
        /// Znazov polozky
        /// </summary>
        public string Name
        {
            // Every property keeps a public getter and setter, which XmlSerializer needs to write
            // and read it.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Ak je na zdielanom zariadeli da sa nastavit automaticke zatvorenie a nastavenie 
        /// na default, kolko sekud od uzivatelskej akcie to bude trvat
        /// </summary>
        public int SessionTime
        {
            get { return sessionTime; }
            set { sessionTime = value; }
        }

        /// <summary>
        /// Je kliknuta?
        /// </summary>
        public bool IsDefault
        {
            get { return isDefault; }
            set
            {
                // Raised on every assignment, even when the value is unchanged. The sender passed
                // is the new boolean value, not this button, so handlers cannot cast sender to
                // ToolBarButton.
                isDefault = value;
                //notify
                if (PropertyChanged != null)
                    PropertyChanged(value, new PropertyChangedEventArgs("IsDefault"));

            }

        }

        /// <summary>
        /// Je viditelna?
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        /// <summary>
        /// Poradie zobrazenia
        /// </summary>
        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Typ formulara pre jeho vytvorenie a zobrazenie - typ enum
        /// </summary>
        public Type ToolBarType
        {
            get { return toolBarType; }
            set { toolBarType = value; }
        }

        /// <summary>
        /// Objekt nastavenia, napr. pre informator instance, pre tlacidlovu listu je to collekcia, atd...
        /// </summary>
        public object Setting
        {
            // Declared as object, so XmlSerializer can write only the types named in the
            // XmlInclude attributes on this class. A new settings type needs its own XmlInclude.
            get { return setting; }
            set { setting = value; }
        }

        /// <summary>
        /// ci je vacsinu casu zobrazena.. ma specialne spravanie - po uplynuti casu sa zmeni na zakladnu a dalej sa
        /// neovpajaju objekty :
        /// ControlSession True je vacsinu casu aktivny..no pre isDefault spravam zastavy a nastavim default na true, vo forme
        /// zacnem snimat, ak sa vyvola forma, ktora je ControlSession True, tak potom sa mi vyvola Informator, bez 
        /// interakcie. Ako kedby ho to automaticky nacitavalo v tychto intervaloch.. Takze po uplynuti casu sa nastavi False a default na
        /// na isDefault na True..takze sa vypne interakcia. Az po dalsej interakcii sa strati cas posledneho volania formy a doda sa session cas
        /// </summary>
        public bool ControlSession
        {
            get { return controlSession; }
            set { controlSession = value; }
        }

        /// <summary>
        /// Pouzivat paemtat poslednu Zalozku a pouzit ju ako defaultnu
        /// </summary>
        public bool UseLastPushed
        {
            get { return useLastPushed; }
            set { useLastPushed = value; }
        }

        /// <summary>
        /// Klavesova skratka, pre prechod na zalozku
        /// </summary>
        public Keys ShortCut
        {
            // Keys.None until set.
            get { return shortcut; }
            set { shortcut = value; }
        }

        /// <summary>
        /// Notifikacia na zmenu ISDEfault
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
