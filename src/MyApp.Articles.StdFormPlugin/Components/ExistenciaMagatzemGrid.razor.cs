namespace MyApp.Articles.StdFormPlugin.Components;

public partial class ExistenciaMagatzemGrid : ExistenciaMagatzemGridBase
{
}
