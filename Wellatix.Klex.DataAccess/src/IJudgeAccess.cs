/*
 * Declares one read that fills a caller-supplied judge list for an exhibition.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IJudgeAccess
    {
        void FillJudgesByExhibition(IList<Judge> list, Exhibition exhibition);
    }
}
