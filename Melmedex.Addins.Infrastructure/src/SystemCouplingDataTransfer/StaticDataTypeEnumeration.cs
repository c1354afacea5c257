/*
 * Static data types; ExternalData is the only member and has value zero.
 */
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    public enum StaticDataTypeEnumeration
    {
        ExternalData
    }
}
