// Host stand-in: marks a method whose messages the update does not collect.
namespace Melmedex.Utilities
{
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Class)]
    public class SkipMessagesForUpdateDictionaryAttribute : System.Attribute
    {
    }
}
