/*
 * Hands out repositories for any entity type and saves their staged changes in one call.
 */
using ECommerce.Core.Entities;
using ECommerce.Data.Repositories;

namespace ECommerce.Data.UnitOfWorks
{
    public interface IUnitOfWork
    {
        IRepository<T> GetRepository<T>() where T : EntityBase, new();
        Task<int> SaveAsync();
    }
}
