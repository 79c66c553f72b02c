// Stand-in for the ERP host's session service (not available here): the session's company comes from the host's settings.
namespace MyApp.Application.Infrastructure.Auth;

public class SessioInfoService : ISessioInfoService
{
  private readonly int _codiEmpresa;

  public SessioInfoService(int codiEmpresa) => _codiEmpresa = codiEmpresa;

  public SessioDto GetSessioInfo() => new() { CodiEmpresa = _codiEmpresa };
}
