// Stand-in for Microsoft Enterprise Library (Validation), written for Klex from its callers, because no registry serves the library.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public class NotNullValidatorAttribute : ValidatorAttribute
    {
        public bool Negated { get; set; }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new NotNullValidator(Negated, MessageTemplate, Tag);
        }

        private class NotNullValidator : Validator
        {
            private readonly bool negated;

            public NotNullValidator(bool negated, string messageTemplate, string tag) : base(messageTemplate, tag)
            {
                this.negated = negated;
            }

            protected override string DefaultMessageTemplate => negated ? "The value must be null." : "The value must not be null.";

            protected override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
            {
                if ((objectToValidate == null) != negated)
                {
                    AddResult(validationResults, currentTarget, key);
                }
            }
        }
    }
}
