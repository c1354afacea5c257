/*
 * Loads feature definitions embedded in an assembly: each manifest resource whose name ends with
 * ".features.xml", compared in invariant lower case, is passed to
 * Features.Current.LoadFeaturesFromAssembly.
 */
using System;
using System.Globalization;
using System.Reflection;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;

namespace Melmedex.Polyflow {
    public static class FeatureAssemblyHelper
    {
        public static void LoadFeatures(Assembly asm)
        {
            const string fileExtension = ".features.xml";
            var resources = asm.GetManifestResourceNames();
            var featureXmlFiles = Array.FindAll(resources, item => item.ToLower(CultureInfo.InvariantCulture).EndsWith(fileExtension));
            
			foreach (var file in featureXmlFiles)
			{
				// load the features inside the given assembly
				try
				{
					Features.Current.LoadFeaturesFromAssembly(asm, file);
				}
				catch (Exception e)
				{
					// A failing file only produces a warning, so the remaining feature files still
					// load.
					ErrorHelper.PublishWarningMessage(e.Message, "Feature Loading Error", "Polyflow");
				}
			}
        }
    }
}
