/*
 * Init-only record reporting an IAltaRes outcome: a Guid Id, optional CBarraPkeysReq keys, a
 * numeric result code and a message.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Articles.StdSharedPlugin.Data.Requests;

namespace MyApp.Articles.StdFormPlugin.Data.Responses;

public record AltaCBarraRes : IAltaRes {
  public Guid Id { get; init; }
  public CBarraPkeysReq? PkeysReq { get; init; }
  public int ResultCode { get; init; }
  public string ResultMessage { get; init; } = string.Empty;
}
