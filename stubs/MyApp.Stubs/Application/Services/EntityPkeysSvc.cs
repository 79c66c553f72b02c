// Stand-in for the ERP's IEntityPkeysSvc implementation (not available here).
using Microsoft.EntityFrameworkCore;
using MyAppExt.Db.Contexts;

namespace MyApp.Application.Infrastructure.Services;

/// <summary>Reads an entity's primary-key property names, in key order, from the ExtendedAppDbContext model.</summary>
public class EntityPkeysSvc(IDbContextFactory<ExtendedAppDbContext> dbFactory) : IEntityPkeysSvc
{
  public string[] GetEntityPkeys(string entityName)
  {
    using var db = dbFactory.CreateDbContext();
    var entityType = db.Model.GetEntityTypes().FirstOrDefault(e => e.ClrType.Name == entityName)
      ?? throw new ArgumentException($"Entity '{entityName}' is not in {nameof(ExtendedAppDbContext)}", nameof(entityName));
    return entityType.FindPrimaryKey().Properties.Select(p => p.Name).ToArray();
  }
}
