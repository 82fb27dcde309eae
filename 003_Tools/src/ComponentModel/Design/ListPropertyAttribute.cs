/*
 * Declares on a property the fixed set of values a grid drop-down should offer, with an optional
 * extra default value that ListPropertyConvertor places ahead of them.
 */
using System;
using System.Collections.Generic;


namespace Tools.ComponentModel.Design  
{
    /// <summary>
    /// Атрибут для определения типов списка, используемых в Properties.       
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public  class ListPropertyAttribute: Attribute
    {
        /// <summary>
        /// The array is copied into a new list, so later changes to the array are not seen; a null
        /// array makes the List constructor throw.
        /// </summary>
        public ListPropertyAttribute(object[] objects)
        {
            this.objects  = new List<object>(objects)  ;
        }

        /// <summary>
        /// Keeps the caller's list itself, so later changes to that list show up in Objects.
        /// </summary>
        public ListPropertyAttribute(List<Object> objects)
        {
            this.objects = objects;
        }    

        private List<object> objects;

        public List<Object> Objects
        {
            get { return objects;}
            set { objects = value;}
        }

        private bool showDefaultValue = false;
        public bool ShowDefaultValue
        {
            get { return showDefaultValue; }
            set { showDefaultValue = value; }
        }
        private object defalutValue;
        public object DefalutValue
        {
            get { return defalutValue; }
            set { defalutValue = value; }
        }
        

    }   
}
