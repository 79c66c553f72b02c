namespace MyApp.Articles.StdFormPlugin.Mappings;

using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Domain.Entities;
using AutoMapper;


/// <summary>
/// Class ArticleModelProfile
///
/// This class provides methods to create maps
/// </summary>
public class ArticleModelProfile : Profile
{
    public ArticleModelProfile()
    {
        // Members pair by name, so a property renamed on one side is left at its default unless
        // the configuration is validated.
        CreateMap<Article, ArticleModel>();
        CreateMap<ArticleModel, AltaArticleReq>();
        CreateMap<ArticleModel, ModificarArticleReq>();
    }
}
