/*
 * Holds a list of color identifiers, created empty and never replaced.
 */
using System;
using System.Collections.Generic;

namespace Wellatix.Klex.Entities
{
    public class ColorCombination
    {
        public List<Guid> ColorIds { get; } = new List<Guid>();
    }
}
