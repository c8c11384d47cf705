namespace Ixvatro.Biml.SsasEmitter.Validation
{
    using Ixvatro.Flow.FlowFramework.Validation;

    /// <summary>
    /// Validation codes of the SSAS emitter.
    /// </summary>
    public static class SsasEmitterValidationCode
    {
        /// <summary>
        /// A required property of an emitter model node was not set.
        /// </summary>
        public const ValidationCode PropertyUnset = ValidationCode.RequiredPropertyNotSupplied;
    }
}
