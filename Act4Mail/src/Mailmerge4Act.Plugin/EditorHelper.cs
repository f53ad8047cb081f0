namespace Mailmerge4Act.Plugin
{
    public static class EditorHelper
    {
        /// <summary>Caption of the template editor's ribbon page with the file and edit commands.</summary>
        public const string FILE_EDIT_REGION = "File";
    }
}
