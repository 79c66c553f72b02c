// Stand-in for Blazored.FluentValidation's FluentValidationValidator (not available here): validates the EditForm's model
// with the FluentValidation.IValidator<TModel> of the service provider, on submit and on each field change.
using System.Collections;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation
{
  public class FluentValidationValidator : ComponentBase, IDisposable
  {
    private EditContext _editContext;
    private ValidationMessageStore _messages;
    private HashSet<FieldIdentifier> _invalidFields = new();

    [CascadingParameter] private EditContext CurrentEditContext { get; set; }
    [Inject] private IServiceProvider ServiceProvider { get; set; }
    /// <summary>Taken as the real one takes it: the validator always comes from the service provider here.</summary>
    [Parameter] public bool DisableAssemblyScanning { get; set; }

    protected override void OnParametersSet()
    {
      if (CurrentEditContext == null)
        throw new InvalidOperationException($"{nameof(FluentValidationValidator)} must be placed inside an EditForm.");
      if (ReferenceEquals(CurrentEditContext, _editContext)) return;
      Detach();
      _editContext = CurrentEditContext;
      _messages = new ValidationMessageStore(_editContext);
      _editContext.OnValidationRequested += OnValidationRequested;
      _editContext.OnFieldChanged += OnFieldChanged;
    }

    /// <summary>Submit: every message of the model.</summary>
    private void OnValidationRequested(object sender, ValidationRequestedEventArgs e)
    {
      _messages.Clear();
      _invalidFields = new();
      foreach (var (field, message) in Validate())
      {
        _messages.Add(field, message);
        _invalidFields.Add(field);
      }
      _editContext.NotifyValidationStateChanged();
    }

    /// <summary>A field changed: the messages of that field, and of the fields already shown as invalid (a setter may change several).</summary>
    private void OnFieldChanged(object sender, FieldChangedEventArgs e)
    {
      // Unlike Blazored.FluentValidation, which clears and validates only the changed field, this
      // stub validates the whole model and refreshes the changed field together with each field
      // already shown as invalid.
      var refreshed = new HashSet<FieldIdentifier>(_invalidFields) { e.FieldIdentifier };
      foreach (var field in refreshed) _messages.Clear(field);
      _invalidFields = new();
      foreach (var (field, message) in Validate().Where(m => refreshed.Contains(m.Field)))
      {
        _messages.Add(field, message);
        _invalidFields.Add(field);
      }
      _editContext.NotifyValidationStateChanged();
    }

    private IEnumerable<(FieldIdentifier Field, string Message)> Validate()
    {
      var model = _editContext.Model;
      var validatorType = typeof(IValidator<>).MakeGenericType(model.GetType());
      var validator = ServiceProvider.GetService(validatorType) as IValidator
        ?? throw new InvalidOperationException($"No {validatorType} is registered.");
      var result = validator.Validate(new ValidationContext<object>(model));
      return result.Errors.Select(error => (ToFieldIdentifier(model, error.PropertyName), error.ErrorMessage)).ToList();
    }

    /// <summary>"Nom" → (model, "Nom"); "Child.Nom" → (model.Child, "Nom"); "Items[1].Nom" → (model.Items[1], "Nom").</summary>
    private static FieldIdentifier ToFieldIdentifier(object model, string propertyPath)
    {
      var parts = (propertyPath ?? string.Empty).Split('.');
      var owner = model;
      foreach (var part in parts[..^1])
      {
        var bracket = part.IndexOf('[');
        owner = owner?.GetType().GetProperty(bracket < 0 ? part : part[..bracket])?.GetValue(owner);
        if (bracket >= 0 && owner is IEnumerable items && int.TryParse(part[(bracket + 1)..].TrimEnd(']'), out var index))
          owner = items.Cast<object>().ElementAtOrDefault(index);
        if (owner == null) return new FieldIdentifier(model, propertyPath ?? string.Empty);
      }
      var last = parts[^1];
      return new FieldIdentifier(owner, last.Contains('[') ? last[..last.IndexOf('[')] : last);
    }

    private void Detach()
    {
      if (_editContext == null) return;
      _editContext.OnValidationRequested -= OnValidationRequested;
      _editContext.OnFieldChanged -= OnFieldChanged;
      _messages.Clear();
      _editContext.NotifyValidationStateChanged();
    }

    public void Dispose() => Detach();
  }
}
