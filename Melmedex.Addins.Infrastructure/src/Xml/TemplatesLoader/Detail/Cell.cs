/*
 * Cell holds what is read from one component element: its caption, the id of its template, whether
 * it is internal or external, and an optional CellTemplate. Resume fills these values from an
 * XmlNode, and Clone makes an independent copy. A new cell starts with empty strings, an Undefined
 * type and no template.
 */
namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail
{
#region using directives
#endregion

    using System;
    using System.Xml;

    /// <summary>
    /// Represents a cell. The cell could either be an internal or an external cell.
    /// </summary>
    internal class Cell
    {
        /// <summary>
        /// Starting the strings as empty means a cell that was never resumed never returns a null
        /// caption or template id.
        /// </summary>
        internal Cell()
        {
            caption = string.Empty;
            cellTemplateId = string.Empty;
            type = CellType.Undefined;
            cellTemplate = null;
        }

        internal string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        internal string CellTemplateId
        {
            get
            {
                return cellTemplateId;
            }
            set
            {
                cellTemplateId = value;
            }
        }

        internal CellType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        internal CellTemplate CellTemplate
        {
            get
            {
                return cellTemplate;
            }
            set
            {
                cellTemplate = value;
            }
        }

        internal void Resume(XmlNode childNode)
        {
            // The element name alone sets the type. Any other name throws before a field changes,
            // so the cell keeps its previous values.
            switch (childNode.Name)
            {
                case "InternalComponent":
                    type = CellType.Internal;
                    break;
                case "ExternalComponent":
                    type = CellType.External;
                    break;
                default:
                    throw new ArgumentException("Invalid component type " + childNode.Name + ", valid component types are InternalComponent and ExternalComponent.");
            }

            XmlAttribute capAttr = childNode.Attributes["Caption"];
            // Caption is optional. When it is absent, the earlier value stays, which is empty
            // after construction.
            if (capAttr != null)
            {
                caption = capAttr.Value;
            }

            // ComponentTemplateId is read without a null check, so the element must carry it.
            XmlAttribute templateIdAttr = childNode.Attributes["ComponentTemplateId"];
            cellTemplateId = templateIdAttr.Value;
        }

        internal virtual Cell Clone()
        {
            Cell ret = new Cell();

            ret.caption = caption;
            ret.cellTemplateId = cellTemplateId;
            ret.type = type;
            // The template is cloned rather than shared, so editing the copy's template leaves
            // this cell untouched. A null template stays null.
            if (cellTemplate != null)
            {
                ret.cellTemplate = cellTemplate.Clone();
            }

            return ret;
        }

        private string caption;
        private string cellTemplateId;
        private CellType type;
        private CellTemplate cellTemplate;
    }
}
