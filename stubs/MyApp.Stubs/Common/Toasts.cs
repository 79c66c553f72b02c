// Stand-in for the ERP framework's toast service and toast model (not available here).
using MyApp.Common.Services;
using MyApp.Common.Wrapper;

namespace MyApp.Common.Services
{
  public enum AdsToastLevel
  {
    Success,
    Error
  }

  public interface IAdsToastService
  {
    event Action OnChange;
    IReadOnlyList<(string Message, AdsToastLevel Level)> Toasts { get; }
    void ShowToast(string message, AdsToastLevel level);
  }

  /// <summary>Keeps the toasts of the session for the AdsToast component to show.</summary>
  public class AdsToastService : IAdsToastService
  {
    private readonly List<(string, AdsToastLevel)> _toasts = new();
    public event Action OnChange;
    public IReadOnlyList<(string Message, AdsToastLevel Level)> Toasts => _toasts;

    public void ShowToast(string message, AdsToastLevel level)
    {
      _toasts.Add((message, level));
      OnChange?.Invoke();
    }
  }
}

namespace MyApp.Common.Data.Models
{
  public class ResultToastModel
  {
    public ResultToastModel(Result<int> result)
    {
      ResultDescription = string.Join(" ", result?.Messages ?? new());
      AdsToastLevel = result?.Succeeded == true ? AdsToastLevel.Success : AdsToastLevel.Error;
    }

    public string ResultDescription { get; }
    public AdsToastLevel AdsToastLevel { get; }
  }
}
