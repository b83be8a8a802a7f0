/*
 * Checks that creating a context through DalFactory.Instance leaves the SQLite file at
 * MyDbContext.DatabasePath in WAL journal mode. It reads the mode back over a separate raw
 * connection.
 */
using CalbeLor.DataAccess;
using Microsoft.Data.Sqlite;
using Xunit;

namespace DriverTest.Tests
{
    public class DalFactoryTests
    {
        [Fact]
        public void CreateLeavesTheDatabaseInWalJournalMode()
        {
            // The context is disposed before the check, so the later query cannot come from this
            // context's own connection.
            using (var context = DalFactory.Instance.Create())
            {
                Assert.NotNull(context);
            }

            // A new connection reads the mode stored in the database file.
            using (var connection = new SqliteConnection("Data Source=" + MyDbContext.DatabasePath))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "PRAGMA journal_mode;";
                // SQLite reports the journal mode as lowercase text, so the expected value is
                // "wal".
                Assert.Equal("wal", (string)command.ExecuteScalar());
            }
        }
    }
}
