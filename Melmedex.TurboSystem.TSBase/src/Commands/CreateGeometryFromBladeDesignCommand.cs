using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	[Command("CreateGeometryFromBladeDesign", Namespace = "Turbo", Exposure = ExposureLevel.Private)]
	[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry", "CreateGeometry")]	
	public partial class CreateGeometryFromBladeDesignCommand : ICommand
	{
		/// <summary>
		/// Container representing the BladeDesign cell.
		/// </summary>
		[Parameter()]		
		public DataContainerReference Container;				
		/// <summary>
		/// Executes the command.
		/// This command class creates a new BladeEditor model.
		/// An up-to-date Geometry cell appears on the project schematic containing the new model.
		///</summary>
		public void Execute( IFullContext context )
		{
			string bmscriptFile = null;
			using( context.ContainerReadLock( Container ) )
			{				
				// get geometry
				TurboGeometry turboGeometry = null;	
				DataObjectContainer turboGeometryContainer = context.Project.GetContainerObject( Container, TSBaseAddin.ContainerKey ) as DataObjectContainer;
				foreach ( DataObject dataObject in turboGeometryContainer.GetAllDataObjects() )
				{
				  if( dataObject is TurboGeometry )
					{
						turboGeometry = dataObject as TurboGeometry;
						break;
					}
				}
				// make sure we have the latest up to date script
				turboGeometry.SaveIfOpen( context );

				// Set the file name and directory for the script file
				char slashChar = System.IO.Path.DirectorySeparatorChar;
				bmscriptFile = null; 
				// The load script goes in the system's "TS" addin directory as LoadBGD.js; the
				// same path is handed to DesignModeler.RunScript below and deleted at the end, so
				// all three must agree.
				bmscriptFile = context.Project.FileManager.GetActiveAddinDirectoryPath( turboGeometry.GetSystemID(context), "TS" ) + slashChar.ToString()+ "LoadBGD.js";
				DataReference caseFileReference = (DataReference)context.Project.GetProperty(turboGeometry.GetDataReference(), "BGCaseFile" );
				string caseFileLocation = null;
				using( context.ContainerReadLock( caseFileReference.Container ) )
				{
					caseFileLocation = (string)context.Project.GetProperty(caseFileReference, "Location" );
				}
				// BladeGen replaces % with the current date, so we extract the location, don't include it
				// This will break if BladeGen ever changes
				FileInfo bggcf = new FileInfo( caseFileLocation );
				string simpleCaseFilename = bggcf.Name;
				// Backslashes are doubled because the path is pasted inside a JScript string
				// literal, where a single backslash would start an escape sequence; for example
				// C:\a\b.bgd becomes C:\\a\\b.bgd in the script.
				caseFileLocation = caseFileLocation.Replace("\\","\\\\");

				// Check if the BladeGen model is supported in BladeEditor:
				//  - Problem/fatal errors:
				//    - Thicknesses using a % Cam vs % Cam definition
				//    - Angle distrubutions using 'End Angle' definitions
				//  - Warning errors:
				//    - Gap layer feature usage
				//    - Offset layer feature usage
				// Run a Bladegen executable on the model to check for these features
				System.Diagnostics.Process process = new System.Diagnostics.Process();
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
				startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
				startInfo.UseShellExecute = true;
				startInfo.WorkingDirectory = bggcf.DirectoryName;
				startInfo.FileName = "cmd";
				string exe = "\"" + ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath + 
					slashChar.ToString() + "aisol\\BladeModeler\\BladeGen\\UserIO\\GeomCompatCheck\"";
				string bggc = Path.GetFileNameWithoutExtension(simpleCaseFilename) + "_compat.txt";
				// With cmd /C the whole command is wrapped in one extra pair of quotes, so the
				// quoted executable path and the quoted file names survive cmd's quote stripping.
				// The checker gets only bare file names, which resolve against the working
				// directory set above.
				startInfo.Arguments = "/C \"" + exe + " -o \"" + simpleCaseFilename + "\" \"" + bggc + "\"\"";
				process.StartInfo = startInfo;
				process.Start();
				// The checker must finish before its output file is opened; the exit code is not
				// examined, so a missing or short output file surfaces as an exception from the
				// open or from int.Parse.
				process.WaitForExit();
				
				// The output is read as seven integer lines in a fixed order: format version,
				// num_low, start_low, hub gap, shroud gap, hub offset and shroud offset.
				// Reordering these reads would silently mix up the checks.
				FileStream rFile = new FileStream(bggcf.DirectoryName + slashChar.ToString() + bggc, FileMode.Open, FileAccess.Read);
				StreamReader reader = new StreamReader(rFile);
				reader.BaseStream.Seek(0, SeekOrigin.Begin);
				// format version
				int.Parse( reader.ReadLine() );
				int num_low = int.Parse( reader.ReadLine() );
				int start_low = int.Parse( reader.ReadLine() );
				int layer_hubgap = int.Parse( reader.ReadLine() );
				int layer_shroudgap = int.Parse( reader.ReadLine() );
				int layer_hubtri = int.Parse( reader.ReadLine() );
				int layer_shroudtri = int.Parse( reader.ReadLine() );
				reader.Close();
				rFile.Close();
				// we've read the compatibility parameters
				// delete _compat file
				File.Delete(bggcf.DirectoryName + slashChar.ToString() + bggc);

				// Check the compatibility parameters:
				//  - num_low: thicknesses using a '%Cam vs %Cam' definition
				//  - start_low: angle distributions using 'End Angle' definitions
				//  - positive values mean the feature is used, negative values are error codes
				if (num_low > 0)
				{
					throw new Melmedex.Core.Commands.UserReadableFailureException(Message.Format("Thicknesses using a '%Cam vs %Cam' definition are not supported in BladeEditor.\nPlease use an alternative method in the BladeGen model before continuing." ) );
				}
				if (num_low < 0)
				{
					throw new Melmedex.Core.Commands.UserReadableFailureException(Message.Format("Error checking for '%Cam vs %Cam' thickness definitions.\nPlease check the BladeGen model is valid before continuing." ) );
				}
				if (start_low > 0)
				{
					throw new Melmedex.Core.Commands.UserReadableFailureException(Message.Format("Angle distributions using 'End Angle' definitions are not supported in BladeEditor.\nPlease use an alternative method in the BladeGen model before continuing." ) );
				}
				if (start_low < 0)
				{
					throw new Melmedex.Core.Commands.UserReadableFailureException(Message.Format("Error checking angle distributions for 'End Angle' definitions.\nPlease check the BladeGen model is valid before continuing." ) );
				}

				// layer_hubgap, layer_shroudgap: these are part of the gap layer / Cat. A lean and sweep angle layers features:
				//  - use gap definitions to set lean and sweep (phi, tangential) angles
				if (layer_hubgap > 0)
				{
					Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage( Melmedex.Core.Messaging.MessageType.Info, "BladeGen", Message.Format( "Hub gap layers are not supported in BladeEditor and will be omitted." ) );
				}
				else if (layer_hubgap < 0)
				{
					throw new Melmedex.Core.Commands.UserReadableFailureException(Message.Format("Error checking for hub gap layers.\nPlease check the BladeGen model is valid before continuing." ) );
				}
				if (layer_shroudgap > 0)
				{
					Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage( Melmedex.Core.Messaging.MessageType.Info, "BladeGen", Message.Format( "Shroud gap layers are not supported in BladeEditor and will be omitted." ) );
				}
				else if (layer_shroudgap < 0)
				{
					throw new Melmedex.Core.Commands.UserReadableFailureException(Message.Format("Error checking for shroud gap layers.\nPlease check the BladeGen model is valid before continuing." ) );
				}

				// layer_hubtri, layer_shroudtri: these are part of the offset layer / Cat. A lean and sweep angle layers features:
				//  - use triangular offset profiles to do what gap layers do
				if (layer_hubtri > 0)
				{
					Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage( Melmedex.Core.Messaging.MessageType.Info, "BladeGen", Message.Format( "Hub offset layers are not supported in BladeEditor and will be omitted." ) );
				}
				else if (layer_hubtri < 0)
				{
					throw new Melmedex.Core.Commands.UserReadableFailureException(Message.Format("Error checking for hub offset layers.\nPlease check the BladeGen model is valid before continuing." ) );
				}
				if (layer_shroudtri > 0)
				{
					Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage( Melmedex.Core.Messaging.MessageType.Info, "BladeGen", Message.Format( "Shroud offset layers are not supported in BladeEditor and will be omitted." ) );
				}
				else if (layer_shroudtri < 0)
				{
					throw new Melmedex.Core.Commands.UserReadableFailureException(Message.Format("Error checking for shroud offset layers.\nPlease check the BladeGen model is valid before continuing." ) );
				}

				// FileMode.Create overwrites any LoadBGD.js left from an earlier run.
				FileStream file = new FileStream( bmscriptFile, FileMode.Create, FileAccess.Write );
				StreamWriter writer = new StreamWriter(file);
				// This culture object is not passed to the writer or to anything else in this
				// method.
				var ci = new System.Globalization.CultureInfo( "en-US" );
				writer.BaseStream.Seek( 0, SeekOrigin.Begin );
				string js = @"
// Start DM script
var bg = ag.wb.AddinManager.Addin(""BladeEditor"");
if( !bg || !bg.PagePath )
{
  var messagestring = ag.stringTable.String(""ID_BM_NOT_AVAILABLE"");
  var captionstring = ag.stringTable.String(""MelmedexWorkBench"");
  ag.guiScript.wbErrorMsgBox(messagestring, captionstring);
}
else
{
  var BMScript = bg.BMScript;

  //Load the BGD file
  bg.CreateComponentByBGD(""" + caseFileLocation + @""");
  //agb.Regen(); // update the model
}
//End DM JScript
";
				writer.Write( js );
				writer.Flush();
				file.Close();
			}
			
			// Create new geometry
			IEnumerable<DataContainerReference> containerReferencesBefore = context.Project.GetContainers();
			DataReference BGTemplateRef = FoundationAddin.GetSystemTemplateByName(context, "Geometry");
			CreateSystemFromTemplateCommand.InvokeAndWait(context, BGTemplateRef, "Geometry");
			IEnumerable<DataContainerReference> containerReferencesAfter = context.Project.GetContainers();
			var newContainerReference = from containerRef in containerReferencesAfter
									where ( !containerReferencesBefore.Contains(containerRef ) )
									select containerRef;
										
			// Exactly one new container named "Geometry" is required; any other count or name
			// means the template produced something unexpected and the command aborts before
			// DesignModeler is touched.
			if( newContainerReference.Count() != 1)
				throw new ApplicationException( "Error creating geometry. Wrong number of cells created when creating geometry template");

			if( newContainerReference.First().BaseName != "Geometry" )			
				throw new ApplicationException( "Error creating geometry. Unrecognised cell when creating geometry template");

			DataContainerReference geometryContainer = newContainerReference.First();

			
			// The component is captured now because the final UpdateComponentCommand needs it
			// after DesignModeler has exited.
			DataReference componentReference = ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait( geometryContainer, false )[ 0 ];
			
			// Switch DM into batch modeler
			ArgumentDictionary arguments = new ArgumentDictionary();
			arguments.Clear();
			arguments.Add( "GeometryContainer", geometryContainer );
			arguments.Add( "startInBatchMode", true );
			arguments.Add( "suppressUnitBox", true );
			// The steps below run strictly in sequence, each waited on: start in batch mode, exit
			// to clear the internal state, reopen non-interactively for editing, run the script,
			// exit. The script needs an open, freshly reset session.
			context.InvokeWithValidArgs( "DesignModeler.Start", arguments ).Wait();								
			
			// first exit DM - clears the internal states
			arguments.Clear();
			arguments.Add( "GeometryContainer", geometryContainer );
			context.InvokeWithValidArgs( "DesignModeler.Exit", arguments ).Wait();
			
			// Edit geometry to create the fluid bodies
			arguments.Clear();
			arguments.Add( "GeometryContainer", geometryContainer );
			arguments.Add( "Interactive", false );
			context.InvokeWithValidArgs( "DesignModeler.EditGeometry", arguments ).Wait();													
			
			// Run the script to create the geometry
			arguments.Clear();
			arguments.Add("GeometryContainer", geometryContainer);
			arguments.Add("ScriptFile", bmscriptFile);
			// useAsMacro runs the file as a macro inside the open session, which is what lets it
			// reach the BladeEditor addin through ag.wb.
			arguments.Add("useAsMacro", true);
			context.InvokeWithValidArgs("DesignModeler.RunScript", arguments).Wait();
						
			// Exit DM
			arguments.Clear();
			arguments.Add( "GeometryContainer", geometryContainer );
			context.InvokeWithValidArgs( "DesignModeler.Exit", arguments ).Wait();												
			
			// this is needed to stop the NC
			ProjectSchematic.Commands.UpdateComponentCommand.InvokeAndWait( componentReference );
			
			// The script is deleted only on the success path; if an earlier step throws,
			// LoadBGD.js stays in the addin directory until the next run overwrites it.
			File.Delete(bmscriptFile);			
		}
	}
}
