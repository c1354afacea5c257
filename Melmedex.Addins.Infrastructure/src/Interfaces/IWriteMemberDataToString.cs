namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Represents an object that can write its member data to a string.
    /// </summary>
    public interface IWriteMemberDataToString
    {
        /// <summary>
        /// Writes the member data to a string.
        /// </summary>
        string WriteMemberDataToString();
    }
}
