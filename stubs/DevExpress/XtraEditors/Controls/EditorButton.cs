// Stand-in for DevExpress.XtraEditors.Controls.EditorButton: a button kind on an editor (the combo's drop-down arrow).
namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        public ButtonPredefines Kind { get; }
    }
}
