using System;
using System.Linq;
using System.Reflection;
using AWAI.Framework.Classes;

namespace OptinManagerWeb.Classes
{
    /// <summary>
    /// Helper class used by Mailmerge and onsight email functionality
    /// Responsibility:
    ///     to get and set the values of contact and contact custom fileds
    /// </summary>
    /// 
    class FieldValueHelper
    {
        #region Contact field and custom field value handling
        /// <summary>
        /// Converts the value of field
        /// </summary>
        /// <param name="fieldType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static object ConvertValue(string fieldType, object value)
        {
            switch (fieldType)
            {
                case FieldType.InitialCaps:
                case FieldType.Memo:
                case FieldType.Phone:
                case FieldType.Email:
                case FieldType.Character:
                case FieldType.Uppercase:
                case FieldType.Lowercase:
                    if (value != null)
                        return value.ToString();
                    else
                        return null;
                case FieldType.Url:
                    if (value != null)
                        return value.ToString();
                    else
                        return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets the VALUE of a given CONTACT field or contact custom field.
        /// </summary>
        /// <param name="contact">Contact</param>
        /// <param name="field">Identifies contact field</param>
        /// <param name="sValue">Contact value</param> 
        internal static void SetContactFieldValue(Contact contact, Field field, string sValue)
        {
            string name = field.Name;
            PropertyInfo info;

            //if phone field type, then field name has an extension
            if (name.Contains(Constants.PhoneTypeFieldExtension))
            {
                name = name.Replace(Constants.PhoneTypeFieldExtension, "");

                //strip off "Property" suffix from properties that map to contact fields
                if (name.EndsWith("Property"))
                {
                    name = name.Substring(0, name.Length - 8);
                }
            }

            //get PropertyInfo object for selected property
            info = typeof(Contact).GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (info != null)
                //set property VALUE
                info.SetValue(contact, Convert.ChangeType(sValue, info.PropertyType));
            else
                //load CUSTOM FIELD value
                if (contact.CustomFields.Keys.Contains(name))
                    contact.CustomFields[name] = ConvertValue(field.Type, sValue);
                else
                    contact.CustomFields.Add(name, ConvertValue(field.Type, sValue));

        }

        /// <summary>
        /// Gets the VALUE of a given CONTACT field or contact custom field.
        /// </summary>
        /// <param name="contact">Contact</param>
        /// <param name="field">Identifies contact field</param>
        /// <returns>Field value</returns>
        internal static string GetContactFieldValue(Contact contact, Field field)
        {
            string fieldName = field.Name;
            PropertyInfo info;

            //if phone field type, then field name has an extension
            if (fieldName.Contains(Constants.PhoneTypeFieldExtension))
            {
                fieldName = fieldName.Replace(Constants.PhoneTypeFieldExtension, "");

                //strip off "Property" suffix from properties that map to contact fields
                if (fieldName.EndsWith("Property"))
                {
                    fieldName = fieldName.Substring(0, fieldName.Length - 8);
                }
            }

            //get PropertyInfo object for selected property
            info = typeof(Contact).GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);

            if (info != null)
            {
                //load PROPERTY value
                Object objPropVal = info.GetValue(contact);
                if (objPropVal != null)
                    return (objPropVal.ToString());
                else
                    return ("");
            }
            else
            {
                //load a Custom Field value
                foreach (string key in contact.CustomFields.Keys)
                {
                    if (key.ToLower() == fieldName.ToLower())
                    {
                        Object ob = contact.CustomFields[key];
                        return (ob != null ? ob.ToString() : "");
                    }
                }
            }
            return ("");
        }
        #endregion
    }
}
