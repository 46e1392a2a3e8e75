/*
 * Entity Framework context exposing one table set for each of six entity types, with its
 * connection string looked up by name in configuration.
 */
using System.Data.Entity;

namespace CAS.Models
{
    public class Database1Entities3 : DbContext
    {
        /// <summary>
        /// The name= form requires a connection string of that name to exist in configuration, and
        /// Entity Framework throws if it is absent.
        /// </summary>
        public Database1Entities3() : base("name=Database1Entities3") { }

        public DbSet<User> Users { get; set; }
        public DbSet<Business_Profile> Business_Profile { get; set; }
        public DbSet<Public_Profile> Public_Profile { get; set; }
        public DbSet<Advertisement> Advertisements { get; set; }
        public DbSet<Parent_Category> Parent_Category { get; set; }
        public DbSet<Sub_Category> Sub_Category { get; set; }
    }
}
