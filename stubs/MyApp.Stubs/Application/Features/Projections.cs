// Stand-in for the ERP's master-data projections MyApp.Application.Features.*.Projections (not available here).
// Records, so that a combo finds the item equal to the model's value.

namespace MyApp.Application.Features.UnitatArticleFeatures.Projections
{
  public record UnitatArticleMinimalRes
  {
    public string CodiUnitatArticle { get; set; } = string.Empty;
    public string NomUnitatArticle { get; set; } = string.Empty;
  }
}

namespace MyApp.Application.Features.FamiliaFeatures.Projections
{
  public record FamiliaMinimalRes
  {
    public int CodiEmpresa { get; set; }
    public string CodiFamilia { get; set; } = string.Empty;
    public string NomFamilia { get; set; } = string.Empty;
    public string CodiCompteCompra { get; set; } = string.Empty;
    public string CodiCompteVenta { get; set; } = string.Empty;
  }
}

namespace MyApp.Application.Features.TipusIvaFeatures.Projections
{
  public record TipusIvaMinimalRes
  {
    public int CodiTipusIva { get; set; }
    public string NomIva { get; set; } = string.Empty;
  }
}

namespace MyApp.Application.Features.ProveidorFeatures.Projections
{
  public record ProveidorMinimalRes
  {
    public int CodiEmpresa { get; set; }
    public int CodiProveidor { get; set; }
    public string NomFiscal { get; set; } = string.Empty;
  }
}

namespace MyApp.Application.Features.TipusArticleFeatures.Projections
{
  public record TipusArticleMinimalRes
  {
    public string CodiTipusArticle { get; set; } = string.Empty;
    public string NomTipusArticle { get; set; } = string.Empty;
  }
}

namespace MyApp.Application.Features.CompteFeatures.Projections
{
  public record CompteMinimalRes
  {
    public int CodiEmpresa { get; set; }
    public string CodiCompte { get; set; } = string.Empty;
    public string Descripcio { get; set; } = string.Empty;
  }
}

namespace MyApp.Application.Features.TipusCBarraFeatures.Projections
{
  public record TipusCBarraMinimalRes
  {
    public int CodiTipusCBarra { get; set; }
    public string Descripcio { get; set; } = string.Empty;
  }
}

namespace MyApp.Application.Features.ParametreFeatures.Projections
{
  public record ParametreMinimalRes
  {
    public string CodiParametre { get; set; } = string.Empty;
    public string Valor { get; set; } = string.Empty;
  }
}
