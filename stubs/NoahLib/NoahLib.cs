// Stand-in for the host's library NoahLib (outside code): the texts of the read-only confirmation in the host's
// languages, and the host's mode flags (OAOEnvironment) that 019's ReadOnlyModeDialogWindow returns. This stand-in
// holds the English texts only; every language id gets them.
namespace Privevex.Noah
{
    public class ReadOnlyConfirmation
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string OptionEdit { get; set; }
        public string OptionEditToolTip { get; set; }
        public string OptionCopy { get; set; }
        public string OptionCopyToolTip { get; set; }
        public string OptionNew { get; set; }
        public string OptionNewToolTip { get; set; }
        public string Cancel { get; set; }
    }

    public static class NoahLib
    {
        public static ReadOnlyConfirmation GetConfirmationReadOnly(int languageID)
        {
            return new ReadOnlyConfirmation
            {
                Title = "Read-only action",
                Description = "This action is read-only. What do you want to do?",
                OptionEdit = "Edit",
                OptionEditToolTip = "Open the action for editing.",
                OptionCopy = "Copy",
                OptionCopyToolTip = "Make a new action from a copy of this one.",
                OptionNew = "New",
                OptionNewToolTip = "Start a new, empty action.",
                Cancel = "Cancel",
            };
        }
    }

    /// <summary>The modes a module can open an action in.</summary>
    public static class ModeFlags
    {
        public const int Normal = 1;
        public const int CopyEvaluationCopyDestination = 2;
        public const int New = 4;
    }
}
