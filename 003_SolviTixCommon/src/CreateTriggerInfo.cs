/*
 * Describes a database trigger: its name, target table, whether it runs before or after the event,
 * which event fires it, and a list of field names. Each Set method stores one value and returns
 * the same instance so calls can be chained, and the read-only properties return what was stored.
 */
using System;

namespace SolviTix.Common
{
    public class CreateTriggerInfo
    {
        public enum TriggerExecutionTime
        {
            Before,
            After
        }

        public enum Event
        {
            Insert,
            Update,
            Delete,
            InsertOrUpdate

        }

        #region member variables
        private String _triggerName;
        private String _tableName;
        /// <summary>
        /// Enum fields start at their first members, so an instance that was never set reports
        /// Before and Insert.
        /// </summary>
        private TriggerExecutionTime _executionTime;
        private Event _triggerEvent;
        private String[] _fields;
        #endregion

        #region constructor
        public CreateTriggerInfo()
        {
            // Starts with an empty array so Fields is not null before SetFields is called; name
            // and table stay null until set.
            _fields = new String[0];
        }
        #endregion

        #region setting methods
        public CreateTriggerInfo SetName(String triggerName)
        {
            this._triggerName = triggerName;
            return this;
        }

        public CreateTriggerInfo SetTable(String tableName)
        {
            this._tableName = tableName;
            return this;
        }

        public CreateTriggerInfo SetFields(String[] fields)
        {
            // Copies into a new array of the same length, so later changes to the caller's array
            // do not reach this object; a null argument throws on fields.Length.
            this._fields = new String[fields.Length];
            Array.Copy(fields, _fields, fields.Length);
            return this;
        }

        public CreateTriggerInfo SetTriggerExecutionTime(TriggerExecutionTime exTime)
        {
            this._executionTime = exTime;
            return this;
        }

        public CreateTriggerInfo SetTriggerEvent(Event triggerEvent)
        {
            this._triggerEvent = triggerEvent;
            return this;
        }
        #endregion

        #region getter methods
        public String TriggerName
        {
            get { return _triggerName; }
        }

        public String TableName
        {
            get { return _tableName; }
        }

        public TriggerExecutionTime ExecutionTime
        {
            get { return _executionTime; }
        }

        public Event TriggerEvent
        {
            get { return _triggerEvent; }
        }

        public String[] Fields
        {
            get { return _fields; }
        }
        #endregion
    }
}
