/*
 * Defines a validator, and the attribute that creates it, which fails a collection property
 * holding fewer than a minimum number of items. The attribute passes its message template, tag and
 * Minimum to each validator it builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities
{
    internal class CollectionCountValidator : Validator
    {
        private readonly int minimum;

        public CollectionCountValidator(string messageTemplate, string tag, int minimum) : base(messageTemplate, tag)
        {
            this.minimum = minimum;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // A value that is not an IList throws InvalidCastException here; a null value passes
            // the cast and is reported as a failure, even when the minimum is zero.
            IList list = (IList)objectToValidate;

            // With a minimum of 2, a one-item list adds a result and a two-item list does not.
            if (list == null || list.Count < minimum)
            {
                validationResults.AddResult(new ValidationResult(MessageTemplate, currentTarget, key, Tag, this));
            }
        }

        protected override string DefaultMessageTemplate => @"The collection property {0} has not a valid Itemcount.";
    }
    internal class CollectionCountValidatorAttribute : ValidatorAttribute
    {
        #region Public Properties

        public int Minimum { get; set; }

        #endregion

        #region Public Method Overrides

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new CollectionCountValidator(MessageTemplate, Tag, Minimum);
        }

        #endregion
    }
}
