/*
 * Rating contract that is IComparable and exposes a read-only double Value.
 */
using System;

namespace Wellatix.Klex.Entities
{
    public interface IRating : IComparable
	{
		double Value
		{
			get;
		}
	}
}
