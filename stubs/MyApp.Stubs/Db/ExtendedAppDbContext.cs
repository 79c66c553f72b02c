// Stand-in for the ERP's EF Core context MyAppExt.Db.Contexts.ExtendedAppDbContext (not available here).
using Microsoft.EntityFrameworkCore;
using MyApp.Domain.Entities;

namespace MyAppExt.Db.Contexts;

/// <summary>
/// The articles and their master data, keyed by the ERP's codes. An article always comes with its barcodes,
/// stock rows and language rows (auto-included, also by Find), a barcode with its type and a stock row with its warehouse.
/// </summary>
public class ExtendedAppDbContext : DbContext
{
  public ExtendedAppDbContext(DbContextOptions<ExtendedAppDbContext> options) : base(options) { }

  public DbSet<Article> Articles => Set<Article>();
  public DbSet<CBarra> CBarres => Set<CBarra>();
  public DbSet<ExistenciaMagatzem> ExistenciaMagatzems => Set<ExistenciaMagatzem>();
  public DbSet<ArticleIdioma> ArticleIdiomes => Set<ArticleIdioma>();
  public DbSet<UnitatArticle> UnitatsArticle => Set<UnitatArticle>();
  public DbSet<Familia> Families => Set<Familia>();
  public DbSet<TipusIva> TipusIvas => Set<TipusIva>();
  public DbSet<Proveidor> Proveidors => Set<Proveidor>();
  public DbSet<TipusArticle> TipusArticles => Set<TipusArticle>();
  public DbSet<Compte> Comptes => Set<Compte>();
  public DbSet<TipusCBarra> TipusCBarres => Set<TipusCBarra>();
  public DbSet<Magatzem> Magatzems => Set<Magatzem>();
  public DbSet<Idioma> Idiomes => Set<Idioma>();

  protected override void OnModelCreating(ModelBuilder modelBuilder)
  {
    modelBuilder.Entity<UnitatArticle>().HasKey(e => e.CodiUnitatArticle);
    modelBuilder.Entity<Familia>().HasKey(e => new { e.CodiEmpresa, e.CodiFamilia });
    modelBuilder.Entity<TipusIva>(e =>
    {
      e.HasKey(x => x.CodiTipusIva);
      e.Property(x => x.CodiTipusIva).ValueGeneratedNever();
    });
    modelBuilder.Entity<Proveidor>().HasKey(e => new { e.CodiEmpresa, e.CodiProveidor });
    modelBuilder.Entity<TipusArticle>().HasKey(e => e.CodiTipusArticle);
    modelBuilder.Entity<Compte>().HasKey(e => new { e.CodiEmpresa, e.CodiCompte });
    modelBuilder.Entity<TipusCBarra>(e =>
    {
      e.HasKey(x => x.CodiTipusCBarra);
      e.Property(x => x.CodiTipusCBarra).ValueGeneratedNever();
    });
    modelBuilder.Entity<Magatzem>().HasKey(e => new { e.CodiEmpresa, e.CodiMagatzem });
    modelBuilder.Entity<Idioma>().HasKey(e => e.CodiIdioma);

    modelBuilder.Entity<Article>(e =>
    {
      e.HasKey(x => new { x.CodiEmpresa, x.CodiArticle });
      e.HasIndex(x => x.Id).IsUnique();
      // The optional codes (unit, family, type, accounts) keep "" as NULL in their backing fields (see Article).
      e.HasOne(x => x.UnitatArticle).WithMany().HasForeignKey(x => x.CodiUnitatArticle).OnDelete(DeleteBehavior.Restrict);
      e.HasOne(x => x.Familia).WithMany().HasForeignKey(x => new { x.CodiEmpresa, x.CodiFamilia }).OnDelete(DeleteBehavior.Restrict);
      e.HasOne(x => x.TipusIva).WithMany().HasForeignKey(x => x.CodiTipusIva).OnDelete(DeleteBehavior.Restrict);
      e.HasOne(x => x.Proveidor).WithMany().HasForeignKey(x => new { x.CodiEmpresa, x.CodiProveidor }).OnDelete(DeleteBehavior.Restrict);
      e.HasOne(x => x.TipusArticle).WithMany().HasForeignKey(x => x.CodiTipusArticle).OnDelete(DeleteBehavior.Restrict);
      e.HasOne(x => x.CompteComptableCompra).WithMany()
        .HasForeignKey(x => new { x.CodiEmpresa, x.CodiCompteComptableCompra }).OnDelete(DeleteBehavior.Restrict);
      e.HasOne(x => x.CompteComptableVenta).WithMany()
        .HasForeignKey(x => new { x.CodiEmpresa, x.CodiCompteComptableVenta }).OnDelete(DeleteBehavior.Restrict);

      e.HasMany(x => x.CBarres).WithOne().HasForeignKey(x => new { x.CodiEmpresa, x.CodiArticle }).OnDelete(DeleteBehavior.Cascade);
      e.HasMany(x => x.ExistenciaMagatzems).WithOne().HasForeignKey(x => new { x.CodiEmpresa, x.CodiArticle }).OnDelete(DeleteBehavior.Cascade);
      e.HasMany(x => x.ArticleIdiomes).WithOne().HasForeignKey(x => new { x.CodiEmpresa, x.CodiArticle }).OnDelete(DeleteBehavior.Cascade);
      e.Navigation(x => x.CBarres).AutoInclude();
      e.Navigation(x => x.ExistenciaMagatzems).AutoInclude();
      e.Navigation(x => x.ArticleIdiomes).AutoInclude();
    });

    modelBuilder.Entity<CBarra>(e =>
    {
      e.HasKey(x => new { x.CodiEmpresa, x.CodiArticle, x.CodiCBarra });
      e.HasIndex(x => x.Id).IsUnique();
      e.HasOne(x => x.TipusCBarra).WithMany().HasForeignKey(x => x.CodiTipusCBarra).OnDelete(DeleteBehavior.Restrict);
      e.Navigation(x => x.TipusCBarra).AutoInclude();
    });

    modelBuilder.Entity<ExistenciaMagatzem>(e =>
    {
      e.HasKey(x => new { x.CodiEmpresa, x.CodiArticle, x.CodiMagatzem });
      e.HasIndex(x => x.Id).IsUnique();
      e.HasOne(x => x.Magatzem).WithMany().HasForeignKey(x => new { x.CodiEmpresa, x.CodiMagatzem }).OnDelete(DeleteBehavior.Restrict);
      e.Navigation(x => x.Magatzem).AutoInclude();
    });

    modelBuilder.Entity<ArticleIdioma>(e =>
    {
      e.HasKey(x => new { x.CodiEmpresa, x.CodiArticle, x.CodiIdioma });
      e.HasIndex(x => x.Id).IsUnique();
      e.HasOne<Idioma>().WithMany().HasForeignKey(x => x.CodiIdioma).OnDelete(DeleteBehavior.Restrict);
    });
  }
}
