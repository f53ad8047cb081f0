/*
 * Defines six named options for schedule history content, each with a fixed explicit number.
 */
namespace Mailmerge4Act.Plugin.Classes.ScheduleSend
{
    public enum ScheduleHistoryType
    {
        None = 0,
        Subject = 1,
        SubjectAndDetails = 2,
        SubjectAndBody = 3,
        SubjectBodyAndAttachments = 4,
        Message_Only = 5,
    }
}
