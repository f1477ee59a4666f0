// Stand-in for Microsoft Enterprise Library (Validation), written for Klex from its callers, because no registry serves the library.
using System.Linq;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public static class Validation
    {
        // Checks the validator attributes of the public properties of the run-time type (inherited ones included),
        // then calls its [SelfValidation] methods if the type is marked [HasSelfValidation].
        public static ValidationResults Validate(object target)
        {
            ValidationResults results = new ValidationResults();
            System.Type type = target.GetType();

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                ValidatorAttribute[] attributes = property.GetCustomAttributes(typeof(ValidatorAttribute), true).Cast<ValidatorAttribute>().ToArray();
                if (attributes.Length == 0 || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                object value = property.GetValue(target, null);
                bool isOr = property.GetCustomAttributes(typeof(ValidatorCompositionAttribute), true)
                    .Cast<ValidatorCompositionAttribute>().Any(c => c.CompositionType == CompositionType.Or);
                ValidationResults failures = new ValidationResults();
                foreach (ValidatorAttribute attribute in attributes)
                {
                    ValidationResults own = new ValidationResults();
                    attribute.CreateValidator(property.PropertyType).Validate(value, target, property.Name, own);
                    if (isOr && own.IsValid)
                    {
                        failures = own;
                        break;
                    }
                    failures.AddAllResults(own);
                }
                results.AddAllResults(failures);
            }

            if (type.IsDefined(typeof(HasSelfValidationAttribute), false))
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.IsDefined(typeof(SelfValidationAttribute), false) && method.ReturnType == typeof(void)
                        && parameters.Length == 1 && parameters[0].ParameterType == typeof(ValidationResults))
                    {
                        try
                        {
                            method.Invoke(target, new object[] { results });
                        }
                        catch (TargetInvocationException e)
                        {
                            // As in Enterprise Library, a throwing self-validation method makes the target invalid.
                            results.AddResult(new ValidationResult(method.Name + " failed: " + e.InnerException?.Message, target, null, null, null));
                        }
                    }
                }
            }

            return results;
        }
    }
}
