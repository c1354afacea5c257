/*
 * Creates a named child element on an XML node or document, appends it, and returns it for
 * chaining.
 */
using System.Xml;

namespace Melmedex.Rom.Commands
{
    internal static class XmlExtension
    {
        public static XmlElement AddElement(this XmlNode element, string name)
        {
            // An XmlDocument's OwnerDocument is null, so a document must create the element
            // itself.
            XmlElement item = (element as XmlDocument ?? element.OwnerDocument).CreateElement(name);
            element.AppendChild(item);
            return item;
        }
    }
}
