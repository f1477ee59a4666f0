/*
 * Fetches remote exhibitions asynchronously, converting each one through the caller's factory into
 * the caller's item type.
 */
namespace Wellatix.Klex.Client.ExhibitionList
{
    using System;
    using System.Collections.Generic;
	using System.Threading.Tasks;

    public interface IRemoteExhibitionService
	{
		Task<IEnumerable<T>> GetRemoteExhibitions<T>(Func<IRemoteExhibition, T> exhibitionFactory);
	}
}
