namespace Mailmerge4Act.Plugin.Classes
{
    public enum EmailTypeEnum
    {
        SMTP,
        Microsoft,
        Google
    }
}
