/*
 * Holds the editable state of one article for a form: plain key and value properties, plus
 * lookup-object properties whose setters also copy the selected item's code into the matching key
 * property. Every setter goes through SetField inherited from BaseModel instead of assigning the
 * field directly. Codes flow one way only: setting a lookup object rewrites its code, but setting
 * a code leaves the lookup object as it was, so the two can disagree until the object is set
 * again. Two pairs of account properties write the same two codes, so whichever property of a pair
 * is set last decides the stored code.
 */
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FamiliaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.TipusArticleFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Features.UnitatArticleFeatures.Projections;
using MyApp.Application.Infrastructure.Models;
using MyApp.Articles.StdSharedPlugin.Data;
using MyApp.Articles.StdSharedPlugin.Data.Requests;
using MyApp.Common.Enums;
using System;

namespace MyApp.Articles.StdFormPlugin.Data.Models
{
    /// <summary>
    /// Has two kinds of members: scalar codes that describe the article directly, and nullable
    /// lookup objects that drive those codes. A null lookup writes a fixed fallback code rather
    /// than keeping the previous one.
    /// </summary>
    public class ArticleModel : BaseModel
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

        private string nomArticle = string.Empty;
        public string NomArticle
        {
            get => nomArticle;
            set => SetField(ref nomArticle, value);
        }

        private string nomReduit = string.Empty;
        public string NomReduit
        {
            get => nomReduit;
            set => SetField(ref nomReduit, value);
        }

        /// <summary>
        /// Kept in step with UnitatArticle by that property's setter; writing this code directly
        /// neither clears nor replaces UnitatArticle.
        /// </summary>
        private string codiUnitatArticle = string.Empty;
        public string CodiUnitatArticle
        {
            get => codiUnitatArticle;
            set => SetField(ref codiUnitatArticle, value);
        }

        private string codiFamilia = string.Empty;
        public string CodiFamilia
        {
            get => codiFamilia;
            set => SetField(ref codiFamilia, value);
        }

        private int codiTipusIva;
        public int CodiTipusIva
        {
            get => codiTipusIva;
            set => SetField(ref codiTipusIva, value);
        }

        private int codiProveidor;
        public int CodiProveidor
        {
            get => codiProveidor;
            set => SetField(ref codiProveidor, value);
        }

        /// <summary>
        /// Starts at the enum's default value, while setting ControlStock to null writes SNEnum.No,
        /// so a new model and a cleared one hold the same code only if those two values coincide.
        /// </summary>
        private SNEnum codiControlStock = default;
        public SNEnum CodiControlStock
        {
            get => codiControlStock;
            set => SetField(ref codiControlStock, value);
        }

        private decimal existenciaMinima;
        public decimal ExistenciaMinima
        {
            get => existenciaMinima;
            set => SetField(ref existenciaMinima, value);
        }

        private decimal quantitatPedido;
        public decimal QuantitatPedido
        {
            get => quantitatPedido;
            set => SetField(ref quantitatPedido, value);
        }

        private decimal ultimPreuCost;
        public decimal UltimPreuCost
        {
            get => ultimPreuCost;
            set => SetField(ref ultimPreuCost, value);
        }

        private decimal factorConversio;

        public decimal FactorConversio
        {
            get => factorConversio;
            set => SetField(ref factorConversio, value);
        }

        private string codiTipusArticle = string.Empty;
        public string CodiTipusArticle
        {
            get => codiTipusArticle;
            set => SetField(ref codiTipusArticle, value);
        }

        /// <summary>
        /// Starts at the enum's default value, whereas a null TipusSerial writes
        /// TipusSerialEnum.SenseSerial.
        /// </summary>
        private TipusSerialEnum codiTipusSerial;
        public TipusSerialEnum CodiTipusSerial
        {
            get => codiTipusSerial;
            set => SetField(ref codiTipusSerial, value);
        }

        /// <summary>
        /// Starts at the enum's default value, whereas a null Disponibilitat writes
        /// DisponibilitatEnum.Consolidada.
        /// </summary>
        private DisponibilitatEnum codiDisponibilitat;
        public DisponibilitatEnum CodiDisponibilitat
        {
            get => codiDisponibilitat;
            set => SetField(ref codiDisponibilitat, value);
        }

        private string observacio = string.Empty;
        public string Observacio
        {
            get => observacio;
            set => SetField(ref observacio, value);
        }

        private bool teEscandall;
        public bool TeEscandall
        {
            get => teEscandall;
            set => SetField(ref teEscandall, value);
        }

        private string codiCompteComptableCompra = string.Empty;
        public string CodiCompteComptableCompra
        {
            get => codiCompteComptableCompra;
            set => SetField(ref codiCompteComptableCompra, value);
        }

        private string codiCompteComptableVenta = string.Empty;
        public string CodiCompteComptableVenta
        {
            get => codiCompteComptableVenta;
            set => SetField(ref codiCompteComptableVenta, value);
        }

        private bool actiu;
        public bool Actiu
        {
            get => actiu;
            set => SetField(ref actiu, value);
        }

        /// <summary>
        /// Initialised to Composicio, the same value the TipusEscandall setter writes for null, so
        /// a fresh model and one whose wrapper was cleared hold the same code.
        /// </summary>
        private TipusEscandallEnum codiTipusEscandall = TipusEscandallEnum.Composicio;
        public TipusEscandallEnum CodiTipusEscandall
        {
            get => codiTipusEscandall;
            set => SetField(ref codiTipusEscandall, value);
        }

        private UnitatArticleMinimalRes? _unitatArticle;
        public UnitatArticleMinimalRes? UnitatArticle
        {
            get => _unitatArticle;
            set
            {
                // The object is stored first, then the code is assigned through the
                // CodiUnitatArticle property so that it also goes through SetField. Example:
                // selecting a unit whose CodiUnitatArticle is "KG" sets CodiUnitatArticle to "KG";
                // setting null afterwards sets it to an empty string.
                SetField(ref _unitatArticle, value);
                CodiUnitatArticle = value?.CodiUnitatArticle ?? string.Empty;
            }
        }

        private FamiliaMinimalRes? _familia;
        public FamiliaMinimalRes? Familia
        {
            get => _familia;
            set
            {
                SetField(ref _familia, value);
                CodiFamilia = value?.CodiFamilia ?? string.Empty;
            }
        }

        private TipusIvaMinimalRes? _tipusIva;
        public TipusIvaMinimalRes? TipusIva
        {
            get => _tipusIva;
            set
            {
                SetField(ref _tipusIva, value);
                // A null selection writes 0 into CodiTipusIva; Proveidor below uses the same 0
                // fallback for CodiProveidor.
                CodiTipusIva = value?.CodiTipusIva ?? 0;
            }
        }

        private ProveidorMinimalRes? _proveidor;
        public ProveidorMinimalRes? Proveidor
        {
            get => _proveidor;
            set
            {
                SetField(ref _proveidor, value);
                CodiProveidor = value?.CodiProveidor ?? 0;
            }
        }

        private TipusArticleMinimalRes? _tipusArticle;
        public TipusArticleMinimalRes? TipusArticle
        {
            get => _tipusArticle;
            set
            {
                SetField(ref _tipusArticle, value);
                CodiTipusArticle = value?.CodiTipusArticle ?? string.Empty;
            }
        }

        /// <summary>
        /// CompteComptableCompra and CompteCompra both write CodiCompteComptableCompra, and neither
        /// clears the other. Example: setting CompteComptableCompra to an account with code "600"
        /// and then CompteCompra to null leaves CompteComptableCompra holding that account while
        /// CodiCompteComptableCompra is empty.
        /// </summary>
        private CompteMinimalRes? _compteComptableCompra;
        public CompteMinimalRes? CompteComptableCompra
        {
            get => _compteComptableCompra;
            set
            {
                SetField(ref _compteComptableCompra, value);
                CodiCompteComptableCompra = value?.CodiCompte ?? string.Empty;
            }
        }

        /// <summary>
        /// Shares CodiCompteComptableVenta with CompteVenta in the same way, so the later of the
        /// two assignments decides the stored code.
        /// </summary>
        private CompteMinimalRes? _compteComptableVenta;
        public CompteMinimalRes? CompteComptableVenta
        {
            get => _compteComptableVenta;
            set
            {
                SetField(ref _compteComptableVenta, value);
                CodiCompteComptableVenta = value?.CodiCompte ?? string.Empty;
            }
        }

        private SNTypeWrapper? _controlStock;
        public SNTypeWrapper? ControlStock
        {
            get => _controlStock;
            set
            {
                SetField(ref _controlStock, value);
                // Wrapper-backed properties take the enum from the wrapper's Type; a null wrapper
                // writes SNEnum.No rather than keeping the earlier value.
                CodiControlStock = value?.Type ?? SNEnum.No;
            }
        }
        private TipusSerialTypeWrapper? _tipusSerial;
        public TipusSerialTypeWrapper? TipusSerial
        {
            get => _tipusSerial;
            set
            {
                SetField(ref _tipusSerial, value);
                // A null wrapper resets the code to SenseSerial.
                CodiTipusSerial = value?.Type ?? TipusSerialEnum.SenseSerial;
            }
        }

        /// <summary>
        /// Second writer of CodiCompteComptableCompra; it replaces whatever CompteComptableCompra
        /// last wrote.
        /// </summary>
        private CompteMinimalRes? _compteCompra;
        public CompteMinimalRes? CompteCompra
        {
            get => _compteCompra;
            set
            {
                SetField(ref _compteCompra, value);
                CodiCompteComptableCompra = value?.CodiCompte ?? string.Empty;
            }
        }

        /// <summary>
        /// Second writer of CodiCompteComptableVenta; it replaces whatever CompteComptableVenta
        /// last wrote.
        /// </summary>
        private CompteMinimalRes? _compteVenta;
        public CompteMinimalRes? CompteVenta
        {
            get => _compteVenta;
            set
            {
                SetField(ref _compteVenta, value);
                CodiCompteComptableVenta = value?.CodiCompte ?? string.Empty;
            }
        }

        private TipusEscandallTypeWrapper? _tipusEscandall;
        public TipusEscandallTypeWrapper? TipusEscandall
        {
            get => _tipusEscandall;
            set
            {
                SetField(ref _tipusEscandall, value);
                // Null falls back to Composicio, the field's initial value.
                CodiTipusEscandall = value?.Type ?? TipusEscandallEnum.Composicio;
            }
        }

        private DisponibilitatTypeWrapper? _disponibilitat;
        public DisponibilitatTypeWrapper? Disponibilitat
        {
            get => _disponibilitat;
            set
            {
                SetField(ref _disponibilitat, value);
                // Null falls back to Consolidada, whereas the field itself starts at the enum's
                // default value.
                CodiDisponibilitat = value?.Type ?? DisponibilitatEnum.Consolidada;
            }


        }



    }
}
