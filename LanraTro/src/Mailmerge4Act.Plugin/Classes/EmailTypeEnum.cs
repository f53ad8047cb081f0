/*
 * Defines three email types; every other name reuses one of their values.
 */
namespace Mailmerge4Act.Plugin.Classes
{
    public enum EmailTypeEnum
    {
        SMTP,
        Microsoft,
        Google,
        Smtp = SMTP,
        /// <summary>
        /// Gmail has SMTP's value 0, so the two compare equal.
        /// </summary>
        Gmail = SMTP,
        Outlook = Microsoft,
        /// <summary>
        /// EWS and Other both have Google's value 2.
        /// </summary>
        EWS = Google,
        Other = Google
    }
}
