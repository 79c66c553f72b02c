// Stand-in for the ERP framework's MyApp.Common.Enums (not available here).
using System.ComponentModel.DataAnnotations;

namespace MyApp.Common.Enums;

/// <summary>What a form was opened for.</summary>
public enum FormAction
{
  None = 0,
  Alta = 1,
  Modificar = 2,
  Clonar = 3
}

public enum SNEnum
{
  [Display(Name = "No")] No = 0,
  [Display(Name = "Si")] Si = 1
}

public enum TipusSerialEnum
{
  [Display(Name = "Sense serial")] SenseSerial = 0,
  [Display(Name = "Normal")] Normal = 1
}

public enum DisponibilitatEnum
{
  [Display(Name = "Consolidada")] Consolidada = 0,
  [Display(Name = "Disponible")] D = 1
}

public enum TipusEscandallEnum
{
  [Display(Name = "Composició")] Composicio = 0,
  [Display(Name = "Mercaderies")] Mercaderies = 1
}

public enum AdsAvisosEnum
{
  SessioModelExpirat
}

public record SNTypeWrapper
{
  public SNEnum Type { get; set; }
  public string DisplayText { get; set; } = string.Empty;
}

public record TipusSerialTypeWrapper
{
  public TipusSerialEnum Type { get; set; }
  public string DisplayText { get; set; } = string.Empty;
}

public record DisponibilitatTypeWrapper
{
  public DisponibilitatEnum Type { get; set; }
  public string DisplayText { get; set; } = string.Empty;
}

public record TipusEscandallTypeWrapper
{
  public TipusEscandallEnum Type { get; set; }
  public string DisplayText { get; set; } = string.Empty;
}
