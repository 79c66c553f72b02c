/*
 * Assembles an ArticleModel step by step. Callers set the company code and active flag through the
 * builder methods. GetModel then marks the result as new and clean and hands it over.
 */
using MyApp.Articles.StdFormPlugin.Data.Models;

namespace MyApp.Articles.StdFormPlugin.Builders
{
    public class ArticleModelBuilder : IArticleModelBuilder
    {
        #region properties
        private ArticleModel _model = new ArticleModel();
        #endregion

        #region constructors
        public ArticleModelBuilder()
        {
            Reset();
        }
        #endregion

        #region methods
        public void Reset()
        {
            _model = new ArticleModel();
        }
        public void AssignaDadesTreball(int codiEmpresa)
        {
            _model.CodiEmpresa = codiEmpresa;
        }

        public void AssignaEstat(bool actiu)
        {
            _model.Actiu = actiu;
        }

        public ArticleModel GetModel()
        {
            var model = _model;
            model.SetIsNew();
            model.SetIsClean();
            // Resetting after taking the reference lets the caller own the returned instance, so
            // later builder calls start on a fresh model instead of changing the one handed out.
            Reset();
            return model;
        }
        #endregion
    }
}
