using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace DataTransfer.Classes.Global
{
    /// <summary>
    /// Používané na definovanie a znova načítanie definície úloh na export a import dát.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TaskCollection : List<Task>
    {
        /// <summary>
        /// Zoznam zariadení.
        /// </summary>
        private DeviceCollection deviceCollection;

        public TaskCollection()
        {            
        }

        /// <summary>
        /// Zoznam zariadení.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public DeviceCollection DeviceCollection
        {
            get { return deviceCollection; }
            set 
            { 
                deviceCollection = value;
                foreach (Task task in this)
                {
                    task.DeviceCollection = value;
                }
            }
        }

        /// <summary>
        /// Vykoná kópiu kolekcie do danej inštancie a raz načítanej kolekcie zariadení.
        /// </summary>
        /// <param name="newDeviceCollection"></param>
        /// <returns></returns>
        public TaskCollection Copy(DeviceCollection newDeviceCollection)
        {
            
            TaskCollection taskCollection = new TaskCollection();
            Task task;
            foreach (Task t in this)
            {
                task = t.Copy();
                task.DeviceCollection = newDeviceCollection;
                taskCollection.Add(task);
            }
            taskCollection.DeviceCollection = newDeviceCollection;
            return taskCollection;
        }
        
        /// <summary>
        /// Pridá novú úlohu do kolekcie.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="addId">Pridať novú Id úlohe</param>
        /// <returns></returns>
        public  Task Add(Task task, bool addId)
        {
            if (addId)
            {
                task.Id = this.NewTaskId;
            }
            task.DeviceCollection = this.DeviceCollection;
            this.Add(task);
            return task;
        }

        /// <summary>
        /// Zistí novú hodnotu id pre úlohu.
        /// </summary>
        public int NewTaskId
        {
            get
            {
                int id = 0;
                // Získavame aktuálne maximum id použitých v úlohách.
                foreach (Task task in this)
                {
                    if (task.Id > id)
                    {
                        id = task.Id;
                    }
                }
                // Vrátime zväčšenú o jedna.
                return (++id);
            }
        }


        /// <summary>
        /// Vráti prvú úlohu s daným id ak sa taká našla inak null.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal Task GetTask(int id)
        {
            foreach(Task task in this)
            {
                if (task.Id == id)
                {
                    return task;
                }
            }
            return null;
        }
    }
}
