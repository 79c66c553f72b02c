// Stand-in for the ERP host's AutoMapper profile of master data (not available here).
using AutoMapper;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FamiliaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.TipusArticleFeatures.Projections;
using MyApp.Application.Features.TipusCBarraFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Features.UnitatArticleFeatures.Projections;
using MyApp.Domain.Entities;

namespace MyApp.Application.Features.Mappings;

/// <summary>Each master entity to its *MinimalRes (the services and the plugin's Article/CBarra maps use them).</summary>
public class MasterDataMinimalProfile : Profile
{
  public MasterDataMinimalProfile()
  {
    CreateMap<UnitatArticle, UnitatArticleMinimalRes>();
    CreateMap<Familia, FamiliaMinimalRes>();
    CreateMap<TipusIva, TipusIvaMinimalRes>();
    CreateMap<Proveidor, ProveidorMinimalRes>();
    CreateMap<TipusArticle, TipusArticleMinimalRes>();
    CreateMap<Compte, CompteMinimalRes>();
    CreateMap<TipusCBarra, TipusCBarraMinimalRes>();
  }
}
