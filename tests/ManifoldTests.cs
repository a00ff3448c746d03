/*
 * Checks the module against the stubs by loading it, building an overworld with given renderers,
 * running Begin and unloading, then checking renderer order and what rendering writes to the
 * console.
 */
using System;
using System.IO;
using Celeste;
using Celeste.Mod.Core;
using Celeste.Mod.Manifold;
using Monocle;
using Xunit;

public class ManifoldTests {
    static Overworld Loaded(params Renderer[] renderers) {
        var module = new ManifoldModule();
        module.Load();
        var overworld = new Overworld(new OverworldLoader());
        overworld.RendererList.Renderers.AddRange(renderers);
        overworld.Begin();
        module.Unload();
        return overworld;
    }

    [Fact]
    public void LoadPutsRendererInFrontUntilUnload() {
        // With one wipe added before Begin, index 1 must hold a HiresRenderer placed after it.
        Assert.IsAssignableFrom<HiresRenderer>(Loaded(new ScreenWipe()).RendererList.Renderers[1]);
        var after = new Overworld(new OverworldLoader());
        after.Begin();
        Assert.Empty(after.RendererList.Renderers);
    }

    [Fact]
    public void DrawsTitleAlphaTimesWipesWithOptionOnInOverworld() {
        var overworld = Loaded(new ScreenWipe { Percent = 0.5f }, new ScreenWipe { Percent = 0.5f });
        overworld.Last = new OuiTitleScreen { alpha = 1 };
        overworld.Current = new OuiTitleScreen { alpha = 0.2f };
        // Index 2 lies past the two wipes added before Begin.
        var renderer = (HiresRenderer)overworld.RendererList.Renderers[2];
        var output = new StringWriter();
        // Output is captured because the stub MTexture.Draw reports each draw on the console.
        Console.SetOut(output);
        renderer.RenderContent(overworld);
        CoreModule.Settings.ShowEverestTitleScreen = true;
        renderer.RenderContent(new Scene());
        renderer.RenderContent(overworld);
        // Only one line is expected, in the stub's format of texture id then alpha byte, so the
        // first two calls must write nothing.
        Assert.Equal("manifold_no_title 63", output.ToString().Trim());
    }
}
