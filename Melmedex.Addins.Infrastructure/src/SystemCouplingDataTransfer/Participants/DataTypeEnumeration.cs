/*
 * Scalar, vector and tensor data types with implicit values, so AType is zero and inserting a
 * member shifts every later number.
 */
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    public enum DataTypeEnumeration
    {
        AType,
        Scalar,
        VectorXY,
        VectorYZ,
        VectorXZ,
        VectorXYZ,
        VectorRA,
        VectorAZ,
        VectorRZ,
        VectorRAZ,
        VectorRI,
        VectorIA,
        VectorRIA,
        Tensor2XYZ,
        Tensor4XYZ,
        SymTensor2XYZ,
        SymTensor4XYZ,
        AntisymTensor2XYZ
    }
}
