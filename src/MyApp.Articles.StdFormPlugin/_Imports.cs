/*
 * A Razor component that renders nothing, since its BuildRenderTree is empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MyApp.Articles.StdFormPlugin;

public class _Imports : ComponentBase
{
  protected override void BuildRenderTree( RenderTreeBuilder builder )
  {
  }
}
