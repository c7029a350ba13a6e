namespace LanneRia.Forms
{
    /// <summary>
    /// Predicate that takes edited text and returns whether it is accepted.
    /// </summary>
    public delegate bool EditedTextValid(string editedText);
}
