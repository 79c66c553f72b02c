// Stand-in for the Dotnetsvcs implementations (not available here): context, transaction and projection factory over EF Core.
using System.Data;
using Autofac;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Dotnetsvcs.Svc.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Dotnetsvcs.DbCtx
{
  public class DbCtxWrapperFactory<TDbContext> : IDbCtxWrapperFactory where TDbContext : DbContext
  {
    private readonly IDbContextFactory<TDbContext> _factory;

    public DbCtxWrapperFactory(IDbContextFactory<TDbContext> factory) => _factory = factory;

    public IDbCtxWrapper Create() => new DbCtxWrapper(_factory.CreateDbContext());
  }

  public class DbCtxWrapper : IDbCtxWrapper
  {
    private readonly DbContext _context;

    public DbCtxWrapper(DbContext context) => _context = context;

    public async Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken = default) =>
      new TxWrapper(await _context.Database.BeginTransactionAsync(isolationLevel, cancellationToken));

    /// <summary>Finds a tracked entity by its key and loads its child collections, which domain methods change.</summary>
    public async ValueTask<TEntity> FindAsync<TEntity>(params object[] keyValues) where TEntity : class
    {
      var entity = await _context.FindAsync<TEntity>(keyValues);
      if (entity is not null)
        foreach (var collection in _context.Entry(entity).Collections)
          await collection.LoadAsync();
      return entity;
    }

    public IQueryable<TEntity> Set<TEntity>() where TEntity : class => _context.Set<TEntity>();

    public IQueryable<TEntity> SetAsNoTracking<TEntity>() where TEntity : class => _context.Set<TEntity>().AsNoTracking();

    public async Task AddAsync<TEntity>(TEntity entity, CancellationToken cancellationToken = default) where TEntity : class =>
      await _context.AddAsync(entity, cancellationToken);

    public void Remove<TEntity>(TEntity entity) where TEntity : class => _context.Remove(entity);

    public Task<int> SaveChangesAsync(CancellationToken cancellationToken = default) => _context.SaveChangesAsync(cancellationToken);

    public ValueTask DisposeAsync() => _context.DisposeAsync();
  }

  public class TxWrapper : ITxWrapper
  {
    private readonly IDbContextTransaction _transaction;
    private bool _completed;

    public TxWrapper(IDbContextTransaction transaction) => _transaction = transaction;

    public async Task CommitAsync(CancellationToken cancellationToken = default)
    {
      if (_completed) return;
      await _transaction.CommitAsync(cancellationToken);
      _completed = true;
    }

    public async Task RollbackAsync(CancellationToken cancellationToken = default)
    {
      if (_completed) return;
      await _transaction.RollbackAsync(cancellationToken);
      _completed = true;
    }

    public ValueTask DisposeAsync() => _transaction.DisposeAsync();
  }

  /// <summary>Creates projections registered in the container.</summary>
  public class ProjectionFactory<TProjection> : IProjectionFactory<TProjection>
  {
    private readonly ILifetimeScope _scope;

    public ProjectionFactory(ILifetimeScope scope) => _scope = scope;

    public TProjection Create() => _scope.Resolve<TProjection>();
  }
}
