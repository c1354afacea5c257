namespace Melmedex.Addins.Infrastructure.Applicability
{
    /// <summary>
    /// Function pointer that takes an
    /// object as an argument and returns
    /// a bool.  This is useful if there is
    /// some input - could be the DataModel
    /// - that a client wants evaluted in
    /// a certain way.
    /// </summary>
    /// <param name="extractedData">What you want evaluated</param>
    /// <returns>The evaluation</returns>
    public delegate bool ChangeSpecCondition(object extractedData);
}
