// Stand-in for Microsoft Enterprise Library (Validation), written for Klex from its callers, because no registry serves the library.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public class ValidationResult
    {
        public ValidationResult(string message, object target, string key, string tag, Validator validator)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
