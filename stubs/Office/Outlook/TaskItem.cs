// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): a task (kept in Tasks) and a task
// request (a mail asking the user to take on a task; it arrives in the Inbox).
namespace Microsoft.Office.Interop.Outlook
{
    public class TaskItem : IOutlookItem
    {
        private readonly ItemState state;

        internal TaskItem(Application app)
        {
            state = new ItemState(app, "IPM.Task", OlDefaultFolders.olFolderTasks);
            Recipients = new Recipients(app);
        }

        ItemState IOutlookItem.State => state;

        public string Subject { get => state.Get(); set => state.Set(value); }

        public string Body { get => state.Get(); set => state.Set(value); }

        public OlSensitivity Sensitivity { get; set; }

        /// <summary>The people the task is assigned to.</summary>
        public Recipients Recipients { get; }

        public UserProperties UserProperties => state.UserProperties;
    }

    public class TaskRequestItem : IOutlookItem
    {
        private readonly ItemState state;

        internal TaskRequestItem(Application app)
        {
            state = new ItemState(app, "IPM.TaskRequest", OlDefaultFolders.olFolderInbox);
        }

        ItemState IOutlookItem.State => state;
    }
}
