/*
 * Holds one CBarra entry for an article, identified by CodiEmpresa, CodiArticle and CodiCBarra,
 * with every setter going through SetField inherited from BaseModel. Selecting a TipusCBarra
 * lookup also copies its code into CodiTipusCBarra, but setting CodiTipusCBarra directly leaves
 * the lookup as it was.
 */
using MyApp.Application.Features.TipusCBarraFeatures.Projections;
using MyApp.Application.Infrastructure.Models;
using System;

namespace MyApp.Articles.StdFormPlugin.Data.Models
{
    public class CBarraModel : BaseModel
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

        private string codiCBarra = string.Empty;
        public string CodiCBarra
        {
            get => codiCBarra;
            set => SetField(ref codiCBarra, value);
        }

        private int codiTipusCBarra;
        public int CodiTipusCBarra
        {
            get => codiTipusCBarra;
            set => SetField(ref codiTipusCBarra, value);
        }


        private TipusCBarraMinimalRes? _tipusCBarra;
        public TipusCBarraMinimalRes? TipusCBarra
        {
            get => _tipusCBarra;
            set
            {
                // The object is stored before the code is written, and both writes go through
                // SetField; a null selection sets CodiTipusCBarra to 0.
                SetField(ref _tipusCBarra, value);
                CodiTipusCBarra = value?.CodiTipusCBarra ?? 0;
            }
        }



    }
}
