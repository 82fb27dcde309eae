/*
 * Holds one named value plus the metadata a property grid shows for it (description, category,
 * browsable, read-only), and adapts it to the System.ComponentModel descriptor model. A
 * CustomProperty is built either around a reflected property and its owner or around a standalone
 * display name and value. CustomPropertyDescriptor reads name, description, category, flags and
 * value from the wrapped CustomProperty and sends edits straight into its Value, so the descriptor
 * keeps no value of its own.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Tools.ComponentModel.Design
{
    public class CustomProperty
    {
        private PropertyInfo prop = null;
        private object propertyOwner = null;

        private String description="";
        private string displayName = null;
        private bool browsable = true;
        private bool readOnly = false;
        private string category = "";
       
        private object val = null;

        /// <summary>
        /// The parameterless constructor is private, so callers must use a public overload; fields
        /// keep their initializer defaults of empty description and category, browsable and
        /// writable.
        /// </summary>
        private CustomProperty()
        {
           
        }
        /// <summary>
        /// Stores only the reflected property and its owner; DisplayName and Value stay null, and
        /// the descriptor below reads neither Prop nor PropOwner.
        /// </summary>
        public CustomProperty(PropertyInfo prop, Object owner)
        {
            this.prop = prop;
            this.propertyOwner = owner;
        }

        /// <summary>
        /// Description and category stay empty strings, browsable stays true and read-only stays
        /// false.
        /// </summary>
        public CustomProperty(string displayName, object value)
        {
            this.displayName = displayName;
            val = value;
        }

        public CustomProperty(string displayName, Object value, string description, string category, bool browsable, bool readOnly)
        {
            this.description = description;
            this.displayName = displayName;
            this.category = category;
            this.val = value;
            this.readOnly = readOnly;
            this.browsable = browsable;
        }

        public PropertyInfo Prop
        {
            get { return prop; }
            set { prop = value; }
        }

        public object PropOwner
        {
            get { return propertyOwner; }
            set { propertyOwner = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public bool Browsable
        {
            get { return browsable; }
            set { browsable = value; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        public Object Value
        {
            get { return val; }
            set { val = value; }
        }
        
    }

    class CustomPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Shared reference: edits made through SetValue land in the same CustomProperty the caller
        /// passed in, so the caller sees them with no copying back.
        /// </summary>
        CustomProperty customProperty;

        /// <summary>
        /// DisplayName is handed to the base class as the descriptor's name, so it must be set
        /// before construction.
        /// </summary>
        public CustomPropertyDescriptor(ref CustomProperty customProperty, Attribute[] attrs): base(customProperty.DisplayName, attrs)
        {
            this.customProperty = customProperty;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return null; }
        }

       
        /// <summary>
        /// The component argument is ignored, so every component asked for this property gets the
        /// one stored Value.
        /// </summary>
        public override object GetValue(object component)
        {
            return customProperty.Value;
        }

        public override string Description
        {
            get
            {
                
                return customProperty.Description;
            }
        }

        public override string Category
        {
            get
            {
                return customProperty.Category;
               
            }
        }

        public override string DisplayName
        {
            get
            {
                return customProperty.DisplayName;
                
            }
        }

        public override bool IsBrowsable
        {
            get
            {
                return customProperty.Browsable;
                
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return customProperty.ReadOnly;
                
            }
        }

        public override void ResetValue(object component)
        {
            
        }

        /// <summary>
        /// Returning false reports the value as never differing from a default, matching
        /// CanResetValue.
        /// </summary>
        public  override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override void SetValue(object component, object value)
        {
            customProperty.Value = value;
        }

       
        /// <summary>
        /// The type is the current value's runtime type, so Value must be non-null whenever
        /// PropertyType is read; a Value of 3 yields Int32, and SetValue with "3" changes the
        /// reported type to String.
        /// </summary>
        public override Type PropertyType
        {
            get { return customProperty.Value.GetType();}
        }
    }
}
