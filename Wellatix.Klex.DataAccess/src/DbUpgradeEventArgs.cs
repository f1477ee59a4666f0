/*
 * Event data that carries a target Version and a DbTransaction. The constructor sets both, and
 * each can be replaced later through its setter.
 */
using System;
using System.Data.Common;

namespace Wellatix.Klex.DataAccess
{
    public class DbUpgradeEventArgs : EventArgs
    {
        Version targetVersion;
        DbTransaction transaction;

        public DbUpgradeEventArgs(Version targetVersion, DbTransaction transaction)
        {
            this.targetVersion = targetVersion;
            this.transaction = transaction;
        }

        public Version TargetVersion
        {
            get { return targetVersion; }
            set { targetVersion = value; }
        }

        /// <summary>
        /// A handler can swap the transaction here, and the setter accepts any value, null
        /// included.
        /// </summary>
        public DbTransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; }
        }
    }
}
