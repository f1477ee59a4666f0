/*
 * Collects the box lists of report rows into one Telerik aggregate and renders them as a single
 * string such as "3, 7-9". Init must run first, because it creates the list that Accumulate, Merge
 * and GetValue all use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Reporting.Expressions;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Reports
{
    [AggregateFunction(Name = "ConcatBoxNumbers", Description = "Concatenates all the box numbers of a list of registrations.")]
    class ConcatBoxNumbers : IAggregateFunction
    {
        private IList<IEnumerable<Box>> boxes;

        public void Accumulate(object[] values)
        {
            // The first aggregate argument is taken as a row's boxes, and null rows are ignored.
            var list = (IEnumerable<Box>)values[0];
            if (list != null)
            {
                this.boxes.Add(list);
            }
        }

        public object GetValue()
        {
            // Empty lists are dropped, and the rest are ordered by their smallest box number.
            var boxListsToDisplay = this.boxes
                .Where(list => list != null && list.Count() > 0)
                .OrderBy(list => list.Min(b => b.Number));

            var result = new StringBuilder();
            foreach (var boxes in boxListsToDisplay)
            {
                if (result.Length > 0)
                {
                    result.Append(", ");
                }
                // A lone box prints its number, while boxes 9, 7 and 8 print as "7-9"; a list
                // whose numbers are all null adds no number.
                if (boxes.Count() == 1)
                {
                    result.Append(boxes.First().Number);
                }
                else if (boxes.Min(b => b.Number).HasValue)
                {
                    result.Append(string.Format("{0}-{1}", boxes.Min(b => b.Number), boxes.Max(b => b.Number)));
                }
            }

            return result.ToString();
        }

        public void Init()
        {
            this.boxes = new List<IEnumerable<Box>>();
        }

        public void Merge(IAggregateFunction aggregateFunction)
        {
            var other = (ConcatBoxNumbers)aggregateFunction;
            foreach (var boxList in other.boxes)
            {
                // Lists that Contains already finds in this instance are not added again.
                if (!this.boxes.Contains(boxList))
                {
                    this.boxes.Add(boxList);
                }
            }
        }
    }
}
