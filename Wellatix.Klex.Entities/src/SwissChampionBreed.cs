/*
 * Holds a breed id paired with a group name and has no logic.
 */
using System;

namespace Wellatix.Klex.Entities
{
    public class SwissChampionBreed
    {
        public string GroupName { get; set; }

        public Guid BreedId { get; set; }
    }
}
