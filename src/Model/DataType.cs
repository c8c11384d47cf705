using System;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Values run from SmallInt = 0 to Inherited = 14 in declaration order. Inserting a member
    /// anywhere but the end shifts every later value.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// 16-bit signed integer
        /// </summary>
        SmallInt,

        /// <summary>
        /// Signed 32-bit integer
        /// </summary>
        Integer,

        /// <summary>
        /// Single-precision floating point
        /// </summary>
        Single,

        /// <summary>
        /// Double-precision floating point
        /// </summary>
        Double,

        /// <summary>
        /// Currency type
        /// </summary>
        Currency,

        /// <summary>
        /// System date type
        /// </summary>
        Date,

        Boolean,
        TinyInt,
        UnsignedTinyInt,
        UnsignedSmallInt,
        UnsignedInt,
        BigInt,
        UnsignedBigInt,
        WChar,
        Inherited,

    }
}
