// Stands in for the maker's framework interface DALTATO.ArchitectureBase.IRepositories.IGenericRepository:
// the operations every repository of one entity offers; the repository stages, the unit of work saves.
using System;

namespace DALTATO.ArchitectureBase.IRepositories
{
    public interface IGenericRepository<TEntity, TKey> : IDisposable
    {
        void Add(TEntity entity);
        void Edit(TEntity entity);
        void Remove(TEntity entity);
        TEntity GetById(TKey id);
    }
}
