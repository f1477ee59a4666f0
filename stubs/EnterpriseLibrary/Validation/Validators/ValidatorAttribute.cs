// Stand-in for Microsoft Enterprise Library (Validation), written for Klex from its callers, because no registry serves the library.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public abstract class ValidatorAttribute : Attribute
    {
        public string MessageTemplate { get; set; }

        public string Tag { get; set; }

        public string MessageTemplateResourceName { get; set; }

        // Not Enterprise Library: a Klex type with public Init() and GetString(string) that supplies the message.
        public Type ResourceProviderType { get; set; }

        protected abstract Validator DoCreateValidator(Type targetType);

        internal Validator CreateValidator(Type targetType)
        {
            Validator validator = DoCreateValidator(targetType);
            validator.Tag = Tag;
            if (MessageTemplateResourceName != null && ResourceProviderType != null)
            {
                object provider = Activator.CreateInstance(ResourceProviderType);
                ResourceProviderType.GetMethod("Init", Type.EmptyTypes).Invoke(provider, null);
                validator.MessageTemplate = (string)ResourceProviderType.GetMethod("GetString", new[] { typeof(string) })
                    .Invoke(provider, new object[] { MessageTemplateResourceName });
            }
            else if (MessageTemplate != null)
            {
                validator.MessageTemplate = MessageTemplate;
            }
            return validator;
        }
    }
}
