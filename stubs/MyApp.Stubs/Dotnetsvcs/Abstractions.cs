// Stand-in for the Dotnetsvcs data-access abstractions (not available here): a thin wrapper over an EF Core context.
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

namespace Dotnetsvcs.DbCtx.Abstractions
{
  public interface IDbCtxWrapperFactory
  {
    IDbCtxWrapper Create();
  }

  public interface IDbCtxWrapper : IAsyncDisposable
  {
    Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken = default);
    ValueTask<TEntity> FindAsync<TEntity>(params object[] keyValues) where TEntity : class;
    IQueryable<TEntity> Set<TEntity>() where TEntity : class;
    IQueryable<TEntity> SetAsNoTracking<TEntity>() where TEntity : class;
    Task AddAsync<TEntity>(TEntity entity, CancellationToken cancellationToken = default) where TEntity : class;
    void Remove<TEntity>(TEntity entity) where TEntity : class;
    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
  }
}

namespace Dotnetsvcs.DbCtx.Abstractions.Transactions
{
  public interface ITxWrapper : IAsyncDisposable
  {
    Task CommitAsync(CancellationToken cancellationToken = default);
    Task RollbackAsync(CancellationToken cancellationToken = default);
  }
}

namespace Dotnetsvcs.Svc.Abstractions
{
  public interface IProjectionFactory<out TProjection>
  {
    TProjection Create();
  }
}
