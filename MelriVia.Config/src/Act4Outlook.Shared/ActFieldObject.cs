using System;

namespace Act4Outlook.Shared
{
    /// <summary>
    /// Class for holding Act! Field metadata
    /// </summary>
    public class ActFieldObject : IComparable<ActFieldObject>
    {
        private readonly object _fieldDescriptor;
        private readonly string _displayName;

        /// <summary>
        /// Field Descriptor, handle on Act! Object
        /// </summary>
        public object FieldDescriptor
        {
            get { return _fieldDescriptor; }
        }

        /// <summary>
        /// Gets the Act! Field Name
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fd">Field handle</param>
        /// <param name="display">Display Name</param>
        public ActFieldObject(object fd, string display)
        {
            this._fieldDescriptor = fd;
            this._displayName = display;
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>string</returns>
        public override string ToString() { return DisplayName; }

        /// <summary>
        /// Override Equals
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>True if Equals</returns>
        public override bool Equals(object obj)
        {
            try
            {
                ActFieldObject o = obj as ActFieldObject;
                return o != null && o.DisplayName == DisplayName;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Hash code based on DisplayName
        /// </summary>
        /// <returns>int value</returns>
        public override int GetHashCode()
        {
            return DisplayName.GetHashCode();
        }

        /// <summary>
        /// Compare to other object (used for sorting)
        /// </summary>
        /// <param name="other">Other</param>
        /// <returns>Compare Statement, -1, 0 or 1</returns>
        public int CompareTo(ActFieldObject other)
        {
            try { return string.Compare(DisplayName, other?.DisplayName); }
            catch { }
            return -1;
        }

    }
}
