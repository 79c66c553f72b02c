/*
 * Init-only IEliminarRes record holding only a numeric result code and a message that starts
 * empty.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Articles.StdFormPlugin.Data.Requests;

namespace MyApp.Articles.StdFormPlugin.Data.Responses;

public record EliminarArticleRes : IEliminarRes {
  public int ResultCode { get; init; }
  public string ResultMessage { get; init; } = string.Empty;
}
