// Stand-in for Microsoft Enterprise Library (Validation), written for Klex from its callers, because no registry serves the library.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    // Bounds are inclusive; null fails.
    public class StringLengthValidatorAttribute : ValidatorAttribute
    {
        private readonly int lowerBound;
        private readonly int upperBound;

        public StringLengthValidatorAttribute(int upperBound) : this(0, upperBound)
        {
        }

        public StringLengthValidatorAttribute(int lowerBound, int upperBound)
        {
            this.lowerBound = lowerBound;
            this.upperBound = upperBound;
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new StringLengthValidator(lowerBound, upperBound, MessageTemplate, Tag);
        }

        private class StringLengthValidator : Validator
        {
            private readonly int lowerBound;
            private readonly int upperBound;

            public StringLengthValidator(int lowerBound, int upperBound, string messageTemplate, string tag) : base(messageTemplate, tag)
            {
                this.lowerBound = lowerBound;
                this.upperBound = upperBound;
            }

            protected override string DefaultMessageTemplate => "The length of the value must be between " + lowerBound + " and " + upperBound + " characters.";

            protected override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
            {
                string text = objectToValidate as string;
                if (text == null || text.Length < lowerBound || text.Length > upperBound)
                {
                    AddResult(validationResults, currentTarget, key);
                }
            }
        }
    }
}
