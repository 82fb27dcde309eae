/*
 * Event data asking for a food's details to be shown: title, name, price, warning text, allergens
 * and a detail text. The strings start empty and the price starts at 0.
 */
using System;

namespace ZENVEREN.Classes.Midelin
{
    public class ShowFoodDetailEventArgs : EventArgs
    {
        private string title = "";
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private decimal price = 0;

        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }
        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string warningText = "";
        public string WarningText
        {
            get { return warningText; }
            set { warningText = value; }
        }
        private string alergeny = "";
        public string Alergeny
        {
            get { return alergeny; }
            set { alergeny = value; }
        }
        private string detail = "";
        public string Detail
        {
            get { return detail; }
            set { detail = value; }
        }
    }
}
