/*
 * Init-only IModificarRes record returning a Guid Id, optional ArticleIdiomaPkeysReq keys, a
 * numeric result code and a message that defaults to empty.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdSharedPlugin.Data.Requests;

namespace MyApp.Articles.StdFormPlugin.Data.Responses;

public record ModificarArticleIdiomaRes : IModificarRes {
  public Guid Id { get; init; }
  public ArticleIdiomaPkeysReq? ArticleIdiomaPkeysReq { get; init; }
  public int ResultCode { get; init; }
  public string ResultMessage { get; init; } = string.Empty;
}
