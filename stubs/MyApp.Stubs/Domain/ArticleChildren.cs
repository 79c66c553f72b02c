// Stand-in for the ERP's article child entities MyApp.Domain.Entities.CBarra/ExistenciaMagatzem/ArticleIdioma (not available here).
namespace MyApp.Domain.Entities;

/// <summary>A barcode of an article (key CodiEmpresa + CodiArticle + CodiCBarra).</summary>
public class CBarra
{
  public Guid Id { get; private set; }
  public int CodiEmpresa { get; private set; }
  public string CodiArticle { get; private set; } = string.Empty;
  public string CodiCBarra { get; private set; } = string.Empty;
  public int CodiTipusCBarra { get; private set; }
  public TipusCBarra TipusCBarra { get; private set; }

  private CBarra() { }

  public CBarra(Guid id, int codiEmpresa, string codiArticle, string codiCBarra, int codiTipusCBarra)
  {
    Id = id;
    CodiEmpresa = codiEmpresa;
    CodiArticle = codiArticle;
    CodiCBarra = codiCBarra;
    CodiTipusCBarra = codiTipusCBarra;
  }

  internal void Modificar(int codiTipusCBarra) => CodiTipusCBarra = codiTipusCBarra;
}

/// <summary>The stock of an article in a warehouse (key CodiEmpresa + CodiArticle + CodiMagatzem).</summary>
public class ExistenciaMagatzem
{
  public Guid Id { get; private set; }
  public int CodiEmpresa { get; private set; }
  public string CodiArticle { get; private set; } = string.Empty;
  public int CodiMagatzem { get; private set; }
  public decimal Existencia { get; private set; }
  public decimal ExistenciaMinima { get; private set; }
  public decimal ExistenciaMaxima { get; private set; }
  public string Ubicacio { get; private set; } = string.Empty;
  public Magatzem Magatzem { get; private set; }

  private ExistenciaMagatzem() { }

  public ExistenciaMagatzem(Guid id, int codiEmpresa, string codiArticle, int codiMagatzem, decimal existencia,
    decimal existenciaMinima, decimal existenciaMaxima, string ubicacio)
  {
    Id = id;
    CodiEmpresa = codiEmpresa;
    CodiArticle = codiArticle;
    CodiMagatzem = codiMagatzem;
    Modificar(existencia, existenciaMinima, existenciaMaxima, ubicacio);
  }

  internal void Modificar(decimal existencia, decimal existenciaMinima, decimal existenciaMaxima, string ubicacio)
  {
    Existencia = existencia;
    ExistenciaMinima = existenciaMinima;
    ExistenciaMaxima = existenciaMaxima;
    Ubicacio = ubicacio ?? string.Empty;
  }
}

/// <summary>The name of an article in a language (key CodiEmpresa + CodiArticle + CodiIdioma).</summary>
public class ArticleIdioma
{
  public Guid Id { get; private set; }
  public int CodiEmpresa { get; private set; }
  public string CodiArticle { get; private set; } = string.Empty;
  public string CodiIdioma { get; private set; } = string.Empty;
  public string NomArticle { get; private set; } = string.Empty;

  private ArticleIdioma() { }

  public ArticleIdioma(Guid id, int codiEmpresa, string codiArticle, string codiIdioma, string nomArticle)
  {
    Id = id;
    CodiEmpresa = codiEmpresa;
    CodiArticle = codiArticle;
    CodiIdioma = codiIdioma;
    NomArticle = nomArticle ?? string.Empty;
  }

  internal void Modificar(string nomArticle) => NomArticle = nomArticle ?? string.Empty;
}
