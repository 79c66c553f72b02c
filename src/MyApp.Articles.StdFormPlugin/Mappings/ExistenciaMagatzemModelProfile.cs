namespace MyApp.Articles.StdFormPlugin.Mappings;

using MyApp.Articles.StdFormPlugin.Data.Models;
using MyApp.Articles.StdFormPlugin.Data.Requests;
using MyApp.Domain.Entities;
using AutoMapper;


/// <summary>
/// Class ExistenciaMagatzemModelProfile
///
/// This class provides methods to create maps
/// </summary>
public class ExistenciaMagatzemModelProfile : Profile
{
    public ExistenciaMagatzemModelProfile()
    {
        // Only a Modificar request map exists, so mapping this model to any other request type
        // fails at runtime.
        CreateMap<ExistenciaMagatzem, ExistenciaMagatzemModel>();
        CreateMap<ExistenciaMagatzemModel, ModificarExistenciaMagatzemReq>();
    }
}
