/*
 * Lists the kinds of files the Polyflow add-in tells apart, ending with an Unknown member.
 */
namespace Melmedex.Polyflow
{
    public enum FileType
    {
        Mesh,
        Data,
        P3rc,
        Res,
        Rst,
        Neu,
        Poly,
        Lst,
        CfxResults,
        Pub,
        Clp,
        Mix,
        Csv,
        Prb,
        Crv,
        Cnvg,
        Xml,
        Txt,
        Unknown
    }
}
