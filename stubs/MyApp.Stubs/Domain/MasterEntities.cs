// Stand-in for the ERP's master-data entities in MyApp.Domain.Entities (not available here).
namespace MyApp.Domain.Entities;

/// <summary>Unit of measure of articles (key CodiUnitatArticle).</summary>
public class UnitatArticle
{
  public string CodiUnitatArticle { get; private set; } = string.Empty;
  public string NomUnitatArticle { get; private set; } = string.Empty;

  private UnitatArticle() { }

  public UnitatArticle(string codiUnitatArticle, string nomUnitatArticle)
  {
    CodiUnitatArticle = codiUnitatArticle;
    NomUnitatArticle = nomUnitatArticle;
  }
}

/// <summary>Article family of a company (key CodiEmpresa + CodiFamilia) with its default purchase (600) and sales (700) accounts.</summary>
public class Familia
{
  public int CodiEmpresa { get; private set; }
  public string CodiFamilia { get; private set; } = string.Empty;
  public string NomFamilia { get; private set; } = string.Empty;
  public string CodiCompteCompra { get; private set; } = string.Empty;
  public string CodiCompteVenta { get; private set; } = string.Empty;

  private Familia() { }

  public Familia(int codiEmpresa, string codiFamilia, string nomFamilia, string codiCompteCompra, string codiCompteVenta)
  {
    CodiEmpresa = codiEmpresa;
    CodiFamilia = codiFamilia;
    NomFamilia = nomFamilia;
    CodiCompteCompra = codiCompteCompra ?? string.Empty;
    CodiCompteVenta = codiCompteVenta ?? string.Empty;
  }
}

/// <summary>VAT type (key CodiTipusIva).</summary>
public class TipusIva
{
  public int CodiTipusIva { get; private set; }
  public string NomIva { get; private set; } = string.Empty;

  private TipusIva() { }

  public TipusIva(int codiTipusIva, string nomIva)
  {
    CodiTipusIva = codiTipusIva;
    NomIva = nomIva;
  }
}

/// <summary>Supplier of a company (key CodiEmpresa + CodiProveidor).</summary>
public class Proveidor
{
  public int CodiEmpresa { get; private set; }
  public int CodiProveidor { get; private set; }
  public string NomFiscal { get; private set; } = string.Empty;

  private Proveidor() { }

  public Proveidor(int codiEmpresa, int codiProveidor, string nomFiscal)
  {
    CodiEmpresa = codiEmpresa;
    CodiProveidor = codiProveidor;
    NomFiscal = nomFiscal;
  }
}

/// <summary>Article type (key CodiTipusArticle).</summary>
public class TipusArticle
{
  public string CodiTipusArticle { get; private set; } = string.Empty;
  public string NomTipusArticle { get; private set; } = string.Empty;

  private TipusArticle() { }

  public TipusArticle(string codiTipusArticle, string nomTipusArticle)
  {
    CodiTipusArticle = codiTipusArticle;
    NomTipusArticle = nomTipusArticle;
  }
}

/// <summary>Ledger account of a company (key CodiEmpresa + CodiCompte); its group is the leading digits of the code ("600", "700").</summary>
public class Compte
{
  public int CodiEmpresa { get; private set; }
  public string CodiCompte { get; private set; } = string.Empty;
  public string Descripcio { get; private set; } = string.Empty;

  private Compte() { }

  public Compte(int codiEmpresa, string codiCompte, string descripcio)
  {
    CodiEmpresa = codiEmpresa;
    CodiCompte = codiCompte;
    Descripcio = descripcio;
  }
}

/// <summary>Barcode type (key CodiTipusCBarra), e.g. EAN-13.</summary>
public class TipusCBarra
{
  public int CodiTipusCBarra { get; private set; }
  public string Descripcio { get; private set; } = string.Empty;

  private TipusCBarra() { }

  public TipusCBarra(int codiTipusCBarra, string descripcio)
  {
    CodiTipusCBarra = codiTipusCBarra;
    Descripcio = descripcio;
  }
}

/// <summary>Warehouse of a company (key CodiEmpresa + CodiMagatzem).</summary>
public class Magatzem
{
  public int CodiEmpresa { get; private set; }
  public int CodiMagatzem { get; private set; }
  public string NomMagatzem { get; private set; } = string.Empty;

  private Magatzem() { }

  public Magatzem(int codiEmpresa, int codiMagatzem, string nomMagatzem)
  {
    CodiEmpresa = codiEmpresa;
    CodiMagatzem = codiMagatzem;
    NomMagatzem = nomMagatzem;
  }
}

/// <summary>Language (key CodiIdioma).</summary>
public class Idioma
{
  public string CodiIdioma { get; private set; } = string.Empty;
  public string NomIdioma { get; private set; } = string.Empty;

  private Idioma() { }

  public Idioma(string codiIdioma, string nomIdioma)
  {
    CodiIdioma = codiIdioma;
    NomIdioma = nomIdioma;
  }
}
