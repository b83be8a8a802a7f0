using System;
using System.IO;
using Microsoft.EntityFrameworkCore;

namespace CalbeLor.DataAccess
{
    /// <summary>
    /// The program's SQLite database, in CalbeLor.db beside the program.
    /// </summary>
    public class MyDbContext : DbContext
    {
        public static string DatabasePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalbeLor.db");

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite("Data Source=" + DatabasePath);
        }
    }
}
