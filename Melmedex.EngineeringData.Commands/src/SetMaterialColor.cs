/*
 * Sets the display color of one material in an engineering data container from three integer
 * channel values. Execute takes a garbage-collecting write lock on the material's container,
 * resolves the material, writes the color and signals property changes so listeners refresh. The
 * journaling attributes map this command to the Material SetColor call for two containers. The
 * static documentation lookup returns help text for the whole command or for a single parameter.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    [DataEntityMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data",
           "Material",
           "SetColor")]
    [DataEntityMethodForJournalingAttribute("ignore:Engineering Data Favorite Library",
          "Material",
          "SetColor")]
    public partial class SetMaterialColor : ICommand
    {
        #region Command Parameters

        /// <summary>
        /// The material in which new material property will be added.
        /// </summary>
        [Parameter]
        public DataReference Material;

        /// <summary>
        /// Red component of the color assigned to material.
        /// </summary>
        [Parameter]
        public int Red;

        /// <summary>
        /// Green component of the color assigned to material.
        /// </summary>
        [Parameter]
        public int Green;

        /// <summary>
        /// Blue component of the color assigned to material.
        /// </summary>
        [Parameter]
        public int Blue;

        #endregion

        #region ICommandBase Methods

        /// <summary>
        /// The method that is executed when the command is called.
        /// </summary>
        public void Execute(IFullContext context)
        {
         
            // Until the add-in has initialized, the command does nothing and raises no error.
            if (Addin.hasInitialized == false)
                return;

            // A null material reference is rejected before any lock is taken.
            if (Material == null)
                throw new ArgumentNullException();

            // The lock covers the material's own container, so binding, color writing and the
            // change signal all run under the same write lock.
            using (LockingHelper.ContainerWriteLockAndGC(context, Material.Container))
            {
                // TryBind returns null when the reference does not resolve to an IMaterial; that
                // case is handled after the color is built.
                var materialObject = context.Project.TryBind<Melmedex.EngineeringData.Material.IMaterial>(Material);
                // Each int is narrowed to a byte; in an unchecked context only the low 8 bits
                // survive, so Red = 300 becomes 44 and Red = -1 becomes 255.
                var color = new Melmedex.Utilities.Color
                {
                    Red = (byte)Red,
                    Green = (byte)Green,
                    Blue = (byte)Blue,
                };
                // An unresolved material ends the command silently, still inside the lock, with
                // nothing changed.
                if (materialObject == null)
                    return;
                Melmedex.EngineeringData.Material.Utility.SetColor(materialObject, color);
                // The same reference is bound again as the data-model object, and its change
                // signal is raised with an empty property-name list after the color is stored.
                context.Project.TryBind<MaterialDataObject>(Material).SignalPropertyChanges(new string[0]);
            }
        }

        public void Undo(IFullContext context)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Redo(IFullContext context)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region Documentation
        /// <summary>
        /// Gets the documentation for the specified parameter.
        /// </summary>
        /// <param name="paramName">Name of the parameter.</param>
        /// <returns></returns>
        public static string _GetDocumentation_(string paramName)
        {
            // An empty name asks for the command-level summary and script example; paramName must
            // not be null, since its Length is read first.
            if (paramName.Length == 0)
            {
                return @"<summary>
     <para>
         Add a new 'Color' property in a material.
     </para>
 </summary>
 
 <example>
     <code>
         template1 = GetTemplate(TemplateName=""EngData"")
         system1 = template1.CreateSystem()
         engineeringData1 = system1.GetContainer(ComponentName=""Engineering Data"")
         structuralSteel = engineeringData1.GetMaterial(Name=""Structural Steel"")
         structuralSteel.SetColor(Material=""strucutralSteel"", Red=""255"", Green=""0"", Blue=""0"")
     </code>
 </example>";
            }
            if (paramName == "Material")
            {
                return @"<para>The material in which new material property will be added.</para>";
            }
            if (paramName == "Red")
            {
                return @"<para>Red component of the color assigned to material.</para>";
            }
            if (paramName == "Green")
            {
                return @"<para>Green component of the color assigned to material.</para>";
            }
            if (paramName == "Blue")
            {
                return @"<para>Blue component of the color assigned to material.</para>";
            }

            // Names other than the four parameters get null.
            return null;
        }
        #endregion
    }
}
