using ECommerce.Core.Entities;
using System.Linq.Expressions;

namespace ECommerce.Data.Repositories
{
    public interface IRepository<T> where T : EntityBase, new()
    {
        Task AddAsync(T entity);
        Task<List<T>> GetAllAsync(Expression<Func<T, bool>>? predicate = null, params Expression<Func<T, object>>[] includeProperties);
        Task<T?> GetAsync(Expression<Func<T, bool>> predicate, params Expression<Func<T, object>>[] includeProperties);
        Task<T?> GetByIdAsync(Guid id);
        Task<T> UpdateAsync(T entity);
        Task<int> CountAsync(Expression<Func<T, bool>>? predicate = null);
        /// <summary>
        /// One page of rows ordered by the property named in sortField; currentPage starts at 1.
        /// </summary>
        Task<List<T>> GetAllPaginationAsync(string sortField, int currentPage, int pageSize, bool isAscending);
    }
}
