/*
 * Record carrying only an article's key request, set once at initialisation.
 */
using MyApp.Articles.StdSharedPlugin.Data.Requests;

namespace MyApp.Articles.StdFormPlugin.Data.Models
{
    public record ArticleRootModel
    {

        public ArticlePkeysReq PkeysDto { get; init; }


    }
}
