namespace MyApp.Articles.StdFormPlugin.Mappings;

using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Domain.Entities;
using AutoMapper;


/// <summary>
/// Class ArticleIdiomaModelProfile
///
/// This class provides methods to create maps
/// </summary>
public class ArticleIdiomaModelProfile : Profile
{
    /// <summary>
    /// No reverse maps are registered, and this model can be mapped only to
    /// ModificarArticleIdiomaReq.
    /// </summary>
    public ArticleIdiomaModelProfile()
    {
        CreateMap<ArticleIdioma, ArticleIdiomaModel>();
        CreateMap<ArticleIdiomaModel, ModificarArticleIdiomaReq>();
    }
}
