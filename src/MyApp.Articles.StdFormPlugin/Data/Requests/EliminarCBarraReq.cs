/*
 * Init-only MediatR request record answered with a Result wrapping EliminarCBarraRes; it carries
 * three codes.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MediatR;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.Articles.StdFormPlugin.Data.Requests;

public record EliminarCBarraReq : IFeatureReq, IRequest<Result<EliminarCBarraRes>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	/// <summary>
	/// Defaults to an empty string when not set.
	/// </summary>
	public string CodiCBarra { get; init; } = string.Empty;
}
