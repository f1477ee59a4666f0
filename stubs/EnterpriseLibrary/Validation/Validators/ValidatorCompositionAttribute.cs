// Stand-in for Microsoft Enterprise Library (Validation), written for Klex from its callers, because no registry serves the library.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public enum CompositionType
    {
        And,
        Or
    }

    // Combines the validator attributes of one property; without it they are And-combined.
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ValidatorCompositionAttribute : Attribute
    {
        public ValidatorCompositionAttribute(CompositionType compositionType)
        {
            CompositionType = compositionType;
        }

        public CompositionType CompositionType { get; }
    }
}
