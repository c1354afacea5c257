using System.Reflection;
using CoreMessage = Melmedex.Core.Locale.Message;
namespace Melmedex.Addins.Infrastructure.Utilities
{
    internal static class Translator
    {
        #region Internal Static Methods

        /// <summary>
        /// A helper method for formatting a message with extra debugging information - the context
        /// object.  If the context object is not null, we use it to format the message.  If it's
        /// null, we just use the regular Format() method, which will result in a translation failure
        /// being logged.
        /// </summary>
        /// <param name="contextAssembly">The assembly to use as the message context.</param>
        /// <param name="message">The message to localize.</param>
        /// <param name="args">Any additional arguments to plug into the message.</param>
        /// <returns>The translated message.</returns>
        [Melmedex.Utilities.SkipMessagesForUpdateDictionary]
        internal static string TryFormatWithContext(Assembly contextAssembly, string message, params object[] args)
        {
            // Null is an accepted input, as returned by GetAssemblyOfCurrentCommand when no
            // command is on the stack.
            if (contextAssembly == null)
            {
                return CoreMessage.Format(message, args);
            }
            else
            {
                return CoreMessage.FormatWithContext(contextAssembly, message, args);
            }
        }

        #endregion

    }
}
