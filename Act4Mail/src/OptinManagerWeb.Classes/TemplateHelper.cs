using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AWAI.Framework.Classes;
using LanraTro.Lang;
using Mailmerge4Act.Plugin;

namespace OptinManagerWeb.Classes
{
    /// <summary>
    /// Helper class used by Mailmerge and onsight email functionality.
    /// Responsibility: reads and formats the email template string from a resource file.
    /// </summary>
    /// 
    public static class TemplateHelper
    {
        #region READ/WRITE TEMPLATE FILE
        /// <summary>
        /// Reads the EMAIL TEMPLATE text from a resource file, writes to file if the file doesn't exist.
        /// </summary>
        /// <returns>Email template</returns>
        public static string ReadTemplateFromFile()
        {
            string templateBody = "";

            string sFolderName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Constants.AppDirPath;
            
            if (!Directory.Exists(sFolderName))
                Directory.CreateDirectory(sFolderName);

            string sFileName = Path.Combine(sFolderName, Constants.EmailTemplateTextFile);
            try
            {
                if (!File.Exists(sFileName))
                {
                    using (Stream stream = File.Create(sFileName))
                    {
                        stream.Close();
                    }
                    File.WriteAllText(sFileName, Strings.EmailTemplateText, System.Text.Encoding.UTF8);
                }

                return File.ReadAllText(sFileName, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(Constants.EmailTemplateErrorMessage + ex.Message, LogLevel.Error);
            }

            return templateBody;
        }
        #endregion

        #region SendEmail
        /// <summary>
        /// Returns the email message HTML body given the required parameters
        /// </summary>
        /// <param name="sTemplate">Email template</param>
        /// <param name="contact">Contact associated with the email message.</param>
        /// <param name="CompanyID">For web URLS.</param>
        /// <param name="hyperLinkText"></param>
        /// <param name="lstFields">Contact fields that can be used in the template.</param>
        /// <returns></returns>
        public static string GetMessageBody(string sTemplate, Contact contact, string CompanyID,
            string hyperLinkText, IEnumerable<Field> lstFields)
        {
            string parsedString = sTemplate;

            if (string.IsNullOrEmpty(parsedString))
            {
                Logger.GetInstance.Log("Specify the email template", LogLevel.Error);
                return "";
            }

            //STRIP OFF OPENING AND CLOSING <> BRACKETS
            string sFieldName;
            for (int i=0; i< parsedString.Length; i++)
            {
                int j = i;
                char c = parsedString[i];
                sFieldName = "";
                if (c == '<')
                {
                    do
                    {
                        j++;
                    } while (j < parsedString.Length && parsedString[j] != '>');
                    sFieldName = parsedString.Substring(i + 1, j - i - 1);
                    Field field = lstFields.FirstOrDefault(x => x.DisplayName.ToLower() == sFieldName.ToLower());
                    if (field ==  null)
                        Logger.GetInstance.Log("No contact field found for " + sFieldName, LogLevel.Error);
                    else
                    {
                        string sVal = FieldValueHelper.GetContactFieldValue(contact, field);
                        parsedString = parsedString.Replace("<" + sFieldName + ">", sVal);
                    }
                }
                
            }
            parsedString = parsedString.Replace(Environment.NewLine, "<br>");
            string strLink = Constants.BaseURL;
            strLink += Constants.SubscribeToURL;
            strLink += Constants.ContactIDQueryParam + contact.ID.ToString() + "&CompanyID=" + CompanyID;
            strLink = Constants.OpenHREFTag + strLink + "'" + Constants.CloseHREFTag + hyperLinkText + Constants.CloseATag;
            parsedString += "<br>" + strLink;
            return parsedString;
        }
        #endregion
    }
}
