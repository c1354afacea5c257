/*
 * Enumerates six operations: delete, reset, duplicate, exit, save and replace.
 */
namespace Melmedex.Polyflow
{
    public enum PFLApplicationBusyOperationEnums
    {
        Delete,
        Reset,
        Duplicate,
        Exit,
        Save,
        Replace
    }
}
