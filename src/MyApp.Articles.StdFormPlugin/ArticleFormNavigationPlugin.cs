/*
 * Supplies a fixed navigation list with one entry for an articles form, built once in the
 * constructor and handed back unchanged on every request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MyApp.NavigationPlugin.Abstractions;

namespace MyApp.Articles.StdFormPlugin;

public sealed class ArticleFormNavigationPlugin : INavigationPlugin
{
    private readonly IReadOnlyList<NavigationItem> _navigationItems;

    public ArticleFormNavigationPlugin()
    {
        _navigationItems =
        [
            new NavigationItem(
                "MAGATZEMS",
                0,
                "Articles Form",
                "article_form",
                string.Empty)
        ];
    }

    /// <summary>
    /// Completes synchronously, returning the same list instance on each call.
    /// </summary>
    public Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync() =>
        Task.FromResult(_navigationItems);
}
