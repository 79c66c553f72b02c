/*
 * Drives an article model builder through a fixed sequence. Builder must be set before
 * BuildMinimal is called, and BuildMinimal only assigns the active flag.
 */
namespace MyApp.Articles.StdFormPlugin.Builders
{
    public class ArticleModelDirector
    {
        #region properties 
        private IArticleModelBuilder builder;

        public IArticleModelBuilder Builder
        {
            set { builder = value; }
        }
        #endregion

        #region methods
        public void BuildMinimal(bool actiu)
        {
            builder.AssignaEstat(actiu);
        }
        #endregion
    }
}
