/*
 * Top-level menu; each added entry comes back as an IActionMenuItem.
 */
namespace LanneRia.Controls
{
    public interface IMainMenu
    {
        IActionMenuItem AddActionMenuItem(string text);
    }
}
