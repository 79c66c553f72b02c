/*
 * Defines the responses returned by the article form's commands and queries. Both command
 * responses are init-only records implementing IModificarRes, and each returns the row's Guid Id,
 * its key object typed from the shared plugin's request types, and a ResultCode with a
 * ResultMessage. The query rows are classes implementing IDtoData with settable properties, shaped
 * as the element types of the IQueryable results that the tabular requests ask for.
 */
using MyApp.Application.Abstractions.Dtos;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Articles.StdSharedPlugin.Data.Requests;

namespace MyApp.Articles.StdFormPlugin.Data.Responses;

#region Commands
public record ModificarExistenciaMagatzemRes :
	IModificarRes
{
	public Guid Id { get; init; }
	public ExistenciaMagatzemPkeysReq ExistenciaMagatzemPkeysReq { get; init; }
	public int ResultCode { get; init; }
	public string ResultMessage { get; init; } = string.Empty;
}
public record ModificarCBarraRes :
	IModificarRes
{
	public Guid Id { get; init; }
	public CBarraPkeysReq CBarraPkeysReq { get; init; }
	public int ResultCode { get; init; }
	public string ResultMessage { get; init; }
}
#endregion


#region Queries

public class ObtenirArticleIdiomesTabularRes :
	IDtoData
{
	public int CodiEmpresa { get; set; }
	public string CodiArticle { get; set; } = string.Empty;
	public string CodiIdioma { get; set; } = string.Empty;
	public string NomArticle { get; set; } = string.Empty;
}

public class ObtenirCBarresTabularRes :
	IDtoData
{
	public int CodiEmpresa { get; set; }
	public string CodiArticle { get; set; } = string.Empty;
	public string CodiCBarra { get; set; } = string.Empty;
	public int CodiTipusCBarra { get; set; }
	/// <summary>
	/// Text for CodiTipusCBarra, carried in each row beside the numeric code.
	/// </summary>
	public string DescTipusCBarra { get; set; } = string.Empty;
}

public class ObtenirExistenciaMagatzemsTabularRes :
	IDtoData
{
	public int CodiEmpresa { get; set; }
	public string CodiArticle { get; set; } = string.Empty;
	public int CodiMagatzem { get; set; }
	public string NomMagatzem { get; set; } = string.Empty;
	public string Ubicacio { get; set; } = string.Empty;
	public decimal Existencia { get; set; }
	public decimal ExistenciaMinima { get; set; }
	public decimal ExistenciaMaxima { get; set; }
}

#endregion
