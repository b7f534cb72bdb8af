/*
 * Each GetRepository call builds a new Repository<T> over this unit's single AppDbContext, so
 * changes staged through any of them share one tracker. SaveAsync writes them all together and
 * returns the count of entries saved.
 */
using ECommerce.Core.Entities;
using ECommerce.Data.Context;
using ECommerce.Data.Repositories;

namespace ECommerce.Data.UnitOfWorks
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly AppDbContext _dbContext;

        public UnitOfWork(AppDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public IRepository<T> GetRepository<T>() where T : EntityBase, new()
        {
            return new Repository<T>(_dbContext);
        }

        public async Task<int> SaveAsync()
        {
            return await _dbContext.SaveChangesAsync();
        }
    }
}
