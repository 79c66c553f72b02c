/*
 * Holds one article's name in one language, keyed by company, article and language code, as a
 * bindable model. Each property setter goes through the base class's SetField rather than writing
 * its backing field directly.
 */
using MyApp.Application.Infrastructure.Models;

namespace MyApp.Articles.StdFormPlugin.Data.Models;

public class ArticleIdiomaModel
    : BaseModel
{

    #region Properties

    // @P=Id
    private Guid id;
    public Guid Id
    {
        get => id;
        set => SetField(ref id, value);
    }

    // @P=Codi empresa
    private int codiEmpresa;
    public int CodiEmpresa
    {
        get => codiEmpresa;
        set => SetField(ref codiEmpresa, value);
    }

    // @P=Codi article
    private string codiArticle = string.Empty;
    /// <summary>
    /// Like the other string fields, this starts as an empty string, so a fresh model holds no null
    /// text until a caller assigns one.
    /// </summary>
    public string CodiArticle
    {
        get => codiArticle;
        set => SetField(ref codiArticle, value);
    }

    // @P=Codi idioma
    private string codiIdioma = string.Empty;
    public string CodiIdioma
    {
        get => codiIdioma;
        set => SetField(ref codiIdioma, value);
    }

    // @P=Nom article
    private string nomArticle = string.Empty;
    public string NomArticle
    {
        get => nomArticle;
        set => SetField(ref nomArticle, value);
    }

    #endregion

}
