/*
 * Builds database contexts through a lazily created shared factory, ensuring the schema exists and
 * setting SQLite write-ahead journaling before returning each one.
 */
using Microsoft.EntityFrameworkCore;

namespace CalbeLor.DataAccess
{
    public class DalFactory
    {
        private static DalFactory _instance;

        public static DalFactory Instance => _instance ?? (_instance = new DalFactory());

        public MyDbContext Create()
        {
            var dbcontext = new MyDbContext();
            dbcontext.Database.EnsureCreated();
            var connection = dbcontext.Database.GetDbConnection();
            var command = connection.CreateCommand();
            // SQLite stores WAL mode in the database file, so it outlasts this connection.
            command.CommandText = @"PRAGMA journal_mode=WAL;";
            connection.Open();
            command.ExecuteNonQuery();
            command.Dispose();
            connection.Dispose();
            return dbcontext;
        }
    }
}
