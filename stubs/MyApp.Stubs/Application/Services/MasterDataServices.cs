// Stand-in for the ERP's query services MyApp.Application.Features.*.Services (not available here).
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FamiliaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.TipusArticleFeatures.Projections;
using MyApp.Application.Features.TipusCBarraFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Features.UnitatArticleFeatures.Projections;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.Application.Features.ArticleFeatures.Services
{
  public interface IObtenirArticlesSvc
  {
    /// <summary>True if the company has an article with that Id.</summary>
    Task<bool> GetRegistreExisteixPerSessioAsync(int codiEmpresa, Guid id);
  }

  public class ObtenirArticlesSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory) : IObtenirArticlesSvc
  {
    public async Task<bool> GetRegistreExisteixPerSessioAsync(int codiEmpresa, Guid id)
    {
      await using var db = await dbFactory.CreateDbContextAsync();
      return await db.Articles.IgnoreAutoIncludes().AnyAsync(c => c.CodiEmpresa == codiEmpresa && c.Id == id);
    }
  }
}

namespace MyApp.Application.Features.EnumFeatures.Services
{
  /// <summary>Every value of an enum wrapped with its [Display(Name)] text, for the combos.</summary>
  public interface IObtenirEnumsSvc
  {
    Task<List<SNTypeWrapper>> GetSNMinimalAsync();
    Task<List<TipusSerialTypeWrapper>> GetTipusSerialMinimalAsync();
    Task<List<TipusEscandallTypeWrapper>> GetTipusEscandallAsync();
    Task<List<DisponibilitatTypeWrapper>> GetDisponibilitatMinimalAsync();
  }

  /// <remarks>
  /// The text is the untranslated Display name: the plugin's handlers build the model's wrapper with
  /// IStringLocalizer&lt;ArticlesTranslation&gt;, which gives back the same name while there are no resources,
  /// so the combo finds the model's item (the wrappers are records).
  /// </remarks>
  public class ObtenirEnumsSvc : IObtenirEnumsSvc
  {
    public Task<List<SNTypeWrapper>> GetSNMinimalAsync() =>
      Wrap<SNEnum, SNTypeWrapper>((t, text) => new() { Type = t, DisplayText = text });

    public Task<List<TipusSerialTypeWrapper>> GetTipusSerialMinimalAsync() =>
      Wrap<TipusSerialEnum, TipusSerialTypeWrapper>((t, text) => new() { Type = t, DisplayText = text });

    public Task<List<TipusEscandallTypeWrapper>> GetTipusEscandallAsync() =>
      Wrap<TipusEscandallEnum, TipusEscandallTypeWrapper>((t, text) => new() { Type = t, DisplayText = text });

    public Task<List<DisponibilitatTypeWrapper>> GetDisponibilitatMinimalAsync() =>
      Wrap<DisponibilitatEnum, DisponibilitatTypeWrapper>((t, text) => new() { Type = t, DisplayText = text });

    private static Task<List<TWrapper>> Wrap<TEnum, TWrapper>(Func<TEnum, string, TWrapper> wrap) where TEnum : struct, Enum =>
      Task.FromResult(Enum.GetValues<TEnum>()
        .Select(t => wrap(t, t.GetAttribute<DisplayAttribute>()?.Name ?? t.ToString()))
        .ToList());
  }
}

namespace MyApp.Application.Features.UnitatArticleFeatures.Services
{
  public interface IObtenirUnitatsArticleSvc
  {
    Task<List<UnitatArticleMinimalRes>> GetUnitatsArticleAsync();
  }

  public class ObtenirUnitatsArticleSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory, IMapper mapper) : IObtenirUnitatsArticleSvc
  {
    public async Task<List<UnitatArticleMinimalRes>> GetUnitatsArticleAsync()
    {
      await using var db = await dbFactory.CreateDbContextAsync();
      var rows = await db.UnitatsArticle.AsNoTracking().OrderBy(c => c.CodiUnitatArticle).ToListAsync();
      return mapper.Map<List<UnitatArticleMinimalRes>>(rows);
    }
  }
}

namespace MyApp.Application.Features.FamiliaFeatures.Services
{
  public interface IObtenirFamiliesSvc
  {
    Task<List<FamiliaMinimalRes>> GetFamiliesPerEmpresaAsync(int codiEmpresa);
  }

  public class ObtenirFamiliesSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory, IMapper mapper) : IObtenirFamiliesSvc
  {
    public async Task<List<FamiliaMinimalRes>> GetFamiliesPerEmpresaAsync(int codiEmpresa)
    {
      await using var db = await dbFactory.CreateDbContextAsync();
      var rows = await db.Families.AsNoTracking().Where(c => c.CodiEmpresa == codiEmpresa).OrderBy(c => c.CodiFamilia).ToListAsync();
      return mapper.Map<List<FamiliaMinimalRes>>(rows);
    }
  }
}

namespace MyApp.Application.Features.TipusIvaFeatures.Services
{
  public interface IObtenirTipusIvasSvc
  {
    Task<List<TipusIvaMinimalRes>> GetTipusIvasMinimalAsync();
  }

  public class ObtenirTipusIvasSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory, IMapper mapper) : IObtenirTipusIvasSvc
  {
    public async Task<List<TipusIvaMinimalRes>> GetTipusIvasMinimalAsync()
    {
      await using var db = await dbFactory.CreateDbContextAsync();
      var rows = await db.TipusIvas.AsNoTracking().OrderBy(c => c.CodiTipusIva).ToListAsync();
      return mapper.Map<List<TipusIvaMinimalRes>>(rows);
    }
  }
}

namespace MyApp.Application.Features.ProveidorFeatures.Services
{
  public interface IObtenirProveidorsSvc
  {
    Task<List<ProveidorMinimalRes>> GetProveidorsMinimalPerEmpresaAsync(int codiEmpresa);
  }

  public class ObtenirProveidorsSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory, IMapper mapper) : IObtenirProveidorsSvc
  {
    public async Task<List<ProveidorMinimalRes>> GetProveidorsMinimalPerEmpresaAsync(int codiEmpresa)
    {
      await using var db = await dbFactory.CreateDbContextAsync();
      var rows = await db.Proveidors.AsNoTracking().Where(c => c.CodiEmpresa == codiEmpresa).OrderBy(c => c.CodiProveidor).ToListAsync();
      return mapper.Map<List<ProveidorMinimalRes>>(rows);
    }
  }
}

namespace MyApp.Application.Features.TipusArticleFeatures.Services
{
  public interface IObtenirTipusArticlesSvc
  {
    Task<List<TipusArticleMinimalRes>> GetTipusArticlesAsync();
  }

  public class ObtenirTipusArticlesSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory, IMapper mapper) : IObtenirTipusArticlesSvc
  {
    public async Task<List<TipusArticleMinimalRes>> GetTipusArticlesAsync()
    {
      await using var db = await dbFactory.CreateDbContextAsync();
      var rows = await db.TipusArticles.AsNoTracking().OrderBy(c => c.CodiTipusArticle).ToListAsync();
      return mapper.Map<List<TipusArticleMinimalRes>>(rows);
    }
  }
}

namespace MyApp.Application.Features.CompteFeatures.Services
{
  public interface IObtenirComptesSvc
  {
    /// <summary>The company's accounts of a group: those whose code starts with it ("600", "700").</summary>
    Task<List<CompteMinimalRes>> GetGroupMinimalAsync(int codiEmpresa, string grup);

    /// <summary>The company's account with that code (an empty list if there is none).</summary>
    Task<List<CompteMinimalRes>> GetCompteMinimalAsync(int codiEmpresa, string codiCompte);
  }

  public class ObtenirComptesSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory, IMapper mapper) : IObtenirComptesSvc
  {
    public async Task<List<CompteMinimalRes>> GetGroupMinimalAsync(int codiEmpresa, string grup)
    {
      grup ??= string.Empty;
      await using var db = await dbFactory.CreateDbContextAsync();
      var rows = await db.Comptes.AsNoTracking()
        .Where(c => c.CodiEmpresa == codiEmpresa && c.CodiCompte.StartsWith(grup))
        .OrderBy(c => c.CodiCompte).ToListAsync();
      return mapper.Map<List<CompteMinimalRes>>(rows);
    }

    public async Task<List<CompteMinimalRes>> GetCompteMinimalAsync(int codiEmpresa, string codiCompte)
    {
      await using var db = await dbFactory.CreateDbContextAsync();
      var rows = await db.Comptes.AsNoTracking()
        .Where(c => c.CodiEmpresa == codiEmpresa && c.CodiCompte == codiCompte).ToListAsync();
      return mapper.Map<List<CompteMinimalRes>>(rows);
    }
  }
}

namespace MyApp.Application.Features.TipusCBarraFeatures.Services
{
  public interface IObtenirTipusCBarresSvc
  {
    Task<List<TipusCBarraMinimalRes>> GetTipusCBarresAsync();
  }

  public class ObtenirTipusCBarresSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory, IMapper mapper) : IObtenirTipusCBarresSvc
  {
    public async Task<List<TipusCBarraMinimalRes>> GetTipusCBarresAsync()
    {
      await using var db = await dbFactory.CreateDbContextAsync();
      var rows = await db.TipusCBarres.AsNoTracking().OrderBy(c => c.CodiTipusCBarra).ToListAsync();
      return mapper.Map<List<TipusCBarraMinimalRes>>(rows);
    }
  }
}
