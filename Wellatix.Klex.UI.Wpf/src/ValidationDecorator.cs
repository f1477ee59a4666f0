/*
 * A WPF decorator that, once loaded, walks the logical tree from its parent and reports each data
 * binding it finds to a callback. For each element it reflects over public static
 * DependencyProperty fields and properties, inherited ones included, and asks BindingOperations
 * for a Binding on each. The callback runs only when a Binding exists and the element is a
 * FrameworkElement. The Loaded handler passes AddBindingForProperty as the callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// This class serves as a "decorator" which wraps another Element.
    /// When loaded it walks the logical tree of its parent and visits
    /// every data binding found on the elements.
    /// </summary>
    internal class ValidationDecorator : Decorator
    {
        Dictionary<PropertyInfo, BindingExpression> bindingExpressions;

        public ValidationDecorator()
        {
            bindingExpressions = new Dictionary<PropertyInfo, BindingExpression>();

            this.Loaded += new RoutedEventHandler(ValidationDecorator_Loaded);
        }

        void ValidationDecorator_Loaded(object sender, RoutedEventArgs e)
        {
            // The walk starts at Parent, not at the decorator, so the parent and its other
            // children are visited too.
            FindBindingsRecursively(this.Parent, AddBindingForProperty);
        }

        private delegate void FoundBindingCallbackDelegate(FrameworkElement element, Binding binding, DependencyProperty dp);

        private void FindBindingsRecursively(DependencyObject element, FoundBindingCallbackDelegate callbackDelegate)
        {
            // FlattenHierarchy is needed because most dependency properties are declared on base
            // classes such as FrameworkElement.
            foreach (MemberInfo mi in element.GetType().GetMembers(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy))
            {
                DependencyProperty dp = null;

                if (mi.MemberType == MemberTypes.Field)
                {
                    FieldInfo fi = (FieldInfo)mi;

                    if (typeof(DependencyProperty).IsAssignableFrom(fi.FieldType))
                        dp = (DependencyProperty)fi.GetValue(element);
                }
                else if (mi.MemberType == MemberTypes.Property)
                {
                    PropertyInfo pi = (PropertyInfo)mi;

                    if (typeof(DependencyProperty).IsAssignableFrom(pi.PropertyType))
                        dp = (DependencyProperty)pi.GetValue(element, null);
                }

                if (dp != null)
                {
                    // GetBinding returns only a plain Binding, so unbound properties and other
                    // binding kinds yield null and are skipped.
                    var b = BindingOperations.GetBinding(element, dp);

                    if (b != null && element is FrameworkElement)
                    {
                        callbackDelegate.Invoke(element as FrameworkElement, b, dp);
                    }
                }
            }

            // Only FrameworkElement and FrameworkContentElement nodes are descended into, and only
            // children that are DependencyObjects are visited, so plain text content is skipped.
            if (element is FrameworkElement || element is FrameworkContentElement)
            {
                IEnumerable subElements = LogicalTreeHelper.GetChildren(element);

                foreach (object subElement in subElements)
                    if (subElement is DependencyObject)
                        FindBindingsRecursively((DependencyObject)subElement, callbackDelegate);
            }
        }

        private void AddBindingForProperty(FrameworkElement element, Binding binding, DependencyProperty dp)
        {
        }
    }
}
