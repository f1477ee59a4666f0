/*
 * Upgrades a rating database schema with version-tagged steps read from an embedded XML resource.
 * Each step is either a SQL statement or a reference to a static method. Steps newer than the
 * version stored in the database run in ascending version order, all inside one transaction. When
 * every step succeeds, the highest applied version is written to the Version table and the
 * transaction is committed. A cancellation or any failure rolls back everything, and before/after
 * events per version let listeners act within the same transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.DataAccess.Infrastructure;

namespace Wellatix.Klex.BasicDataAccess.Infrastructure
{
    internal class RatingDbStructureUpgrader : IRatingDbStructureUpgrader
    {
        private readonly IRatingDbVersionAccess ratingDbVersionAccess;
        /// <summary>
        /// The source is created once per instance and is never reset. After Cancel is called,
        /// every later UpgradeDatabase call on this instance skips all steps and rolls back.
        /// </summary>
        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        public RatingDbStructureUpgrader(IRatingDbVersionAccess versionAccess)
        {
            BeforeUpgradeToVersion += DbStructureUpgrader_BeforeUpgradeToVersion;
            AfterUpgradeToVersion += DbStructureUpgrader_AfterUpgradeToVersion;
            ratingDbVersionAccess = versionAccess;
        }

        private void DbStructureUpgrader_AfterUpgradeToVersion(object sender, DbUpgradeEventArgs e)
        {
        }

        private void DbStructureUpgrader_BeforeUpgradeToVersion(object sender, DbUpgradeEventArgs e)
        {
        }

        /// <summary>
        /// The caller owns the returned stream; GetStatementsPerVersion disposes it.
        /// </summary>
        private Stream GetDbUpgradeScript()
        {
            const string resourcePath = "Wellatix.Klex.BasicDataAccess.Infrastructure.DbUpgrade.xml";
            return GetType().Assembly.GetManifestResourceStream(resourcePath);
        }

        public async Task UpgradeDatabase(string dbPath)
        {
            var versions = GetStatementsPerVersion();

            var dbVersion = await ratingDbVersionAccess.GetRatingDatabaseVersion(dbPath);

            // Nothing happens unless the database is older than the newest script version. For
            // example, with the database at 1.0 and scripts 1.0, 1.1 and 1.2, versions 1.1 and 1.2
            // run and VersionNumber becomes 1.2.
            if (versions.Any() && dbVersion < versions.Keys[versions.Count - 1])
            {
                using (var conn = BasicDataAccessFactory.CreateConnection(dbPath))
                {
                    await conn.OpenAsync();

                    // One transaction covers all versions, so a failure in a late step also undoes
                    // the earlier ones.
                    var transaction = conn.BeginTransaction();
                    try
                    {
                        Version lastUpgradedVersion = null;
                        foreach (var version in versions.Keys)
                        {
                            // When cancelled, the loop uses continue instead of break, so the
                            // remaining versions are passed over without running.
                            if (MustCancel || version <= dbVersion)
                            {
                                continue;
                            }

                            OnBeforeUpgradeToVersion(version, transaction);

                            foreach (var statement in versions[version])
                            {
                                if (MustCancel)
                                {
                                    continue;
                                }

                                try
                                {
                                    // A step of the form "@Namespace.Type.Method" calls a static
                                    // method with (connection, transaction). For "@A.B.C.M", the
                                    // method is "M" and the type is "A.B.C".
                                    if (statement.StartsWith("@"))
                                    {
                                        var methodName = statement.Substring(statement.LastIndexOf('.') + 1);
                                        var type = Type.GetType(statement.Substring(1, statement.LastIndexOf('.') - 1));
                                        var methodInfo = type.GetMethod(methodName);
                                        methodInfo.Invoke(null, new object[] { conn, transaction });
                                    }
                                    else
                                    {
                                        var cmd = conn.CreateCommand();
                                        cmd.CommandText = statement;
                                        cmd.Transaction = transaction;
                                        // The token also lets Cancel abort a statement that is
                                        // already running.
                                        await cmd.ExecuteNonQueryAsync(cancellationTokenSource.Token);
                                    }
                                }
                                catch
                                {
                                    throw;
                                }
                            }

                            OnAfterUpgradeToVersion(version, transaction);
                            lastUpgradedVersion = version;
                        }
                        if (!MustCancel)
                        {
                            if (lastUpgradedVersion != null)
                            {
                                var cmd = conn.CreateCommand();
                                // The version is updated inside the same transaction, so the
                                // schema changes and the version number commit or roll back
                                // together.
                                cmd.CommandText = string.Format("UPDATE Version SET VersionNumber = '{0}'", lastUpgradedVersion);
                                cmd.Transaction = transaction;
                                await cmd.ExecuteNonQueryAsync(cancellationTokenSource.Token);
                            }
                        }
                        if (MustCancel)
                        {
                            transaction.Rollback();
                        }
                        else
                        {
                            transaction.Commit();
                        }
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        private bool MustCancel
        {
            get { return cancellationTokenSource.IsCancellationRequested; }
        }

        public event EventHandler<DbUpgradeEventArgs> BeforeUpgradeToVersion;

        protected virtual void OnBeforeUpgradeToVersion(Version targetVersion, DbTransaction transaction)
        {
            BeforeUpgradeToVersion?.Invoke(this, new DbUpgradeEventArgs(targetVersion, transaction));
        }

        public event EventHandler<DbUpgradeEventArgs> AfterUpgradeToVersion;

        protected virtual void OnAfterUpgradeToVersion(Version targetVersion, DbTransaction transaction)
        {
            AfterUpgradeToVersion?.Invoke(this, new DbUpgradeEventArgs(targetVersion, transaction));
        }

        public void Cancel()
        {
            cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Each child element of the XML root needs a "version" attribute; its own child elements
        /// hold the steps as inner text. A duplicate version makes SortedList.Add throw. The shared
        /// list is cleared for each version, and ToArray gives each version its own array.
        /// </summary>
        private SortedList<Version, string[]> GetStatementsPerVersion()
        {
            var doc = new XmlDocument();
            using (var stream = GetDbUpgradeScript())
            {
                doc.Load(stream);
            }
            var result = new SortedList<Version, string[]>();
            var statements = new List<string>();
            foreach (var versionNode in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                var versionText = versionNode.Attributes["version"].Value;
                var version = new Version(versionText);
                statements.Clear();
                foreach (var statementNode in versionNode.ChildNodes.OfType<XmlElement>())
                {
                    statements.Add(statementNode.InnerText);
                }
                result.Add(version, statements.ToArray());
            }
            return result;
        }
    }
}
