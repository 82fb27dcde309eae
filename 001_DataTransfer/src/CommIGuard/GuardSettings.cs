using System;
using System.ComponentModel;
using Design = Tools.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace CommIGuard
{
    [XmlRoot(ElementName = "GuardSettings", Namespace = "http://wellarex.com/schemas/EntryPoint/1.0/GuardSettings.xsd", IsNullable = false)]
    public class GuardSettings : Tools.ComponentModel.Design.ExpandableObject
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. This one keeps the field
        /// defaults.
        /// </summary>
        public GuardSettings() { }

        public GuardSettings(string ipAddress, int daysBefore)
        {
            this.ipAddress = ipAddress;
            this.daysBefore = daysBefore;
        }

        private const string CategoryBasic = "1. Základné";

        private string ipAddress = "127.0.0.1";
        /// <summary>
        /// Guard subtracts this many whole days from the current time to get the start of the
        /// default read range.
        /// </summary>
        private Int32 daysBefore = 15;



        [Description("IP adresa terminálu.")]
        [DisplayName("IP adresa")]
        [Category(CategoryBasic)]
        [Design.OrderProperty(10)]
        [Browsable(true)]
        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        [Description("Počet dní dozadu, ktoré budú vyčítavané.")]
        [DisplayName("Počet dní dozadu")]
        [Design.OrderProperty(20)]
        [Browsable(true)]
        [Category(CategoryBasic)]
        public Int32 DaysBefore
        {
            get { return daysBefore; }
            set { daysBefore = value; }
        }

    }
}
