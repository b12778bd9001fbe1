/*
 * Checks that the data helpers and the activation window's server calls fail with an exception
 * when the connection string names a server that does not answer. It also checks that CheckLevel
 * returns 0 instead. Each call gets only as far as the connection attempt, so only the type of
 * failure is asserted.
 */
using System;
using System.Data;
using DataAccess;
using Xunit;

namespace Security.Tests
{
    /// <summary>SQL Server and the activation server's database are not here: the calls go as far as the connection.</summary>
    public class DatabaseTests : Env
    {
        [Fact]
        public void SqlDataHelper_PassesOnTheConnectionError()
        {
            Assert.ThrowsAny<Exception>(() => SqlDataHelper.QueryTable("SELECT 1", NoServer));
            Assert.ThrowsAny<Exception>(() => SqlDataHelper.QueryTableWithConnectionTimeout("SELECT 1", NoServer));
            Assert.ThrowsAny<Exception>(() => SqlDataHelper.FillTable("SELECT 1", NoServer, 5, new DataTable()));
        }

        [Fact]
        public void ActivationServer_LogsFirstAndChecksLevelsQuietly()
        {
            Ui.Run(f =>
            {
                Assert.ThrowsAny<System.Data.Common.DbException>(() => f.ActivateBySerial(new object[] { "0", "ABCD-1234-ABCD-1234", "", "n", "m", "e", "v" }));
                Assert.ThrowsAny<System.Data.Common.DbException>(() => f.CheckActivation(new[] { "0", "ABCD1234", "1" }));
                // CheckLevel is expected to absorb the same failure and return 0 rather than
                // throw.
                Assert.Equal(0, f.CheckLevel("ABCD1234", 1));
            });
        }
    }
}
