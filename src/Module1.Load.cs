using CrtImplementationDetails;

internal partial class Module1
{
    /// <summary>
    /// The module initializer: loads the module the first time any of its members is used.
    /// </summary>
    static unsafe Module1()
    {
        LanguageSupport languageSupport;
        constructLanguageSupport(&languageSupport);
        try
        {
            initializeLanguageSupport(&languageSupport);
        }
        finally
        {
            destroyLanguageSupport(&languageSupport);
        }
    }
}
