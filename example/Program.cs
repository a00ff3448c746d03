// Does the host's part for one frame.
using System.Linq;
using Celeste;
using Celeste.Mod.Core;
using Celeste.Mod.Manifold;
using Monocle;

var module = new ManifoldModule();
module.Load();
CoreModule.Settings.ShowEverestTitleScreen = true;
var overworld = new Overworld(new OverworldLoader());
// Every argument after the first becomes the Percent of a new ScreenWipe, added before Begin as
// the tests do.
foreach (var percent in args.Skip(1)) {
    overworld.RendererList.Renderers.Add(new ScreenWipe { Percent = float.Parse(percent) });
}
overworld.Begin();
// The first argument is required and sets the alpha of the current title screen.
overworld.Current = new OuiTitleScreen { alpha = float.Parse(args[0]) };
// OfType skips the ScreenWipe entries, which are not HiresRenderers here.
foreach (var renderer in overworld.RendererList.Renderers.OfType<HiresRenderer>()) {
    renderer.RenderContent(overworld);
}
module.Unload();
