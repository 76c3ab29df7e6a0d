#pragma warning disable 1591

namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Windows;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="XmlObject", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ChildrenSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTaskDefinition))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.RangeOverLevelsSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.DescendantsSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.LevelSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.RangeOnLevelSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.BookTree))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.RangeSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ParameterSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.MemberSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ReportObject))]
    public class XmlObject : System.ComponentModel.INotifyPropertyChanged {
        
        [System.Diagnostics.Conditional("DEBUG")]
        public static void Dump(object obj) {
        }

        [System.Diagnostics.Conditional("DEBUG")]
        public static void Dump(string format, object obj) {
            try {
                if (obj is System.Collections.IEnumerable)
                  foreach (var item in obj as System.Collections.IEnumerable) { /* force evaluation */ };

                var type = obj == null ? null : obj.GetType();

                if (string.IsNullOrWhiteSpace(format))
                    format = string.Format("Object dump (typeof({0})):\r\n{1}\r\n",
                                           type == null
                                               ? "<null>"
                                               : type.Name, "{0}");

                if (obj == null)
                    return; // nothing to do

                var dataSer = new System.Runtime.Serialization.DataContractSerializer(type);

                using (var stream = new System.IO.MemoryStream()) {
                    try {
                        var writer = System.Xml.XmlDictionaryWriter.CreateTextWriter(stream);
                        dataSer.WriteObject(writer, obj);
                        writer.Flush();

                        var str = System.Text.Encoding.UTF8.GetString(stream.GetBuffer(), 0, (int) stream.Length);
                    }
                    catch (Exception) {
                        // ignore error
                    }
                }
            }
            catch (Exception) {
                // ignore error
            }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        public static void DumpCollection(System.Collections.IEnumerable obj) {
        }

        [System.Diagnostics.Conditional("DEBUG")]
        public static void DumpCollection(string msg, System.Collections.IEnumerable obj) {
            try {
                if (obj != null) {
                    if (string.IsNullOrWhiteSpace(msg))
                        msg = string.Format("Dumping collection (typeof({0})):", obj.GetType().Name);

                    foreach (var xmlObject in obj) {
                    }
                }
            }
            catch (Exception) {
                // ignore  
            }
        }        
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
