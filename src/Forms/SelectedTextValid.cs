namespace LanneRia.Forms
{
    /// <summary>
    /// Predicate that takes selected text and returns whether it is accepted.
    /// </summary>
    public delegate bool SelectedTextValid(string selectedText);
}
