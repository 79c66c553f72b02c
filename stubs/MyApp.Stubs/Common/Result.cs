// Stand-in for the ERP framework's MyApp.Common.Wrapper result type (not available here).
namespace MyApp.Common.Wrapper;

public class Result<T>
{
  public bool Succeeded { get; set; }
  public List<string> Messages { get; set; } = new();
  public T Data { get; set; }

  public static Task<Result<T>> SuccessAsync(T data, string message) =>
    Task.FromResult(new Result<T> { Succeeded = true, Data = data, Messages = message is null ? new() : new() { message } });

  public static Task<Result<T>> FailAsync(T data, string message) =>
    Task.FromResult(new Result<T> { Succeeded = false, Data = data, Messages = message is null ? new() : new() { message } });
}
