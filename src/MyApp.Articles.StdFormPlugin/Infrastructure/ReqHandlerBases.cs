/*
 * Provides bases for request handlers that run a delegate inside one database context and one
 * transaction and turn the outcome into a Result. ReqHandlerBase.ExecuteHandlerAsync creates the
 * context, begins the transaction, calls the delegate, then commits on success and rolls back
 * otherwise. The derived bases add response builders that turn a numeric result code into a
 * message through GetTranslation. QueryableReqHandlerBase overrides KeepContextOpen so that a
 * succeeded queryable keeps its context after the method returns, while the other bases shown keep
 * the default false and dispose it.
 */
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Common.Wrapper;

namespace MyApp.Articles.StdFormPlugin.Infrastructure;

/// <summary>
/// Runs a handler's main delegate inside a context and a transaction; an exception is rolled back,
/// logged and answered as a failed result with its message.
/// </summary>
public abstract class ReqHandlerBase<TReq, TData>
{
    private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;

    protected ReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory)
    {
        _dbCtxWrapperFactory = dbCtxWrapperFactory ?? throw new ArgumentNullException("DbCtxWrapperFactory not injected!");
    }

    public Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TData>>> MainHandleDelegate { get; set; }
    public string MethodInvoker { get; set; } = string.Empty;
    /// <summary>
    /// Result code read by the command base's SuccedResponseAsync; a handler sets it before calling
    /// that method, otherwise the default 0 is the code that gets translated.
    /// </summary>
    public int DbIResult { get; set; }

    /// <summary>True when a succeeded result reads from the context after the handler returns (a queryable).</summary>
    protected virtual bool KeepContextOpen => false;

    /// <summary>
    /// Each call creates its own context and transaction. The cancellation token is passed to the
    /// begin, delegate, commit and rollback calls on the normal path.
    /// </summary>
    public async Task<Result<TData>> ExecuteHandlerAsync(TReq req, IsolationLevel isolationLevel,
        Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TData>>> handleDelegate, CancellationToken cancellationToken)
    {
        var ctx = _dbCtxWrapperFactory.Create();
        ITxWrapper tx = null;
        // Starts false so that every exception path, including a throwing commit, disposes the
        // context in finally.
        var keepContextOpen = false;
        try
        {
            tx = await ctx.BeginTransactionAsync(isolationLevel, cancellationToken);
            var result = await handleDelegate(req, ctx, tx, cancellationToken);
            // A failed Result is rolled back as well, so a delegate can report failure without
            // throwing and its writes are still discarded.
            if (result.Succeeded) await tx.CommitAsync(cancellationToken);
            else await tx.RollbackAsync(cancellationToken);
            // Example: a QueryableReqHandlerBase whose result succeeded gives true, so only the
            // transaction is disposed. A failed result gives false, and the context is disposed.
            keepContextOpen = KeepContextOpen && result.Succeeded;
            return result;
        }
        catch (Exception ex)
        {
            // tx is still null when BeginTransactionAsync itself threw, and then there is nothing
            // to roll back.
            if (tx is not null) await tx.RollbackAsync();
            LogError(ex, $"{MethodInvoker}: {ex.Message}");
            // The exception is not rethrown: the caller gets a failed Result carrying default
            // TData (null for reference types) and the exception message.
            return await Result<TData>.FailAsync(default, ex.Message);
        }
        finally
        {
            // The transaction is disposed on every path, even when the context stays open for a
            // queryable.
            if (tx is not null) await tx.DisposeAsync();
            // When the context is kept open, whoever enumerates the queryable relies on it, and no
            // code in this class disposes it afterwards.
            if (!keepContextOpen) await ctx.DisposeAsync();
        }
    }

    /// <summary>
    /// Only positive codes count as success: 3 gives true, while 0 or -1 gives false.
    /// </summary>
    public bool IsDbSuccess(int dbResult) => dbResult > 0;

    public abstract string GetTranslation(int dbResult);

    public abstract void LogError(Exception ex, string message);
}

/// <summary>Base of the handlers that write: their response records carry the result code and message.</summary>
public abstract class CommandReqHandlerBase<TReq, TRes> : ReqHandlerBase<TReq, TRes>
{
    protected CommandReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }

    /// <summary>
    /// The translated message of DbIResult goes both into the response record and into the Result's
    /// own message.
    /// </summary>
    public Task<Result<TRes>> SuccedResponseAsync()
    {
        var message = GetTranslation(DbIResult);
        return Result<TRes>.SuccessAsync(CreateSuccedResponse(message), message);
    }

    /// <summary>
    /// Takes the code as an argument instead of reading DbIResult, so a failure can be answered
    /// without setting that property.
    /// </summary>
    public Task<Result<TRes>> FailedResponseAsync(int dbResult)
    {
        var message = GetTranslation(dbResult);
        return Result<TRes>.FailAsync(CreateFailedResponse(message), message);
    }

    public abstract TRes CreateSuccedResponse(string message);

    public abstract TRes CreateFailedResponse(string message);
}

public abstract class AltaReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TReq, TRes> where TEntity : class
{
    protected AltaReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }
}

public abstract class ModificarReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TReq, TRes> where TEntity : class
{
    protected ModificarReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }
}

public abstract class EliminarReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TReq, TRes> where TEntity : class
{
    protected EliminarReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }
}

/// <summary>Base of the handlers that read one model.</summary>
public abstract class SingleReqHandlerBase<TReq, TModel> : ReqHandlerBase<TReq, TModel>
{
    protected SingleReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }

    /// <summary>
    /// Always translates code 1, the success code, whatever DbIResult holds.
    /// </summary>
    public Task<Result<TModel>> SuccedResponseAsync(TModel model) => Result<TModel>.SuccessAsync(model, GetTranslation(1));
}

/// <summary>Base of the handlers that answer a queryable: its context stays open for the grid that enumerates it.</summary>
public abstract class QueryableReqHandlerBase<TReq, TRes> : ReqHandlerBase<TReq, IQueryable<TRes>>
{
    protected QueryableReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }

    /// <summary>
    /// This is what makes ExecuteHandlerAsync skip disposing the context after a successful call.
    /// </summary>
    protected override bool KeepContextOpen => true;

    public Task<Result<IQueryable<TRes>>> SuccedResponseAsync(IQueryable<TRes> queryable) =>
        Result<IQueryable<TRes>>.SuccessAsync(queryable, GetTranslation(1));
}
