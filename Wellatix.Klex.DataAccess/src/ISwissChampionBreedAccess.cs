/*
 * Declares reading a competition's breeds, and placing a set of breed Guids into a named group of
 * that competition.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface ISwissChampionBreedAccess
    {
        IEnumerable<SwissChampionBreed> GetSwissChampionBreedsByCompetition(Guid competitionId);
        void AddToGroup(Guid competitionId, IEnumerable<Guid> breedIds, string groupName);
    }
}
