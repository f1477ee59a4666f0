/*
 * Declares an asynchronous read of the rating database's Version from the given path.
 */
using System;
using System.Threading.Tasks;

namespace Wellatix.Klex.DataAccess.Infrastructure
{
    public interface IRatingDbVersionAccess
    {
        Task<Version> GetRatingDatabaseVersion(string dbPath);
    }
}
