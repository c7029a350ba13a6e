/*
 * Five placements: the four sides and the middle.
 */
namespace LanneRia.Controls
{
    public enum DockablePanelLocation
    {
        Left,
        Top,
        Right,
        Bottom,
        Middle
    }
}
