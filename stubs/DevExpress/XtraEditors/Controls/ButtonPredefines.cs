// Stand-in for DevExpress.XtraEditors.Controls.ButtonPredefines.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Plus, Minus, Delete, OK, Search, Clear }
}
