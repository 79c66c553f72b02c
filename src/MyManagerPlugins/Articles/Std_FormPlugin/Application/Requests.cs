using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Articles.StdFormPlugin.Data.Responses;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;

namespace MyApp.Articles.StdFormPlugin.Data.Requests;
public record AltaArticleReq :
	IFeatureReq,
	IRequest<Result<AltaArticleRes>>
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
