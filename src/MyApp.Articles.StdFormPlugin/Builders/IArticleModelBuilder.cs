/*
 * Lists the steps a builder offers for setting an article model's company code and active state.
 */
namespace MyApp.Articles.StdFormPlugin.Builders
{
    public interface IArticleModelBuilder
    {
        void AssignaDadesTreball(int codiEmpresa);
        void AssignaEstat(bool actiu);
    }
}
