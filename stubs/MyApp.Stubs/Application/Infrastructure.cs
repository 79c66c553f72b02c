// Stand-in for the ERP framework's MyApp.Application infrastructure types (not available here).
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MyApp.Application.Infrastructure.Models
{
  /// <summary>Base of the form models: raises PropertyChanged only when a value really changes.</summary>
  public abstract class BaseModel : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsNew { get; private set; }
    public bool IsDirty { get; private set; }

    protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
      if (EqualityComparer<T>.Default.Equals(field, value))
        return false;
      field = value;
      IsDirty = true;
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      return true;
    }

    public void SetIsNew() => IsNew = true;

    public void SetIsClean() => IsDirty = false;
  }
}

namespace MyApp.Application.Infrastructure.Interfaces.Commands
{
  public interface IFeatureReq { }

  public interface IAltaRes { }

  public interface IModificarRes { }

  public interface IEliminarRes { }
}

namespace MyApp.Application.Abstractions.Dtos
{
  public interface IDtoData { }
}

namespace MyApp.Application.Infrastructure.DbMessages
{
  /// <summary>Maps a handler's result code to the Catalan text that is then translated.</summary>
  public static class DbResultsMap
  {
    private static readonly Dictionary<int, string> _messages = new()
    {
      [0] = "No s'ha pogut completar l'operació",
      [1] = "Operació realitzada correctament",
      [-1] = "Les dades no són vàlides",
      [-2] = "El registre no existeix",
    };

    public static string GetDbMessageMap(int dbResult) =>
      _messages.TryGetValue(dbResult, out var message)
        ? message
        : (dbResult > 0 ? _messages[1] : _messages[0]);
  }
}

namespace MyApp.Application.Infrastructure.Services
{
  public interface IEntityPkeysSvc
  {
    /// <summary>The primary-key property names of the entity, in key order.</summary>
    string[] GetEntityPkeys(string entityName);
  }
}

namespace MyApp.Application.Infrastructure.Auth
{
  public class SessioDto
  {
    public int CodiEmpresa { get; set; }
    public string UserName { get; set; } = string.Empty;
  }

  public interface ISessioInfoService
  {
    SessioDto GetSessioInfo();
  }
}
