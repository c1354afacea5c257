namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>
    /// Defines a filter expression to check whether the <paramref name="currentSystem"/> has met the requirements to register templates.
    /// </summary>
    /// <param name="currentSystem">The SystemClass to which templates will be added.</param>
    /// <returns>True, if the templates are eligible to register on <paramref name="currentSystem"/>.Otherwise false.</returns>
    public delegate bool SystemTemplateRegistrationPredicate(SystemClass currentSystem);
}
