namespace LanneRia.Forms
{
    /// <summary>
    /// Callback carrying a boolean flag and a page string.
    /// </summary>
    public delegate void AllowNextPageDelegate(bool value, string page);
}
