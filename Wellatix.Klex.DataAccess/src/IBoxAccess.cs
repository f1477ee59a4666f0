/*
 * Declares box writes: two batch updates over a sequence of boxes, and one update for a single
 * box.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IBoxAccess
    {
        void UpdateBoxNumbers(IEnumerable<Box> boxes);
        void UpdateJudges(IEnumerable<Box> boxes);
        void Update(Box box);
    }
}
