/*
 * Gives generic data access over the set of the shared AppDbContext that T names. Reads go to the
 * database when awaited, while AddAsync and UpdateAsync only stage changes in the context, so
 * nothing is written until UnitOfWork.SaveAsync calls SaveChangesAsync.
 */
using ECommerce.Core.Entities;
using ECommerce.Data.Context;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace ECommerce.Data.Repositories
{
    public class Repository<T> : IRepository<T> where T : EntityBase, new()
    {
        private readonly AppDbContext _dbContext;

        public Repository(AppDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        private DbSet<T> Table { get => _dbContext.Set<T>(); }

        public async Task AddAsync(T entity)
        {
            await Table.AddAsync(entity);
        }

        public async Task<List<T>> GetAllAsync(Expression<Func<T, bool>>? predicate = null, params Expression<Func<T, object>>[] includeProperties)
        {
            IQueryable<T> query = Table;
            if (predicate != null)
                query = query.Where(predicate);
            foreach (var item in includeProperties)
                query = query.Include(item);
            return await query.ToListAsync();
        }

        public async Task<T?> GetAsync(Expression<Func<T, bool>> predicate, params Expression<Func<T, object>>[] includeProperties)
        {
            IQueryable<T> query = Table.Where(predicate);
            foreach (var item in includeProperties)
                query = query.Include(item);
            // There is no ordering, so when several rows match, the database decides which one
            // comes first.
            return await query.FirstOrDefaultAsync();
        }

        public async Task<T?> GetByIdAsync(Guid id)
        {
            // FindAsync returns an entity the context already tracks without running a query, and
            // returns null when no row has that key.
            return await Table.FindAsync(id);
        }

        public Task<T> UpdateAsync(T entity)
        {
            // Update marks the whole entity as Modified, so every column is written on the next
            // save, not only the ones that changed.
            Table.Update(entity);
            return Task.FromResult(entity);
        }

        public async Task<int> CountAsync(Expression<Func<T, bool>>? predicate = null)
        {
            return predicate is null ? await Table.CountAsync() : await Table.CountAsync(predicate);
        }

        public async Task<List<T>> GetAllPaginationAsync(string sortField, int currentPage, int pageSize, bool isAscending)
        {
            var query = isAscending ? Table.OrderBy(x => EF.Property<object>(x, sortField)) : Table.OrderByDescending(x => EF.Property<object>(x, sortField));
            // Example: currentPage 3 with pageSize 10 skips 20 rows and returns rows 21 to 30.
            // sortField must name a mapped property, or the query fails when it runs.
            return await query.Skip((currentPage - 1) * pageSize).Take(pageSize).ToListAsync();
        }
    }
}
