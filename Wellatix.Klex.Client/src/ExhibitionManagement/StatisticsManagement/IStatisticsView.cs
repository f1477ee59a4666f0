/*
 * Declares the statistics view, which holds an exhibition and the IDs of first-time exhibitors and
 * takes report languages added one at a time.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.StatisticsManagement
{
    public interface IStatisticsView
    {
        Exhibition Exhibition { set; get; }
        IEnumerable<Guid> FirstTimeExhibitorIds { set; get; }
        void AddReportLanguage(Language language);
    }
}
