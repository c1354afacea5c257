/*
 * Component input kinds, each tagged with a Description attribute holding its lower-camel text
 * form.
 */
#region

using System.ComponentModel;

#endregion

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
	internal enum ComponentInputType
	{
		[Description("mandatoryInput")]
		MandatoryInput,
		[Description("optionalInput")]
		OptionalInput
	}
}
