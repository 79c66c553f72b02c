namespace MyApp.Articles.StdFormPlugin.Mappings;

using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Domain.Entities;
using AutoMapper;


/// <summary>
/// Class CBarraModelProfile
///
/// This class provides methods to create maps
/// </summary>
public class CBarraModelProfile : Profile
{
    /// <summary>
    /// Both request types are built from the same model, so a model property change affects both.
    /// </summary>
    public CBarraModelProfile()
    {
        CreateMap<CBarra, CBarraModel>();
        CreateMap<CBarraModel, AltaCBarraReq>();
        CreateMap<CBarraModel, ModificarCBarraReq>();
    }
}
