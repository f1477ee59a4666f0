// Stand-in for Microsoft Enterprise Library (Validation), written for Klex from its callers, because no registry serves the library.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class HasSelfValidationAttribute : Attribute
    {
    }

    // Marks a method "void M(ValidationResults results)" that Validation.Validate invokes.
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    public class SelfValidationAttribute : Attribute
    {
    }
}
