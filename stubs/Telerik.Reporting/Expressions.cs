// Plain stand-in for Telerik Reporting, written for Klex from its callers; its renderer makes a one-page PDF naming the report.
using System;

namespace Telerik.Reporting.Expressions
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AggregateFunctionAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public interface IAggregateFunction
    {
        void Init();
        void Accumulate(object[] values);
        void Merge(IAggregateFunction aggregateFunction);
        object GetValue();
    }
}
