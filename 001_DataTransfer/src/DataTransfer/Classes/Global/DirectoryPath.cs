/*
 * Holds a working-directory path for the property grid, edited with a folder browser, along with a
 * DirectoryInfo for it. The Path setter and SetDirectoryInfo keep the two in step from either
 * side. The DirectoryInfo is not kept by binary serialization.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using Tools.ComponentModel.Design;

namespace DataTransfer.Classes.Global
{
    [Serializable]
    public class DirectoryPath : ExpandableObject 
    {
        private string directoryPath;
        [NonSerialized]
        private DirectoryInfo dInfo;
        private string fileExtension = "";

        public DirectoryPath()
        {
        }
        
        [Browsable(true)]
        [OrderProperty(110)]
        [DisplayName("Pracovný adresár")]
        [Description("Cesta k pracovnému adresáru.")]
        [Editor(typeof(UIFolderBrowserEditor), typeof(UITypeEditor))]
        public string Path
        {
            get { return directoryPath; }
            set 
            { 
                directoryPath = value;
                // A path of zero or one non-blank character creates no DirectoryInfo, and any
                // previous one stays in place.
                if (directoryPath.Trim().Length > 1)
                    dInfo = new System.IO.DirectoryInfo(directoryPath);
            }
        }

        public DirectoryInfo GetDirectoryInfo()
        {
            return this.dInfo;
        }

        /// <summary>
        /// Takes the path from the DirectoryInfo's full name, bypassing the length check in the
        /// Path setter.
        /// </summary>
        public void SetDirectoryInfo(DirectoryInfo dInfo)
        {
            this.dInfo = dInfo;
            this.directoryPath = dInfo.FullName;
        }

        [DisplayName("Povolená prípona")]
        [Browsable(false)]
        [OrderProperty(120)]
        [Description("Povolené prípony (v tvara *.txt).")]
        public string FileExtension
        {
            get { return this.fileExtension; }
            set { this.fileExtension = value; }
        }

        /// <summary>
        /// The shallow copy shares the same DirectoryInfo instance.
        /// </summary>
        public DirectoryPath Copy()
        {
            return (DirectoryPath)this.MemberwiseClone();
        }
    }
}
