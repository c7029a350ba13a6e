namespace LanneRia.Forms
{
    /// <summary>
    /// Predicate that takes user input and returns whether it is accepted.
    /// </summary>
    public delegate bool ValidInput(string userInput);
}
