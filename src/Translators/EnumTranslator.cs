/*
 * Maps values between enums that share member names. Convert parses the source's name into
 * TTarget, ignoring case. ConvertToString returns a value's name.
 */
using System;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class EnumTranslator
    {
        public static TTarget Convert<TSource, TTarget>(this TSource source)
        {
            // Enum.Parse throws an ArgumentException when TTarget has no member with the source's
            // name.
            return (TTarget)Enum.Parse(typeof(TTarget), source.ToString(), true);
        }

        public static string ConvertToString<TSource>(TSource source)
        {
            return Enum.GetName(typeof(TSource), source);
        }
    }
}
