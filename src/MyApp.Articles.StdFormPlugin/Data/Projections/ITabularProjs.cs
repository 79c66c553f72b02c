/*
 * Declares three disposable projections that each take a context wrapper and asynchronously return
 * an expression mapping an ArticleIdioma, CBarra or ExistenciaMagatzem to its tabular response
 * row; an expression, unlike a delegate, can be used inside an IQueryable query.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;
using System.Linq.Expressions;

namespace MyApp.Articles.StdFormPlugin.Data.Projections;

public interface IArticleIdiomaTabularProj : IDisposable
{
    Task<Expression<Func<ArticleIdioma, ObtenirArticleIdiomesTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}

public interface ICBarraTabularProj : IDisposable
{
    Task<Expression<Func<CBarra, ObtenirCBarresTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}

public interface IExistenciaMagatzemTabularProj : IDisposable
{
    Task<Expression<Func<ExistenciaMagatzem, ObtenirExistenciaMagatzemsTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}
