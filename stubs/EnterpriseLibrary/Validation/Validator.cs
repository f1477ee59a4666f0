// Stand-in for Microsoft Enterprise Library (Validation), written for Klex from its callers, because no registry serves the library.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public abstract class Validator
    {
        private string messageTemplate;

        protected Validator(string messageTemplate, string tag)
        {
            this.messageTemplate = messageTemplate;
            Tag = tag;
        }

        public string MessageTemplate
        {
            get => messageTemplate ?? DefaultMessageTemplate;
            internal set => messageTemplate = value;
        }

        public string Tag { get; internal set; }

        protected abstract string DefaultMessageTemplate { get; }

        protected abstract void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults);

        internal void Validate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            DoValidate(objectToValidate, currentTarget, key, validationResults);
        }

        internal void AddResult(ValidationResults validationResults, object currentTarget, string key)
        {
            validationResults.AddResult(new ValidationResult(MessageTemplate, currentTarget, key, Tag, this));
        }
    }
}
