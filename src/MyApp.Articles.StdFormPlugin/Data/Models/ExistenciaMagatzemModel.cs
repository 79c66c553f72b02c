/*
 * Holds the per-CodiMagatzem figures of one article, identified by CodiEmpresa, CodiArticle and
 * CodiMagatzem, with every setter going through SetField inherited from BaseModel. Unlike the
 * lookup-backed models, it has no derived properties: each property stores only its own field.
 */
using MyApp.Application.Infrastructure.Models;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using System;

namespace MyApp.Articles.StdFormPlugin.Data.Models
{
    public class ExistenciaMagatzemModel : BaseModel
    {
        private Guid id;
        public Guid Id
        {
            get => id;
            set => SetField(ref id, value);
        }

        private int codiEmpresa;
        public int CodiEmpresa
        {
            get => codiEmpresa;
            set => SetField(ref codiEmpresa, value);
        }

        private string codiArticle = string.Empty;
        public string CodiArticle
        {
            get => codiArticle;
            set => SetField(ref codiArticle, value);
        }

        private int codiMagatzem;
        public int CodiMagatzem
        {
            get => codiMagatzem;
            set => SetField(ref codiMagatzem, value);
        }

        /// <summary>
        /// Quantities here are whole numbers, while ArticleModel.ExistenciaMinima is decimal, so
        /// copying from that model needs an explicit cast that drops any fraction.
        /// </summary>
        private int existencia;
        public int Existencia
        {
            get => existencia;
            set => SetField(ref existencia, value);
        }

        /// <summary>
        /// No check keeps ExistenciaMinima at or below ExistenciaMaxima, or Existencia between
        /// them; any int is accepted.
        /// </summary>
        private int existenciaMinima;
        public int ExistenciaMinima
        {
            get => existenciaMinima;
            set => SetField(ref existenciaMinima, value);
        }

        private int existenciaMaxima;
        public int ExistenciaMaxima
        {
            get => existenciaMaxima;
            set => SetField(ref existenciaMaxima, value);
        }

        private string ubicacio = string.Empty;
        public string Ubicacio
        {
            get => ubicacio;
            set => SetField(ref ubicacio, value);
        }
    }
}
