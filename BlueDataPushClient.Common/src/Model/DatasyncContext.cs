/*
 * Entity Framework context for a Transactions table stored in DataSyncDB.sdf beside the running
 * application. Each construction registers an initializer that creates the database if it is
 * absent. OnModelCreating keys rows by a TransactionId that the caller supplies. It also caps both
 * text columns at 100 characters and indexes DatasourceId so rows can be looked up by datasource.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace BlueDataPushClient.Common.Model
{
    public class DatasyncContext : DbContext
    {
        /// <summary>
        /// Evaluated once per process, from the base directory of the current application domain.
        /// </summary>
        private static readonly string ConnectionString = $@"Data Source={AppDomain.CurrentDomain.BaseDirectory}DataSyncDB.sdf;Persist Security Info=False;";

        public DbSet<DataTransaction> Transactions { get; set; }

        public DatasyncContext()
            :base(ConnectionString)
        {
            // This runs on every construction; Entity Framework applies the initializer the first
            // time the context type touches the database.
            Database.SetInitializer(new CreateDatabaseIfNotExists<DatasyncContext>());
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<DataTransaction>()
                .HasKey(x => x.TransactionId);

            modelBuilder.Entity<DataTransaction>()
                .Property(x => x.TransactionId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // The index is not unique, so many transactions can share one DatasourceId.
            modelBuilder.Entity<DataTransaction>()
                .Property(x => x.DatasourceId)
                .HasMaxLength(100)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new IndexAttribute("IX_DatasourceId")));

            modelBuilder.Entity<DataTransaction>()
                .Property(x => x.ProgressDescription)
                .HasMaxLength(100);
        }
    }
}
