/*
 * Defines three alignments; Center is another name for Middle, value 1.
 */
namespace LanraTro.Config
{
    public enum DocumentAlign
    {
        Left,
        Middle,
        Right,
        Center = Middle
    }
}
