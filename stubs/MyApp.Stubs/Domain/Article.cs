// Stand-in for the ERP's article aggregate MyApp.Domain.Entities.Article (not available here).
using MyApp.Common.Enums;

namespace MyApp.Domain.Entities;

/// <summary>An article (key CodiEmpresa + CodiArticle) with its barcodes, stock per warehouse and names per language.</summary>
public class Article
{
  public Guid Id { get; private set; }
  public int CodiEmpresa { get; private set; }
  public string CodiArticle { get; private set; } = string.Empty;
  public string NomArticle { get; private set; } = string.Empty;
  public string NomReduit { get; private set; } = string.Empty;
  private string _codiUnitatArticle;
  public string CodiUnitatArticle { get => _codiUnitatArticle ?? string.Empty; private set => _codiUnitatArticle = NullIfEmpty(value); }
  private string _codiFamilia;
  public string CodiFamilia { get => _codiFamilia ?? string.Empty; private set => _codiFamilia = NullIfEmpty(value); }
  public int CodiTipusIva { get; private set; }
  public int CodiProveidor { get; private set; }
  public SNEnum CodiControlStock { get; private set; }
  public decimal ExistenciaMinima { get; private set; }
  public decimal QuantitatPedido { get; private set; }
  public decimal UltimPreuCost { get; private set; }
  public decimal FactorConversio { get; private set; }
  private string _codiTipusArticle;
  public string CodiTipusArticle { get => _codiTipusArticle ?? string.Empty; private set => _codiTipusArticle = NullIfEmpty(value); }
  public TipusSerialEnum CodiTipusSerial { get; private set; }
  public DisponibilitatEnum CodiDisponibilitat { get; private set; }
  public string Observacio { get; private set; } = string.Empty;
  public bool TeEscandall { get; private set; }
  private string _codiCompteComptableCompra;
  public string CodiCompteComptableCompra { get => _codiCompteComptableCompra ?? string.Empty; private set => _codiCompteComptableCompra = NullIfEmpty(value); }
  private string _codiCompteComptableVenta;
  public string CodiCompteComptableVenta { get => _codiCompteComptableVenta ?? string.Empty; private set => _codiCompteComptableVenta = NullIfEmpty(value); }
  public bool Actiu { get; private set; }
  public TipusEscandallEnum CodiTipusEscandall { get; private set; }

  public UnitatArticle UnitatArticle { get; private set; }
  public Familia Familia { get; private set; }
  public TipusIva TipusIva { get; private set; }
  public Proveidor Proveidor { get; private set; }
  public TipusArticle TipusArticle { get; private set; }
  public Compte CompteComptableCompra { get; private set; }
  public Compte CompteComptableVenta { get; private set; }

  public ICollection<CBarra> CBarres { get; private set; } = new List<CBarra>();
  public ICollection<ExistenciaMagatzem> ExistenciaMagatzems { get; private set; } = new List<ExistenciaMagatzem>();
  public ICollection<ArticleIdioma> ArticleIdiomes { get; private set; } = new List<ArticleIdioma>();

  private Article() { }

  public Article(Guid id, int codiEmpresa, string codiArticle, string nomArticle, string nomReduit,
    string codiUnitatArticle, string codiFamilia, int codiTipusIva, int codiProveidor, SNEnum codiControlStock,
    decimal existenciaMinima, decimal quantitatPedido, decimal factorConversio, string codiTipusArticle,
    TipusSerialEnum codiTipusSerial, DisponibilitatEnum codiDisponibilitat, string observacio, bool teEscandall,
    string codiCompteComptableCompra, string codiCompteComptableVenta, bool actiu, TipusEscandallEnum codiTipusEscandall)
  {
    Id = id;
    CodiEmpresa = codiEmpresa;
    CodiArticle = codiArticle;
    ModificarArticle(nomArticle, nomReduit, codiUnitatArticle, codiFamilia, codiTipusIva, codiProveidor, codiControlStock,
      existenciaMinima, quantitatPedido, factorConversio, codiTipusArticle, codiTipusSerial, codiDisponibilitat, observacio,
      teEscandall, codiCompteComptableCompra, codiCompteComptableVenta, actiu, codiTipusEscandall);
  }

  public void ModificarArticle(string nomArticle, string nomReduit, string codiUnitatArticle, string codiFamilia,
    int codiTipusIva, int codiProveidor, SNEnum codiControlStock, decimal existenciaMinima, decimal quantitatPedido,
    decimal factorConversio, string codiTipusArticle, TipusSerialEnum codiTipusSerial, DisponibilitatEnum codiDisponibilitat,
    string observacio, bool teEscandall, string codiCompteComptableCompra, string codiCompteComptableVenta, bool actiu,
    TipusEscandallEnum codiTipusEscandall)
  {
    NomArticle = nomArticle ?? string.Empty;
    NomReduit = nomReduit ?? string.Empty;
    CodiUnitatArticle = codiUnitatArticle;
    CodiFamilia = codiFamilia;
    CodiTipusIva = codiTipusIva;
    CodiProveidor = codiProveidor;
    CodiControlStock = codiControlStock;
    ExistenciaMinima = existenciaMinima;
    QuantitatPedido = quantitatPedido;
    FactorConversio = factorConversio;
    CodiTipusArticle = codiTipusArticle;
    CodiTipusSerial = codiTipusSerial;
    CodiDisponibilitat = codiDisponibilitat;
    Observacio = observacio ?? string.Empty;
    TeEscandall = teEscandall;
    CodiCompteComptableCompra = codiCompteComptableCompra;
    CodiCompteComptableVenta = codiCompteComptableVenta;
    Actiu = actiu;
    CodiTipusEscandall = codiTipusEscandall;
  }

  /// <summary>Adds a barcode to the article; a code the article already has is refused.</summary>
  public CBarra AfegirCBarra(Guid id, string codiCBarra, int codiTipusCBarra)
  {
    if (FindCBarra(codiCBarra) is not null)
      throw new InvalidOperationException($"El codi de barres {codiCBarra} ja existeix");
    var cBarra = new CBarra(id, CodiEmpresa, CodiArticle, codiCBarra, codiTipusCBarra);
    CBarres.Add(cBarra);
    return cBarra;
  }

  /// <summary>Changes the type of one of the article's barcodes; null when the article has no such barcode.</summary>
  public CBarra ModificarCBarra(string codiCBarra, int codiTipusCBarra)
  {
    var cBarra = FindCBarra(codiCBarra);
    cBarra?.Modificar(codiTipusCBarra);
    return cBarra;
  }

  /// <summary>Removes one of the article's barcodes (the removed row is deleted on saving).</summary>
  public void EliminarCBarra(string codiCBarra)
  {
    var cBarra = FindCBarra(codiCBarra);
    if (cBarra is not null)
      CBarres.Remove(cBarra);
  }

  /// <summary>Renames the article in one language; null when the article has no row for that language.</summary>
  public ArticleIdioma ModificarArticleIdioma(string codiIdioma, string nomArticle)
  {
    var articleIdioma = ArticleIdiomes.FirstOrDefault(c => c.CodiIdioma == codiIdioma);
    articleIdioma?.Modificar(nomArticle);
    return articleIdioma;
  }

  /// <summary>Changes the stock of the article in one warehouse; null when the article has no row for it.</summary>
  public ExistenciaMagatzem ModificarExistenciaMagatzem(int codiMagatzem, decimal existencia, decimal existenciaMinima,
    decimal existenciaMaxima, string ubicacio)
  {
    var existenciaMagatzem = ExistenciaMagatzems.FirstOrDefault(c => c.CodiMagatzem == codiMagatzem);
    existenciaMagatzem?.Modificar(existencia, existenciaMinima, existenciaMaxima, ubicacio);
    return existenciaMagatzem;
  }

  /// <summary>An optional code left empty is kept (and stored) as NULL, so that its foreign key is not checked.</summary>
  private static string NullIfEmpty(string codi) => string.IsNullOrEmpty(codi) ? null : codi;

  private CBarra FindCBarra(string codiCBarra) => CBarres.FirstOrDefault(c => c.CodiCBarra == codiCBarra);
}
