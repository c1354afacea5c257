using System;
using System.Collections.Generic;
using System.Xml;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
   /// <summary>
   /// Class providing the user the ability to access a system template.
   /// </summary>
   public class SystemTemplate
   {
      string image;
      string id;
      /// <summary>
      /// Holds every cell in document order, including non-internal ones; ActualCells filters them.
      /// </summary>
      List<Cell> cells;
      internal SystemTemplate()
      {
         this.cells = new List<Cell>();
      }

      /// <summary>
      /// Gets the system template identifier
      /// </summary>
      internal string Id
      {
         get
         {
            return id;
         }
      }

      /// <summary>
      /// Gets the list of cells
      /// </summary>
      internal List<Cell> Cells
      {
         get
         {
            return cells;
         }
      }

      /// <summary>
      /// Gets the list of cells hosting cell templates inside the system
      /// </summary>
      internal List<Cell> ActualCells
      {
         // A new list on each call; adding to it does not change the template, but its cells are
         // the same objects.
         get
         {
            List<Cell> result = new List<Cell>();
            foreach (Cell c in this.cells)
            {
               if (c.Type == CellType.Internal)
               {
                  result.Add(c);
               }
            }
            return result;
         }
      }

      /// <summary>
      /// This method clones the current SystemTemplate
      /// </summary>
      /// <returns></returns>
      internal SystemTemplate Clone()
      {
         // Cells are cloned one by one, so expanding a clone's cells leaves this template's cells
         // unchanged.
         SystemTemplate clone = new SystemTemplate();
         clone.image = this.image;

         foreach (Cell c in this.cells)
         {
            clone.Cells.Add(c.Clone());
         }

         clone.id = this.id;

         return clone;
      }

      internal void Resume(XmlNode node)
      {
         XmlNode idNode = node.Attributes.GetNamedItem("Id");
         // A missing Id attribute leaves the id null instead of throwing.
         this.id = idNode != null ? idNode.Value : null;

         // iterate over cell nodes
         foreach (XmlNode n in node.ChildNodes)
         {
            // Each element child becomes a cell whatever its name; text and comment nodes are
            // skipped.
            if (n.NodeType == XmlNodeType.Element)
            {
               Cell cell = new Cell();
               cell.Resume(n);
               this.cells.Add(cell);
            }
         }
      }
   }
}
