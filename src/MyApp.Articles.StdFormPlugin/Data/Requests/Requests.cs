/*
 * Defines the MediatR request messages for the article form. Each record implements IFeatureReq
 * and IRequest<Result<T>>, so sending it through a mediator reaches the handler registered for
 * that request type and yields a Result wrapping the named response or model. Command records
 * carry the full field set needed to create or change an article, a translated name, a barcode or
 * a warehouse stock row. Query records carry only the keys that pick one row or one list. All
 * properties are init-only, so a request cannot change once it is built.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;

namespace MyApp.Articles.StdFormPlugin.Data.Requests;
/// <summary>
/// Creation request whose field list and defaults match ModificarArticleReq one for one. Unset
/// ints, decimals and bools are 0 or false, while every string starts empty rather than null.
/// </summary>
public record AltaArticleReq :
	IFeatureReq,
	IRequest<Result<AltaArticleRes>>
{
	/// <summary>
	/// Together with CodiArticle this forms the key pair that every other request here, except the
	/// two Guid-based loads, uses to address the article or its child rows.
	/// </summary>
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public string NomArticle { get; init; } = string.Empty;
	public string NomReduit { get; init; } = string.Empty;
	public string CodiUnitatArticle { get; init; } = string.Empty;
	public string CodiFamilia { get; init; } = string.Empty;
	public int CodiTipusIva { get; init; }
	public int CodiProveidor { get; init; }
	/// <summary>
	/// Stock control starts as SNEnum.No unless the sender sets it, and the three decimal
	/// quantities below default to 0.
	/// </summary>
	public SNEnum CodiControlStock { get; init; } = SNEnum.No;
	public decimal ExistenciaMinima { get; init; }
	public decimal QuantitatPedido { get; init; }
	public decimal FactorConversio { get; init; }
	public string CodiTipusArticle { get; init; } = string.Empty;
	public TipusSerialEnum CodiTipusSerial { get; init; } = TipusSerialEnum.Normal;
	public DisponibilitatEnum CodiDisponibilitat { get; init; } = DisponibilitatEnum.D;
	public string Observacio { get; init; } = string.Empty;
	public bool TeEscandall { get; init; }
	public string CodiCompteComptableCompra { get; init; } = string.Empty;
	public string CodiCompteComptableVenta { get; init; } = string.Empty;
	public bool Actiu { get; init; }
	public TipusEscandallEnum CodiTipusEscandall { get; init; } = TipusEscandallEnum.Mercaderies;
}

/// <summary>
/// Change request with the same fields and defaults as AltaArticleReq, including the CodiEmpresa
/// and CodiArticle key pair; only the request type and the ModificarArticleRes result differ.
/// </summary>
public record ModificarArticleReq :
	IFeatureReq,
	IRequest<Result<ModificarArticleRes>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public string NomArticle { get; init; } = string.Empty;
	public string NomReduit { get; init; } = string.Empty;
	public string CodiUnitatArticle { get; init; } = string.Empty;
	public string CodiFamilia { get; init; } = string.Empty;
	public int CodiTipusIva { get; init; }
	public int CodiProveidor { get; init; }
	public SNEnum CodiControlStock { get; init; } = SNEnum.No;
	public decimal ExistenciaMinima { get; init; }
	public decimal QuantitatPedido { get; init; }
	public decimal FactorConversio { get; init; }
	public string CodiTipusArticle { get; init; } = string.Empty;
	public TipusSerialEnum CodiTipusSerial { get; init; } = TipusSerialEnum.Normal;
	public DisponibilitatEnum CodiDisponibilitat { get; init; } = DisponibilitatEnum.D;
	public string Observacio { get; init; } = string.Empty;
	public bool TeEscandall { get; init; }
	public string CodiCompteComptableCompra { get; init; } = string.Empty;
	public string CodiCompteComptableVenta { get; init; } = string.Empty;
	public bool Actiu { get; init; }
	public TipusEscandallEnum CodiTipusEscandall { get; init; } = TipusEscandallEnum.Mercaderies;
}

/// <summary>
/// Addresses one translation by the triple CodiEmpresa, CodiArticle and CodiIdioma, and carries the
/// new NomArticle for it.
/// </summary>
public record ModificarArticleIdiomaReq : IFeatureReq, IRequest<Result<ModificarArticleIdiomaRes>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public string CodiIdioma { get; init; } = string.Empty;
	public string NomArticle { get; init; } = string.Empty;
}

/// <summary>
/// Addresses one barcode by company, article and CodiCBarra. CodiTipusCBarra is a numeric type code
/// whose text comes back as DescTipusCBarra in ObtenirCBarresTabularRes.
/// </summary>
public record ModificarCBarraReq : IFeatureReq, IRequest<Result<ModificarCBarraRes>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public string CodiCBarra { get; init; } = string.Empty;
	public int CodiTipusCBarra { get; init; }
}

/// <summary>
/// CodiMagatzem picks the warehouse row of the article. The three decimal quantities and Ubicacio
/// are carried as given, because the record itself does no range checks.
/// </summary>
public record ModificarExistenciaMagatzemReq : IFeatureReq, IRequest<Result<ModificarExistenciaMagatzemRes>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public int CodiMagatzem { get; init; }
	public decimal Existencia { get; init; }
	public decimal ExistenciaMinima { get; init; }
	public decimal ExistenciaMaxima { get; init; }
	public string Ubicacio { get; init; } = string.Empty;
}

/// <summary>
/// Loads an article by its Guid Id rather than by the company and article key pair.
/// ObtenirArticleClonarReq has the same shape and result type, so only the request type decides
/// which handler the mediator runs.
/// </summary>
public record ObtenirArticleModificarReq : IFeatureReq, IRequest<Result<ArticleModel>>
{
	public Guid Id { get; init; }
}

public record ObtenirArticleClonarReq : IFeatureReq, IRequest<Result<ArticleModel>>
{
	public Guid Id { get; init; }
}

/// <summary>
/// Picks one barcode by the three-part key. The Clonar twin below has the same fields and result,
/// and differs only in its request type.
/// </summary>
public record ObtenirCBarraModificarReq : IFeatureReq, IRequest<Result<CBarraModel>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public string CodiCBarra { get; init; } = string.Empty;
}

public record ObtenirCBarraClonarReq : IFeatureReq, IRequest<Result<CBarraModel>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public string CodiCBarra { get; init; } = string.Empty;
}

/// <summary>
/// Lists the barcodes of one article. The result is an IQueryable, so the receiver can still
/// compose filtering, ordering or paging operators on it before it is enumerated.
/// </summary>
public record ObtenirCBarresTabularReq : IFeatureReq, IRequest<Result<IQueryable<ObtenirCBarresTabularRes>>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
}

public record ObtenirExistenciaMagatzemModificarReq : IFeatureReq, IRequest<Result<ExistenciaMagatzemModel>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public int CodiMagatzem { get; init; }
}

/// <summary>
/// Same pattern as ObtenirCBarresTabularReq, for the warehouse stock rows of one article.
/// </summary>
public record ObtenirExistenciaMagatzemsTabularReq : IFeatureReq, IRequest<Result<IQueryable<ObtenirExistenciaMagatzemsTabularRes>>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
}

public record ObtenirArticleIdiomaModificarReq : IFeatureReq, IRequest<Result<ArticleIdiomaModel>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
	public string CodiIdioma { get; init; } = string.Empty;
}

/// <summary>
/// Same pattern, for the translated names of one article.
/// </summary>
public record ObtenirArticleIdiomesTabularReq : IFeatureReq, IRequest<Result<IQueryable<ObtenirArticleIdiomesTabularRes>>>
{
	public int CodiEmpresa { get; init; }
	public string CodiArticle { get; init; } = string.Empty;
}
