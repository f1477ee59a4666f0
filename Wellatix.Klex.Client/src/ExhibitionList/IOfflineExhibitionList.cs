/*
 * Stores offline exhibitions and returns them mapped through a caller-supplied factory to any item
 * type.
 */
namespace Wellatix.Klex.Client.ExhibitionList
{
    using System;
	using System.Collections.Generic;

	public interface IOfflineExhibitionList
	{
		void AddOfflineExhibition(IOfflineExhibition exhibition);
		IEnumerable<T> GetOfflineExhibitions<T>(Func<IOfflineExhibition, T> createExhibition);
	}
}
